/*
 * Declares a single CloseApp operation for an implementation that closes the running app.
 */
namespace CyleRa.CommonUtlity
{
    public interface ExitApp
    {
        void CloseApp();
    }
}
