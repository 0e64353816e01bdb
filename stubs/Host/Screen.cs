// Stands in for the Xamarin.Forms renderers and the Android platform's navigation: it "shows" the
// App's pages with no screen: marks them platform-enabled, keeps the modal stack, follows the
// navigation and flyout pages, sends Appearing/Disappearing, and prints each page as it appears.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms;

namespace CyleRa.Host
{
    using View = Xamarin.Forms.View;

    sealed class Screen : INavigation
    {
        readonly Application app;
        readonly List<Page> modals = new List<Page>();
        readonly HashSet<Page> attached = new HashSet<Page>();
        readonly HashSet<Picker> pickers = new HashSet<Picker>();
        Page root, shown;

        public Screen(Application app)
        {
            this.app = app;
            app.NavigationProxy.Inner = this; // the app-level proxy: modal pushes land here
            app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) ShowRoot(); };
        }

        public Page Top => modals.Count > 0 ? modals[modals.Count - 1] : root;
        public Page Current => Visible(Top);

        static Page Visible(Page page)
        {
            switch (page)
            {
                case FlyoutPage f: return f.IsPresented ? f.Flyout : Visible(f.Detail);
                case IPageContainer<Page> c when c.CurrentPage != null: return Visible(c.CurrentPage);
                default: return page;
            }
        }

        // Every page the app holds, the visible one first: for Find.
        public IEnumerable<Page> Pages()
        {
            var all = new List<Page> { Current };
            foreach (var page in modals.AsEnumerable().Reverse().Append(root)) Tree(page, all);
            return all.Where(p => p != null).Distinct();
        }

        static void Tree(Page page, List<Page> into)
        {
            if (page == null) return;
            into.Add(page);
            if (page is FlyoutPage f) { Tree(f.Detail, into); Tree(f.Flyout, into); }
            if (page is NavigationPage n) foreach (var p in n.Pages.Reverse()) Tree(p, into);
        }

        public void ShowRoot()
        {
            foreach (var page in modals.AsEnumerable().Reverse()) Disappear(page);
            modals.Clear();
            if (root != null && root != app.MainPage) Disappear(root);
            root = app.MainPage;
            Attach(root);
            Appear(root);
            Show();
        }

        // What a renderer does for a page it shows: platform-enabled, and its containers followed.
        void Attach(Page page)
        {
            if (page == null || !attached.Add(page)) return;
            // No renderer or native view is made, so nothing here measures or lays out the page:
            // unlike on a phone, its views keep their unset sizes.
            page.IsPlatformEnabled = true; // public (EditorBrowsable never) in 5.0.0.2662
            // A page laid out in code names its controls by its fields, as compiled XAML does by x:Name.
            foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.GetValue(page) is Element element && element.StyleId == null) element.StyleId = field.Name;
            WatchPickers(page);
            page.DescendantAdded += (s, e) => WatchPickers(e.Element);
            if (page is FlyoutPage f)
            {
                Attach(f.Flyout);
                Attach(f.Detail);
                Page oldDetail = null;
                f.PropertyChanging += (s, e) => { if (e.PropertyName == nameof(FlyoutPage.Detail)) oldDetail = f.Detail; };
                f.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(FlyoutPage.Detail))
                    {
                        Disappear(oldDetail);
                        Attach(f.Detail);
                        Appear(f.Detail);
                    }
                    if (e.PropertyName == nameof(FlyoutPage.Detail) || e.PropertyName == nameof(FlyoutPage.IsPresented)) Show();
                };
            }
            if (page is NavigationPage n)
            {
                foreach (var p in n.Pages) Attach(p);
                n.Pushed += (s, e) =>
                {
                    Disappear(n.Pages.Reverse().Skip(1).FirstOrDefault());
                    Attach(e.Page);
                    Appear(e.Page);
                    Show();
                };
                n.Popped += (s, e) => { Disappear(e.Page); Appear(n.CurrentPage); Show(); };
                n.PoppedToRoot += (s, e) =>
                {
                    foreach (var p in ((PoppedToRootEventArgs)e).PoppedPages) Disappear(p);
                    Appear(n.CurrentPage);
                    Show();
                };
            }
        }

        // A picker's renderer opens the picker's dialog when the app asks it for focus (Focus()).
        void WatchPickers(Element element)
        {
            if (element is Picker picker && pickers.Add(picker))
                picker.FocusChangeRequested += (s, e) => { if (e.Focus) e.Result = Headless.OpenDialog(picker); };
            foreach (var child in ((IElementController)element).LogicalChildren) WatchPickers(child);
        }

        static void Appear(Page page)
        {
            if (page == null) return;
            page.SendAppearing(); // a NavigationPage or TabbedPage passes it on to its current page
            if (page is FlyoutPage f) { Appear(f.Flyout); Appear(f.Detail); }
        }

        static void Disappear(Page page)
        {
            if (page == null) return;
            page.SendDisappearing();
            if (page is FlyoutPage f) { Disappear(f.Flyout); Disappear(f.Detail); }
        }

        // Prints the visible page when it changes (nothing once the app has closed itself).
        public void Show()
        {
            var page = Current;
            if (page == shown || Headless.Exited) return;
            shown = page;
            Headless.Print(Headless.LastShown = Describe(page));
        }

        // INavigation, the app level (Android's Platform): modal pages.
        public IReadOnlyList<Page> ModalStack => modals.ToList();
        public IReadOnlyList<Page> NavigationStack => new[] { Top };
        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        /// <summary>
        /// The animated flag is ignored and the returned task is already complete: no animation
        /// runs, and Disappearing and Appearing have been sent before this returns, as they are for
        /// a pop below.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated)
        {
            Disappear(Top);
            modals.Add(page);
            Attach(page);
            Appear(page);
            Show();
            return Task.CompletedTask;
        }
        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated)
        {
            if (modals.Count == 0) return Task.FromResult<Page>(null);
            var page = modals[modals.Count - 1];
            modals.RemoveAt(modals.Count - 1);
            Disappear(page);
            Appear(Top);
            Show();
            return Task.FromResult(page);
        }
        const string NoGlobal = " is not supported globally on Android, please use a NavigationPage.";
        public Task PushAsync(Page page) => throw new InvalidOperationException("PushAsync" + NoGlobal);
        public Task PushAsync(Page page, bool animated) => PushAsync(page);
        public Task<Page> PopAsync() => throw new InvalidOperationException("PopAsync" + NoGlobal);
        public Task<Page> PopAsync(bool animated) => PopAsync();
        public Task PopToRootAsync() => throw new InvalidOperationException("PopToRootAsync" + NoGlobal);
        public Task PopToRootAsync(bool animated) => PopToRootAsync();
        public void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException("InsertPageBefore" + NoGlobal);
        public void RemovePage(Page page) => throw new InvalidOperationException("RemovePage" + NoGlobal);

        // ---- what the page shows, as text ----

        // The elements a person can see: hidden subtrees are skipped, lists are not entered, a
        // carousel shows the page in view.
        public static IEnumerable<Element> Seen(Element element)
        {
            // A list renderer realizes the rows in view; here a list's rows are not walked as
            // children but printed by Rows, which builds the first 20 afresh from the template.
            if (element is VisualElement v && !v.IsVisible) yield break;
            yield return element;
            if (element is CarouselViewControl carousel && carousel.CurrentView != null)
                foreach (var e in Seen(carousel.CurrentView)) yield return e;
            if (element is ListView || element is ItemsView) yield break;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var e in Seen(child)) yield return e;
        }

        public static string Describe(Page page)
        {
            if (page == null) return "== (no page) ==";
            var lines = new List<string> { "== " + page.Title + " (" + page.GetType().Name + ") ==" };
            if (page.ToolbarItems.Count > 0)
                lines.Add("  toolbar: " + string.Join(", ", page.ToolbarItems.Select(t => t.Text ?? File(t.IconImageSource))) + (Headless.Badge != null ? " (badge " + Headless.Badge + ")" : ""));
            foreach (var e in Seen(page).Skip(1))
            {
                var line = Line(e);
                if (line != null) lines.Add("  " + line);
                if (Header(e) != null) lines.AddRange(Seen(Header(e)).Select(Line).Where(l => l != null).Select(l => "    " + l));
                if (e is ListView || e is ItemsView) lines.AddRange(Rows(e).Select(r => "    " + r));
            }
            return string.Join(Environment.NewLine, lines);
        }

        static string Line(Element e)
        {
            var name = string.IsNullOrEmpty(e.StyleId) ? e.GetType().Name : e.StyleId;
            var tap = Tappable(e) != null ? " (tap)" : "";
            switch (e)
            {
                case Label l: var text = Text(l); return string.IsNullOrWhiteSpace(text) ? null : text.Trim() + tap;
                case Button b: return "[" + b.Text + "]" + (b.IsEnabled ? "" : " (disabled)");
                case InputView i: return name + ": \"" + i.Text + "\"" + (string.IsNullOrEmpty(i.Placeholder) ? "" : " (" + i.Placeholder + ")");
                case Switch s: return name + ": " + (s.IsToggled ? "on" : "off");
                case Stepper st: return name + ": " + st.Value + " (" + st.Minimum + "-" + st.Maximum + ")";
                case CheckBox c: return name + ": " + (c.IsChecked ? "checked" : "unchecked");
                case Picker p:
                    return name + ": " + (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "-")
                        + " [" + string.Join(", ", p.Items.Take(8)) + (p.Items.Count > 8 ? ", ... " + p.Items.Count + " choices" : "") + "]";
                case ListView _: case ItemsView _: return "list " + name + ":";
                case Image img when tap != "": return "[image " + File(img.Source) + "]" + tap;
                default: return null;
            }
        }

        public static string Text(Label l) => l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
        public static string File(ImageSource source) => (source as FileImageSource)?.File ?? source?.ToString();

        // The view whose tap gesture a touch on e fires: e or the nearest ancestor with one.
        public static View Tappable(Element e)
        {
            for (; e != null && !(e is Page); e = e.Parent)
                if (e is View v && (v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
                    || v is Label l && l.FormattedText != null && l.FormattedText.Spans.Any(s => s.GestureRecognizers.Count > 0)))
                    return v;
            return null;
        }

        // The rows of a list, each as the texts of its cell (the first 20).
        public static IEnumerable<string> Rows(Element list)
        {
            var items = Items(list);
            for (int i = 0; i < items.Count && i < 20; i++)
                yield return "[" + i + "] " + Row(items[i], null, list);
            if (items.Count > 20) yield return "... " + items.Count + " rows";
        }

        // The view a list shows above its rows.
        public static Element Header(Element list) => (list as IListViewController)?.HeaderElement;

        // The cell a list's template makes for one item, bound to it (as a renderer realizes a row).
        public static object RowContent(object item, Element list)
        {
            // Each call builds a new cell and binds it, with no parent and nothing cached, unlike
            // a ListView, which keeps and reuses its cells; so a template's content is created
            // again for every print or tap.
            var template = (list as ListView)?.ItemTemplate ?? (list as ItemsView)?.ItemTemplate;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, list);
            var content = template?.CreateContent();
            if (content is BindableObject bindable) bindable.BindingContext = item;
            return content;
        }

        // The items of a list, flattened over its groups.
        public static List<object> Items(Element list)
        {
            var source = (list as ListView)?.ItemsSource ?? (list as ItemsView)?.ItemsSource;
            var grouped = (list as ListView)?.IsGroupingEnabled == true;
            // Group header rows are left out, unlike a grouped ListView on a phone, so row indices
            // count only items across all groups: groups of 2 and 3 items give rows 0 to 4.
            return source?.Cast<object>().SelectMany(g => grouped && g is IEnumerable group ? group.Cast<object>() : new[] { g }).ToList() ?? new List<object>();
        }

        static string Row(object item, DataTemplate template, Element list)
        {
            try
            {
                var content = RowContent(item, list);
                if (content is TextCell t) return t.Text + (string.IsNullOrEmpty(t.Detail) ? "" : " | " + t.Detail);
                var view = content is ViewCell cell ? cell.View : content as View;
                if (view == null) return item?.ToString();
                return string.Join(" | ", Seen(view).Select(e => e is Label l ? Text(l) : e is Button b ? "[" + b.Text + "]" : null)
                    .Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));
            }
            catch (Exception e)
            {
                return item + " (" + e.GetType().Name + ")";
            }
        }
    }
}
