/*
 * Declares saving bytes under a file name, asynchronously returning a string.
 */
using System.Threading.Tasks;

namespace ShareApp
{
    public interface ISaveFile
    {
        Task<string> SaveFiles(string FileName, byte[] bytes);
    }
}
