// Stand-in for the Acr.UserDialogs package (no registry here serves it): only the members CyleRa calls.
// Loading and progress print one line.
using System;

namespace Acr.UserDialogs
{
    public enum MaskType { Black, None }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
    }

    public interface IUserDialogs
    {
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new HostUserDialogs();
    }

    /// <summary>
    /// onCancel, cancelText and maskType are ignored and no dialog stays open; disposing the
    /// returned dialog prints nothing, unlike the package, where Dispose hides it.
    /// </summary>
    class HostUserDialogs : IUserDialogs
    {
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            if (show) Print("[loading] " + title);
            return new ProgressDialog { Title = title };
        }

        public IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            if (show) Print("[progress] " + title);
            return new ProgressDialog { Title = title };
        }

        public void HideLoading() => Print("[loading] hidden");

        static void Print(string line)
        {
            try { Console.WriteLine(line); } catch { }
        }
    }

    class ProgressDialog : IProgressDialog
    {
        public string Title { get; set; }
        public int PercentComplete { get; set; }
        public void Dispose() { }
    }
}
