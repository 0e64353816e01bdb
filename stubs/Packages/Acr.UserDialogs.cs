// Stand-in for the Acr.UserDialogs package (no registry here serves it): only the members CyleRa calls.
// Alerts go to the host through Page.DisplayAlert; loading, progress and toasts print one line.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum MaskType { Black, None }

    public class AlertConfig
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string OkText { get; set; } = "OK";
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
    }

    public interface IUserDialogs
    {
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
        IDisposable Alert(string message, string title = null, string okText = null);
        IDisposable Alert(AlertConfig config);
        Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new HostUserDialogs();
    }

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

        public void ShowLoading(string title = null, MaskType? maskType = null) => Print("[loading] " + title);

        public void HideLoading() => Print("[loading] hidden");

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            ShowAlert(message, title, okText);
            return new Nothing();
        }

        public IDisposable Alert(AlertConfig config)
        {
            ShowAlert(config?.Message, config?.Title, config?.OkText);
            return new Nothing();
        }

        public Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null) =>
            ShowAlert(config?.Message, config?.Title, config?.OkText);

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            Print("[toast] " + title);
            return new Nothing();
        }

        static Task ShowAlert(string message, string title, string okText)
        {
            try
            {
                var page = Xamarin.Forms.Application.Current?.MainPage;
                if (page != null)
                    return page.DisplayAlert(title, message, okText ?? "OK") ?? Task.CompletedTask;
                Print("[alert] " + title + ": " + message);
            }
            catch (Exception ex)
            {
                Print("[alert] " + title + ": " + message + " (" + ex.Message + ")");
            }
            return Task.CompletedTask;
        }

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

    class Nothing : IDisposable
    {
        public void Dispose() { }
    }
}
