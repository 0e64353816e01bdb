// Stands in for the phone head's start (the Android MainActivity: Forms.Init, LoadApplication) and
// for the person holding the phone: starts CyleRa.App headless and drives it as a user does.
// Everything that touches the app runs on the host's UI thread (see Run); the lists can be read
// from any thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CyleRa.Host
{
    using View = Xamarin.Forms.View;

    public static class Headless
    {
        static readonly object Gate = new object(), PrintGate = new object();
        static UiThread ui;
        static Screen screen;
        internal static int Generation;

        public static App App { get; private set; }
        public static readonly List<string> Alerts = new List<string>(), Toasts = new List<string>(),
            Shares = new List<string>(), Errors = new List<string>();
        public static string Badge;
        public static bool Exited;
        // Answers for the next dialogs, in order: a bool for DisplayAlert (accept/cancel), a string
        // for DisplayActionSheet (the button). With none queued: accept, or the first button.
        public static readonly Queue<object> Answers = new Queue<object>();
        public static Action<string> Output = Console.WriteLine;

        // $CYLERA_DATA, else <temp>/cylera: the same rule as the Plugin.Settings stand-in.
        public static string DataFolder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("CYLERA_DATA");
                if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Path.GetTempPath(), "cylera");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        // Starts the app as a fresh process would: App's settings re-read from the environment and
        // its static flags false, then new App(), OnStart, and its MainPage shown (and printed).
        public static App Start()
        {
            lock (Gate)
            {
                if (ui == null)
                {
                    ui = new UiThread();
                    Device.PlatformServices = new HostPlatform(ui);
                    Device.Info = new HostDeviceInfo();
                    Device.SetIdiom(TargetIdiom.Phone);
                    DependencyService.RegisterSingleton<ISystemResourcesProvider>(new HostSystemResources());
                    DeviceServices.Register();
                    MessagingCenter.Subscribe<Page, AlertArguments>(Gate, Page.AlertSignalName, (page, a) => Alert(a));
                    MessagingCenter.Subscribe<Page, ActionSheetArguments>(Gate, Page.ActionSheetSignalName, (page, a) => Sheet(a));
                }
            }
            return Run(() =>
            {
                Generation++;
                SynchronizationContext.SetSynchronizationContext(ui.App = new AppContext(ui));
                foreach (var list in new[] { Alerts, Toasts, Shares, Errors }) lock (list) list.Clear();
                Badge = null;
                Exited = false;
                Answers.Clear();
                typeof(App).TypeInitializer?.Invoke(null, null);
                foreach (var flag in typeof(App).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(bool) && p.CanWrite))
                    flag.SetValue(null, false);
                App = new App();
                screen = new Screen(App);
                App.SendStart();
                screen.ShowRoot();
                return App;
            });
        }

        public static void Run(Action action) => ui.Send(_ => action(), null);
        public static T Run<T>(Func<T> func)
        {
            T result = default;
            ui.Send(_ => result = func(), null);
            return result;
        }

        // Polls until the condition (checked on the UI thread) holds; false on timeout.
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!Run(condition))
            {
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        // Waits until the UI thread has had nothing to do for quietMs (short awaits, such as the
        // app's Task.Delay(500), are waited out), at most maxMs.
        public static void Settle(int quietMs = 800, int maxMs = 15000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(maxMs);
            while (DateTime.UtcNow < end && !(ui.Idle && DateTime.UtcNow - ui.LastWork > TimeSpan.FromMilliseconds(quietMs)))
                Thread.Sleep(50);
        }

        public static Page Current => Run(() => screen.Current);
        public static string Describe(Page page = null) => Run(() => Screen.Describe(page ?? screen.Current));

        // Prints the current page; with ifChanged, only the lines that changed since it was last
        // printed (- gone, + new), or the whole page when it is another one.
        public static void Show(bool ifChanged = false) => Run(() =>
        {
            var text = Screen.Describe(screen.Current);
            var last = LastShown?.Split(Environment.NewLine) ?? new string[0];
            var now = text.Split(Environment.NewLine);
            if (!ifChanged || last.Length == 0 || last[0] != now[0]) Print(text);
            else if (text != LastShown)
                Print(string.Join(Environment.NewLine, Minus(last, now).Select(l => "-" + l.Substring(1)).Concat(Minus(now, last).Select(l => "+" + l.Substring(1)))));
            LastShown = text;
        });
        internal static string LastShown;

        // The lines of a not in b, each line of b matching one line of a.
        static IEnumerable<string> Minus(string[] a, string[] b)
        {
            var rest = b.ToList();
            return a.Where(l => !rest.Remove(l)).ToList();
        }

        // An element by x:Name: on the visible page first, then every page in the app's stacks.
        public static T Find<T>(string name) where T : Element => Run(() =>
            screen.Pages().Select(p => ByName(p, name) as T ?? Screen.Seen(p).OfType<T>().FirstOrDefault(e => e.StyleId == name))
                .FirstOrDefault(e => e != null)) ?? throw new ArgumentException("no " + typeof(T).Name + " named " + name);

        static object ByName(Page page, string name)
        {
            object found = null;
            try { found = page.FindByName(name); }
            catch (InvalidOperationException) { } // no namescope
            // A page made in code (in no namescope, or in its parent's): its field of that name.
            return found ?? page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(page);
        }

        // A usable element on the current page (neither hidden nor disabled, nor inside what is) by
        // x:Name or by what it shows (text, image file), its toolbar items first.
        public static Element FindText(string text) => Run(() =>
        {
            var seen = screen.Current.ToolbarItems.Where(t => t.IsEnabled).Concat(Screen.Seen(screen.Current).Where(Usable)).ToList();
            Func<Element, string>[] keys = { e => e.StyleId, e => e is Label l ? Screen.Text(l) : e is Button b ? b.Text : e is Image i ? Screen.File(i.Source) : e is ToolbarItem t ? t.Text : null,
                e => e is ToolbarItem t ? Screen.File(t.IconImageSource) : null };
            // Then what the headers and rows of the usable lists show (a tile of a FlowListView row too).
            seen.AddRange(seen.OfType<ListView>().ToList().SelectMany(list => new[] { Screen.Header(list) }.Concat(Screen.Items(list).Select(item => Screen.RowContent(item, list))))
                .Select(c => c is ViewCell cell ? cell.View : c as Element).Where(v => v != null).SelectMany(Screen.Seen).Where(Usable));
            return seen.FirstOrDefault(e => keys.Any(k => string.Equals(k(e)?.Trim(), text, StringComparison.OrdinalIgnoreCase)))
                ?? seen.FirstOrDefault(e => keys.Any(k => k(e)?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
        }) ?? throw new ArgumentException("nothing shows " + text);

        // A touch: a button is clicked, a toolbar item activated (its Clicked and Command); anything
        // else fires the tap gestures of it or its nearest tappable ancestor (a label's tappable spans too).
        public static void Tap(string nameOrText) => Tap(FindText(nameOrText));
        public static void Tap(Element element) => Run(() =>
        {
            if (element is Button button) { Click(button); return; }
            if (element is ToolbarItem item) { ((IMenuItemController)item).Activate(); return; }
            // No tap of its own or its ancestors': the tappable part of the nearest tile holding it (its image, say).
            var view = Screen.Tappable(element) ?? Ancestors(element).Select(a => Screen.Seen(a).Select(Screen.Tappable).FirstOrDefault(t => t != null)).FirstOrDefault(t => t != null)
                ?? throw new InvalidOperationException("nothing to tap at " + Name(element));
            CheckUsable(view);
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
            if (view is Label label && label.FormattedText != null)
                foreach (var tap in label.FormattedText.Spans.SelectMany(s => s.GestureRecognizers).OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
        });

        static IEnumerable<Element> Ancestors(Element e) { for (; e != null && !(e is Page); e = e.Parent) yield return e; }

        public static void Click(Button button) => Run(() => { CheckUsable(button); button.SendClicked(); });

        public static void Toggle(string name, bool? on = null) => Run(() =>
        {
            var element = Find<Element>(name);
            CheckUsable((VisualElement)element);
            if (element is Switch s) s.IsToggled = on ?? !s.IsToggled;
            else if (element is CheckBox c) c.IsChecked = on ?? !c.IsChecked;
            else throw new ArgumentException(name + " is no switch");
        });

        // The text of an entry, editor or search bar; the value of a stepper.
        public static void Type(string name, string text) => Run(() =>
        {
            var view = Find<VisualElement>(name);
            CheckUsable(view);
            if (view is Stepper stepper) stepper.Value = double.Parse(text);
            else if (view is InputView input) input.Text = text;
            else throw new ArgumentException(name + " takes no text");
        });

        // A choice in a picker, or in the dialog of the picker the app opened (see OpenDialog).
        public static void Pick(string name, int index) => Run(() =>
        {
            var picker = Find<Picker>(name);
            if (picker != dialog) CheckUsable(picker);
            dialog = null;
            picker.SelectedIndex = index;
        });

        // The app asked a picker for focus: its dialog opens (and is printed) until a pick.
        internal static bool OpenDialog(Picker picker)
        {
            dialog = picker;
            Print("[picker] " + Name(picker) + ": " + picker.Title + " [" + string.Join(", ", picker.Items) + "]");
            return true;
        }
        static Picker dialog;

        // A tap on row `index` of a list (within group `group` when the list is grouped; without
        // one, `index` counts the rows of all groups, as they are printed).
        public static void Row(string name, int index, int group = -1) => Row(Find<ListView>(name), index, group);
        static void Row(ListView list, int index, int group) => Run(() =>
        {
            CheckUsable(list);
            if (group < 0 && list.IsGroupingEnabled)
                foreach (IEnumerable rows in list.ItemsSource)
                {
                    group++;
                    var count = rows.Cast<object>().Count();
                    if (index < count) break;
                    index -= count;
                }
            if (group >= 0) list.NotifyRowTapped(group, index, null); else list.NotifyRowTapped(index, null);
        });

        // The side menu of the flyout in view (MasterHomePage's master list): n < 0 opens it (and so
        // prints it), else its item n is tapped.
        public static void Menu(int n = -1)
        {
            var list = Run(() =>
            {
                var flyout = screen.Pages().OfType<FlyoutPage>().FirstOrDefault() ?? throw new InvalidOperationException("no side menu on this page");
                if (n < 0) flyout.IsPresented = true;
                return Screen.Seen(flyout.Flyout).OfType<ListView>().First();
            });
            if (n >= 0) Row(list, n, -1);
        }

        // The phone's back button: the top page handles it, else the top modal page is popped,
        // else the app is left.
        public static void Back() => Run(() =>
        {
            if (Exited) return; // a closed app takes no press
            if (screen.Top.SendBackButtonPressed() || Exited) return; // handled, or the app closed itself
            if (screen.ModalStack.Count > 0) App.NavigationProxy.PopModalAsync();
            else { Exited = true; Print("[back] leaves the app"); }
        });

        static void CheckUsable(VisualElement view)
        {
            var v = Blocker(view);
            if (v != null) throw new InvalidOperationException(Name(view) + " is " + (v.IsVisible ? "disabled" : "hidden"));
        }

        static bool Usable(Element element) => Blocker(element) == null;

        // The hidden or disabled element that element is or sits in, if any.
        static VisualElement Blocker(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement v && (!v.IsVisible || !v.IsEnabled)) return v;
            return null;
        }

        static string Name(Element e) => string.IsNullOrEmpty(e?.StyleId) ? e?.GetType().Name : e.StyleId;

        static void Alert(AlertArguments a)
        {
            var accept = a.Accept != null;
            lock (Answers) if (Answers.Count > 0 && Answers.Peek() is bool b) accept = (bool)Answers.Dequeue();
            Record(Alerts, "[alert] ", a.Title + ": " + a.Message + " [" + string.Join("/", new[] { a.Accept, a.Cancel }.Where(x => x != null)) + "] -> " + (accept ? a.Accept : a.Cancel));
            ui.Post(_ => a.SetResult(accept), null); // the person taps after the dialog is up
        }

        static void Sheet(ActionSheetArguments a)
        {
            var buttons = (a.Buttons ?? Enumerable.Empty<string>()).Where(x => x != null).ToList();
            var answer = buttons.FirstOrDefault() ?? a.Destruction ?? a.Cancel;
            lock (Answers) if (Answers.Count > 0 && Answers.Peek() is string s) answer = (string)Answers.Dequeue();
            Record(Alerts, "[sheet] ", a.Title + " [" + string.Join(" | ", new[] { a.Destruction }.Concat(buttons).Append(a.Cancel).Where(x => x != null)) + "] -> " + answer);
            ui.Post(_ => a.SetResult(answer), null);
        }

        internal static void Error(Exception e)
        {
            Record(Errors, "[error] ", e.GetType().Name + ": " + e.Message);
            Print(e.StackTrace);
        }

        internal static void Record(List<string> list, string prefix, string text)
        {
            lock (list) list.Add(text);
            Print(prefix + text);
        }

        internal static void Print(string line)
        {
            lock (PrintGate) Output(line);
        }
    }
}
