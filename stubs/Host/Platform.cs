// Stands in for the phone head's Xamarin.Forms platform (Forms.Init on Android): the main thread,
// timers, the animation ticker, screen info and system resources, with no screen behind them.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CyleRa.Host
{
    // The phone's main (UI) thread: one thread that runs posted work in order. It is the
    // SynchronizationContext there, so the app's awaits come back to it, as on the phone.
    sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        int busy;
        public DateTime LastWork = DateTime.UtcNow;
        public SynchronizationContext App; // the context of the app running now (see AppContext)

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "ui" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;
        public bool Idle => queue.Count == 0 && Volatile.Read(ref busy) == 0;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (work, state) in queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref busy, 1);
                SetSynchronizationContext(App ?? this);
                try { work(state); }
                catch (Exception e) { Headless.Error(e); } // an async void handler threw: on a phone, a crash
                finally { Interlocked.Exchange(ref busy, 0); LastWork = DateTime.UtcNow; }
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            LastWork = DateTime.UtcNow;
            queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    // The UI thread as one started app sees it: what that app's awaits post back after a later Start
    // replaced it is dropped, as its process would be gone.
    sealed class AppContext : SynchronizationContext
    {
        readonly UiThread ui;
        readonly int generation = Headless.Generation;
        public AppContext(UiThread ui) { this.ui = ui; }
        public override void Post(SendOrPostCallback d, object state) => ui.Post(s => { if (generation == Headless.Generation) d(s); }, state);
        public override void Send(SendOrPostCallback d, object state) => ui.Send(d, state);
        public override SynchronizationContext CreateCopy() => this;
    }

    sealed class HostPlatform : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        readonly UiThread ui;
        public HostPlatform(UiThread ui) { this.ui = ui; }

        public string RuntimePlatform => Device.Android;
        public bool IsInvokeRequired => !ui.IsCurrent;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action)
        {
            if (ui.IsCurrent) action(); else ui.Post(_ => action(), null);
        }
        public Ticker CreateTicker() => new HostTicker(ui);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: case NamedSize.Caption: return 12;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: case NamedSize.Body: case NamedSize.Subtitle: return 16;
                case NamedSize.Large: case NamedSize.Title: return 22;
                default: return 14;
            }
        }
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => null; // the image cache of renderers: none here
        public void OpenUriAction(Uri uri) => Headless.Print("[open] " + uri);
        public void QuitApplication() => Headless.Print("[quit]");
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        // Device.StartTimer: a real timer; the callback runs on the UI thread and is re-armed while
        // it returns true. A timer left by an app that a later Start replaced stops, as its process would.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var generation = Headless.Generation;
            Timer timer = null;
            timer = new Timer(_ => ui.Post(__ =>
            {
                if (generation == Headless.Generation && callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }
    }

    // Drives Xamarin.Forms animations at about 60 frames a second, on the UI thread.
    sealed class HostTicker : Ticker
    {
        readonly UiThread ui;
        Timer timer;
        public HostTicker(UiThread ui) { this.ui = ui; }
        protected override void EnableTimer() => timer = new Timer(_ => ui.Post(__ => SendSignals(), null), null, 16, 16);
        protected override void DisableTimer() { timer?.Dispose(); timer = null; }
    }

    // The screen of the phone that the Xamarin.Essentials stand-in reports: 1080 x 1920 px at density 2.75.
    sealed class HostDeviceInfo : DeviceInfo
    {
        public HostDeviceInfo() { CurrentOrientation = DeviceOrientation.Portrait; }
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(1080 / 2.75, 1920 / 2.75);
        public override double ScalingFactor => 2.75;
    }

    // System resources: Android adds the Device.Styles entries; CyleRa uses none of them.
    sealed class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
