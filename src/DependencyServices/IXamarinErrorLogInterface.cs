/*
 * Declares one call that returns error log information as a string.
 */
namespace CyleRa.DependencyServices
{
    public interface IXamarinErrorLogInterface
    {
        string GetErrorLogInformation();

    }
}
