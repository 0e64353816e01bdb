/*
 * Declares a single Show call that takes a message string to display.
 */
namespace CyleRa.Interface
{
    public interface ToastMessage
    {
        void Show(string message);
    }
}
