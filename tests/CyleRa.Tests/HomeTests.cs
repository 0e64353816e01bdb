// The home page and the side menu, signed in against the API stand-in (in-process, on a copy of its
// data) with images over SFTP (stubs/sftp.sh must be running): banners, recently shared items and the
// cart badge; re-adding a shared item; explored matches; each menu entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CarouselView.FormsPlugin.Abstractions;
using CyleRa.CommonUtlity;
using CyleRa.Host;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.Model;
using CyleRa.Model.FDP;
using CyleRa.View.HomePage;
using CyleRa.View.Selection;
using CyleRa.View.Selection.DiscountinuedProductsView;
using CyleRa.View.Selection.FDP;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.Views;
using Newtonsoft.Json;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// This shares the "App" collection with FdpTests, so the two classes never touch the app state
    /// at the same time.
    /// </summary>
    [Collection("App")]
    public class HomeTests
    {
        [Fact]
        public void SignedIn_HomeShowsServerBannersAndRecentlySharedItems()
        {
            // NV1C06 was shared 2 days ago, NV1C10 10 days ago, and PC4-09 was never shared. The
            // home should list only NV1C06, and the badge "1" counts PC4-09, the one unshared row.
            Device(Row("NV1C06", true, 2), Row("NV1C10", true, 10), Row("PC4-09", false, 0));
            var home = Home();

            // The carousel is a page field reached by reflection, not a named view looked up by
            // Find.
            var carousel = Field<CarouselViewControl>(home, "carousel");
            var shownBanners = Headless.Run(() => carousel.ItemsSource.Cast<BannerModel>().ToList());
            Assert.Equal(new[] { "New NV10 MCB range", "Contactors for every duty" }, shownBanners.Select(b => b.BannerImageTitle));
            Assert.All(shownBanners, b => Assert.NotEmpty(b.BannerImage));
            var shown = Headless.Describe();
            Assert.Contains("NV1C06", shown);
            Assert.DoesNotContain("NV1C10", shown);
            Assert.DoesNotContain("There are no shared items Currently", shown);
            Assert.Equal("1", Headless.Badge);

            var printed = new List<string>();
            var output = Headless.Output;
            // Output is wrapped so that printed lines are also collected, with a lock because
            // lines may arrive from another thread. The finally block restores the original
            // writer.
            Headless.Output = line => { lock (printed) printed.Add(line); output(line); };
            // The banner image is built from the carousel template for the first banner, since the
            // tap needs an element bound to that banner.
            try { Headless.Tap(InTemplate(carousel, carousel.ItemTemplate, shownBanners[0]).OfType<Image>().Single()); }
            finally { Headless.Output = output; }
            Assert.Contains("[open] http://www.pricelist.example/nv10", printed);

            // PC3-12 is written straight into the database file, shared today, and the list's
            // refresh must then pick it up.
            SeedCart(Row("PC3-12", true, 0));
            Headless.Run(() => ((IListViewController)Field<ListView>(home, "xlastSharedItemslist")).SendRefreshing());
            Assert.Contains("PC3-12", Headless.Describe());

            // The first Back only shows a toast; the second one exits.
            Headless.Back();
            Assert.Equal(new[] { "Press again to exit App" }, Headless.Toasts);
            Assert.False(Headless.Exited);
            Headless.Back();
            Assert.True(Headless.Exited);
            Assert.Empty(Headless.Alerts);
            Assert.Empty(Headless.Errors);

            // A banner refresh that cannot reach the image server keeps the stored banners.
            Environment.SetEnvironmentVariable("CYLERA_SFTP_PORT", "9");
            // With the image server unreachable, FillBannerDb reports false. The finally block
            // clears the port so that later tests use the usual one.
            try { Assert.False(Headless.Run(() => home.FillBannerDb()).Result); }
            finally { Environment.SetEnvironmentVariable("CYLERA_SFTP_PORT", null); }
            // Two is the number of banners the carousel showed above, so the stored banners were
            // kept.
            Assert.Equal(2, Headless.Run(() => new DatabaseSqlLite.BannerDB().GetBannerModellist().Count()));
        }

        [Fact]
        public void ReAddSharedItem_EmptyProjectIsRefused_GoodFieldsLandInCartAndRaiseBadge()
        {
            Device(Row("NV1C06", true, 1));
            var home = Home();
            // The one seeded row is shared, so no unshared cart row exists and the badge starts at
            // "0".
            Assert.Equal("0", Headless.Badge);

            Headless.Tap("AddtoCart.png");
            var project = Field<Entry>(home, "ProjectSelectEntry");
            // The popup opens already filled with the project of the shared row.
            Assert.Equal("Riverside Towers", project.Text);
            Headless.Run(() => project.Text = "");
            Headless.Tap("Ok");
            Assert.Contains("Please enter the project name", Headless.Describe());
            Assert.Empty(Headless.Toasts);

            Headless.Run(() => project.Text = "Harbour Mall");
            // The plus tap raises the row's quantity from 3 to 4, which is why the expected
            // quantity is 4, with the row's discount of 5 kept.
            Headless.Tap("ic_plus.png");
            Headless.Tap("Ok");
            Assert.Equal(new[] { "Item is added to cart successfully" }, Headless.Toasts);
            // The seeded shared row is still present, so only unshared rows are counted as added.
            var added = Headless.Run(() => App.connection.Table<Cart>().Where(c => !c.status).ToList()).Single();
            Assert.Equal(("NV1C06", "MCB SP C 6 A", "Harbour Mall", "Main LT Panel", 4, (double?)5.0), (added.CATNO, added.Description, added.ProjectName, added.SectionName, added.Quantity, added.DiscountPercentage));
            Assert.Equal("1", Headless.Badge);
            Assert.Empty(Headless.Errors);
        }

        [Theory]
        [InlineData("5a", null)]
        [InlineData("1.2.3", null)]
        [InlineData("", 0.0)]
        public void ReAddSharedItem_DiscountNotANumberIsRefused_EmptiedMeansNone(string discount, double? stored)
        {
            Device(Row("NV1C06", true, 1));
            Home();
            Headless.Tap("AddtoCart.png");
            Headless.Type("xDiscount", discount);
            Headless.Tap("Ok");
            var added = Headless.Run(() => App.connection.Table<Cart>().Where(c => !c.status).ToList());
            // A null expectation means the discount must be refused. Otherwise the empty discount
            // must be stored as 0.
            if (stored == null)
            {
                Assert.Contains("Discount should be in between 0-100%", Headless.Describe());
                Assert.Empty(added);
            }
            else
                Assert.Equal(stored, added.Single().DiscountPercentage);
            Assert.Empty(Headless.Errors);
        }

        [Fact]
        public void ExploredMatches_SearchDetailsAndAddFromRow()
        {
            // No cart rows are seeded, so any cart row found later can only come from this test's
            // add.
            Device();
            var home = Home();
            Headless.Run(() =>
            {
                new MCBDB();
                // The MCBs inserted are exactly those in the server's MCBAPi.json, so the device
                // and the server hold the same catalogue.
                App.connection.InsertAll(JsonConvert.DeserializeObject<List<MCB>>(File.ReadAllText(Path.Combine(SignIn.ApiData, "MCBAPi.json"))));
                home.Navigation.PushAsync(new MCBView());
            });
            Headless.Settle(300);
            // No picker is chosen before Explore, so every MCB row is a candidate.
            Headless.Tap("Explore");
            Assert.True(Headless.WaitFor(() => Headless.Current is SharedExploreItems), "still on " + Headless.Current);
            var list = Headless.Find<ListView>("ExploreListItems");

            Headless.Type("xSearch", "NV1C10");
            // Searching "NV1C10" must leave exactly one listed item.
            Assert.Single(Headless.Run(() => list.ItemsSource.Cast<Cart>().ToList()));
            Assert.Contains("Catalog Number : | NV1C10 | MRP: | 215", Headless.Describe());
            Headless.Tap("NV1C10");
            Assert.Equal(("NV1C10", "FDP", "MCB"), Headless.Run(() => (Headless.Find<Label>("xLabelAssign1").Text, Headless.Find<Label>("xLabelAssign3").Text, Headless.Find<Label>("xLabelAssign4").Text)));
            Headless.Tap("closeBtn");

            Headless.Tap("AddtoCart.png");
            // The explore popup uses entry names different from the home popup's
            // ProjectSelectEntry and SelectSectionEntry.
            Headless.Type("ProjectSelectEntryPopuUp", "P1");
            Headless.Type("SelectSectionEntryPopUp", "S1");
            Headless.Type("xDiscount", "5a");
            Headless.Tap("btnokayAddtoCart");
            Assert.True(Headless.Find<Label>("errorDiscountLabel").IsVisible);
            Assert.Empty(Headless.Run(() => App.connection.Table<Cart>().ToList()));
            Headless.Type("xDiscount", "");
            Headless.Tap("btnokayAddtoCart");
            var row = Headless.Run(() => App.connection.Table<Cart>().Single());
            // No quantity was changed in this popup, so the stored quantity is 1.
            Assert.Equal(("NV1C10", "FDP", "MCB", "P1", "S1", 1, false), (row.CATNO, row.Family, row.SubFamily, row.ProjectName, row.SectionName, row.Quantity, row.status));
            Assert.Equal(new[] { "Item is added to cart successfully" }, Headless.Toasts);
            Assert.Equal("1", Headless.Badge);
            Assert.Empty(Headless.Errors);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void MenuEntry_OpensItsPageWithServerData(int item)
        {
            // These rows give one unshared row (PC4-09) for the badge and two shared rows, 1 and
            // 10 days old.
            Device(Row("PC4-09", false, 0), Row("NV1C06", true, 1), Row("NV1C10", true, 10));
            Home();
            Headless.Menu(item);
            switch (item)
            {
                case 1:
                    Assert.IsType<SharedExploreItems>(Headless.Current);
                    Assert.Equal("1", Headless.Badge);
                    // Every shared row, newest first (the home's seven-day limit is the home's own).
                    Assert.Equal(new[] { "NV1C06", "NV1C10" }, Headless.Run(() => Headless.Find<ListView>("ExploreListItems").ItemsSource.Cast<Cart>().Select(c => c.CATNO).ToList()));
                    Assert.True(Headless.Find<SearchBar>("SearchByProjectName").IsVisible);
                    break;
                case 2:
                    Assert.IsType<FaqQuestionAnswer>(Headless.Current);
                    // The questions come from the server after the page opens.
                    Assert.True(Headless.WaitFor(() => Headless.Describe().Contains("How do I add a product to the cart?")));
                    Assert.DoesNotContain("Narrow the product down", Headless.Describe());
                    Headless.Tap("How do I add a product to the cart?");
                    Assert.Contains("Narrow the product down with the pickers", Headless.Describe());
                    Assert.DoesNotContain("ask your sales contact", Headless.Describe());
                    break;
                case 3:
                    Assert.IsType<DiscontinueProductsView>(Headless.Current);
                    Assert.True(Headless.WaitFor(() => Headless.Describe().Contains("NV1C06-OLD (MCB SP C 6 A, 6 kA) | Suggested Alternative Product: | NV1C06")));
                    break;
                case 4:
                    Assert.IsType<OffersImageView>(Headless.Current);
                    var offers = Headless.Find<ListView>("xlastSharedItemslist");
                    // ItemsSource is null until the offers arrive, hence `?.` inside the poll.
                    Assert.True(Headless.WaitFor(() => offers.ItemsSource?.Cast<object>().Count() == 2));
                    Assert.All(Headless.Run(() => offers.ItemsSource.Cast<OffersImageModel>().ToList()), o => Assert.NotEmpty(o.OfferImage));
                    Assert.Contains("Festive offer on MCBs", Headless.Describe());
                    break;
            }
            // The page is allowed to settle first, so errors raised late still fail the test.
            Headless.Settle();
            Assert.Empty(Headless.Errors);
        }

        // Shared Items narrowed to a project picked from its suggestions, then to one of its sections.
        [Fact]
        public void SharedItems_ProjectThenSection_ListsThatProjectsSectionOnly()
        {
            // NV1C10 shares NV1C06's section name but belongs to "Harbour View", and PC4-09 is in
            // the right project but in a section without "LT". Only NV1C06 should survive both
            // filters.
            Device(Row("NV1C06", true, 1, section: "Riverside Towers LT Panel"), Row("NV1C10", true, 2, "Harbour View", "Riverside Towers LT Panel"),
                Row("PC4-09", true, 3, section: "Riverside Towers DB"));
            Home();
            Headless.Menu(1);
            Headless.Type("SearchByProjectName", "River");
            // The first suggestion for "River" is taken; every seeded project containing that text
            // is "Riverside Towers".
            Headless.Row("ProjectNameList", 0);
            Headless.Type("SearchBySectionName", "LT");
            Assert.Equal(new[] { "Riverside Towers LT Panel" }, Headless.Run(() => Headless.Find<ListView>("SectionNameList").ItemsSource.Cast<string>().ToList()));
            Headless.Row("SectionNameList", 0);
            Assert.Equal(new[] { "NV1C06" }, Headless.Run(() => Headless.Find<ListView>("ExploreListItems").ItemsSource.Cast<Cart>().Select(c => c.CATNO).ToList()));
            Assert.Empty(Headless.Errors);
        }

        // The user signs in and lands on the home page.
        static MasterHomePageDetail Home()
        {
            // SignIn.Finish completes the sign-in, and the home is then awaited because it appears
            // asynchronously.
            SignIn.Finish();
            Assert.True(Headless.WaitFor(() => Headless.Current is MasterHomePageDetail), "still on " + Headless.Current);
            Headless.Settle();
            return (MasterHomePageDetail)Headless.Current;
        }

        // A fresh server and device, whose local cart holds these rows as earlier sessions left them.
        static void Device(params Cart[] cart)
        {
            // The server is started before the cart is written, so each test gets a fresh server
            // along with its rows.
            SignIn.StartServer();
            SeedCart(cart);
        }

        /// <summary>
        /// Every row has quantity 3, discount 5 and IsSavedToServer true, and ItemAddedDate is set
        /// daysAgo days back from now.
        /// </summary>
        static Cart Row(string catNo, bool shared, int daysAgo, string project = "Riverside Towers", string section = "Main LT Panel") => new Cart
        {
            CATNO = catNo, Description = "MCB SP C 6 A", MRP = "245", Family = "FDP", SubFamily = "MCB", Quantity = 3, DiscountPercentage = 5,
            ProjectName = project, SectionName = section, status = shared, IsSavedToServer = true, ItemAddedDate = DateTime.Now.AddDays(-daysAgo),
        };

        static void SeedCart(params Cart[] rows)
        {
            // The app's database file is opened with a separate connection, which `using` disposes
            // once the rows are written.
            using var db = new SQLiteConnection(Path.Combine(Headless.DataFolder, "cylera.db3"));
            // sqlite-net's CreateTable creates the table only when it is missing, so rows the app
            // already wrote are kept. An empty rows array inserts nothing.
            db.CreateTable<Cart>();
            db.InsertAll(rows);
        }

        /// <summary>
        /// GetField returns null for an unknown name, and the GetValue call then throws.
        /// </summary>
        static T Field<T>(object page, string name) =>
            (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(page);

        // What a renderer makes of one item of a carousel: its template's view, bound to the item.
        static List<Element> InTemplate(Xamarin.Forms.View owner, DataTemplate template, object item) => Headless.Run(() =>
        {
            var content = template.CreateContent();
            var view = content is ViewCell cell ? cell : (Element)content;
            view.BindingContext = item;
            // The content is parented to the carousel so that it sits in the element tree where a
            // rendered item would be.
            view.Parent = owner;
            var all = new List<Element>();
            // This collects the root and all logical descendants, depth first, so the caller can
            // search every element for the one to tap.
            void Walk(Element e) { all.Add(e); foreach (var c in ((IElementController)e).LogicalChildren) Walk(c); }
            Walk(view);
            return all;
        });
    }
}
