// Stand-in for the Plugin.Share package (no registry here serves it): only the members CyleRa calls.
// Sharing prints what would be shared.
using System;
using System.Threading.Tasks;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }

    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
    }
}

namespace Plugin.Share
{
    using Plugin.Share.Abstractions;

    public static class CrossShare
    {
        public static IShare Current { get; } = new PrintShare();
    }

    class PrintShare : IShare
    {
        public Task<bool> Share(ShareMessage message)
        {
            Console.WriteLine("[share] " + message?.Title + ": " + message?.Text);
            return Task.FromResult(true);
        }
    }
}
