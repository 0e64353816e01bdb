/*
 * Declares an asynchronous share call that takes a title, a message and a file path.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ShareApp
{
    public interface IShare
    {

        Task Show(string title, string message, string filePath);

    }
}
