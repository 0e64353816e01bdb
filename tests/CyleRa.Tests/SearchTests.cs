// Product search (SearchProducts, opened from the home page's Search toolbar item): by CATNO over the
// local product tables, with add to cart from a row; by keyword (AdvanceSearchKeywordsApi) as tiles
// that open their selection page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Host;
using CyleRa.Model.SearchKeyword;
using CyleRa.Model.SyncDataModel;
using CyleRa.View.Search;
using CyleRa.View.Selection.FDP;
using CyleRa.View.Selection.PowerGear.MCCB;
using DLToolkit.Forms.Controls;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    [Collection("App")]
    public class SearchTests
    {
        SearchProducts page;

        // Signed in on a fresh server and device (the home page's sync stores the keywords; the search
        // page fetches the product tables), then the search page pushed as the home page's Search
        // toolbar item does.
        public SearchTests()
        {
            SignIn.ToHome();
            Headless.Settle();
            Headless.Run(() =>
            {
                page = new SearchProducts();
                SignIn.Home.Detail.Navigation.PushAsync(page);
            });
            Headless.Settle();
        }

        T Field<T>(string name) => (T)typeof(SearchProducts).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

        void Search(int type, string text)
        {
            Headless.Run(() => Field<Picker>("xSelectsearchType").SelectedIndex = type);
            Assert.True(Headless.WaitFor(() => Field<Grid>("MainGrid").IsEnabled), "search type not applied");
            Headless.Run(() => Field<SearchBar>("xSearchBarProducts").Text = text);
        }

        // The view a list shows for an item, and its descendants.
        static IEnumerable<Element> Cell(ListView list, object item) => Headless.Run(() =>
        {
            var cell = (ViewCell)list.ItemTemplate.CreateContent();
            cell.BindingContext = item;
            return Tree(cell.View).ToList();
        });

        static IEnumerable<Element> Tree(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(Tree));

        [Fact]
        public void CatnoSearch_ListsMatches_AndAddsRowToCart()
        {
            Search(0, "ss30ib"); // a soft starter (Automation_SoftStarters), not an accessory
            Assert.Equal("SS30IB", Assert.Single(Headless.Run(() => Field<ListView>("SearchListitems").ItemsSource.Cast<SearchModel>().ToList())).CATNO);
            Headless.Run(() => Field<SearchBar>("xSearchBarProducts").Text = "NV1C");
            Assert.Equal("Total Items: 2", Field<Label>("xTotalCount").Text);
            Headless.Run(() => Field<SearchBar>("xSearchBarProducts").Text = "nv1c06");
            Assert.Equal("Total Items: 1", Field<Label>("xTotalCount").Text);
            var row = Assert.Single(Headless.Run(() => Field<ListView>("SearchListitems").ItemsSource.Cast<SearchModel>().ToList()));
            Assert.Equal("NV1C06", row.CATNO);

            Headless.Tap("AddToCart");
            Assert.True(Field<AbsoluteLayout>("AbsoluteLayPopup").IsVisible);
            Headless.Click(Field<Button>("btnokayAddtoCart"));
            Assert.Equal("Please enter the project name", Field<Label>("errorProjectSelectEntry").Text);
            Assert.True(Field<Label>("errorProjectSelectEntry").IsVisible);

            Headless.Run(() =>
            {
                Field<Entry>("ProjectSelectEntry").Text = "Riverside Towers";
                Field<Entry>("SelectSectionEntry").Text = "Main LT Panel";
                Field<Stepper>("StepperQty").Value = 3;
            });
            Headless.Click(Field<Button>("btnokayAddtoCart"));

            var stored = Assert.Single(Headless.Run(() => new CartDB().GetCartlist().ToList()));
            Assert.Equal(("NV1C06", "FDP", "MCB", "Riverside Towers", "Main LT Panel", 3, false),
                (stored.CATNO, stored.Family, stored.SubFamily, stored.ProjectName, stored.SectionName, stored.Quantity, stored.status));
            Assert.Contains("Item is added to cart successfully", Headless.Toasts);
            Assert.False(Field<AbsoluteLayout>("AbsoluteLayPopup").IsVisible);
            Assert.Empty(Headless.Errors);
        }

        [Fact]
        public void AddToCart_DiscountOfHundredOrNotANumberIsRefused_ClearedDiscountIsAccepted()
        {
            Search(0, "nv1c06");
            Headless.Tap("AddToCart");
            Headless.Run(() =>
            {
                Field<Entry>("ProjectSelectEntry").Text = "Riverside Towers";
                Field<Entry>("SelectSectionEntry").Text = "Main LT Panel";
            });
            foreach (var discount in new[] { "100", "5a" })
            {
                Headless.Run(() => Field<Entry>("xDiscount").Text = discount);
                Headless.Click(Field<Button>("btnokayAddtoCart"));
                Assert.True(Field<Label>("errorDiscountLabel").IsVisible, discount);
                Assert.True(Field<AbsoluteLayout>("AbsoluteLayPopup").IsVisible, discount);
                Assert.Empty(Headless.Run(() => new CartDB().GetCartlist().ToList()));
            }

            Headless.Run(() => Field<Entry>("xDiscount").Text = "");
            Headless.Click(Field<Button>("btnokayAddtoCart"));
            var stored = Assert.Single(Headless.Run(() => new CartDB().GetCartlist().ToList()));
            Assert.Equal("NV1C06", stored.CATNO);
            Assert.Equal(0, stored.DiscountPercentage ?? 0);
            Assert.False(Field<Label>("errorDiscountLabel").IsVisible);
            Assert.Contains("Item is added to cart successfully", Headless.Toasts);
        }

        // A table whose server date is newer but whose download cannot start (the device went
        // offline during the walk) keeps its old local sync date, so the next walk fetches it.
        [Theory]
        [InlineData("GetFDP", "FDP_MCB")]
        [InlineData("GetFDP", "FDP_Isolators")]
        [InlineData("GetPowerGear", "PowerGear_ATC")]
        [InlineData("GetControlGear", "ControlGear_PowerContactors")]
        [InlineData("GetPQS", "PQS_Reactor")]
        [InlineData("GetAgriProducts", "AgriProduct_1PhaseStarter")]
        [InlineData("GetPanelAcc", "PanelAcc_Buzzer")]
        [InlineData("GetAutomation", "Automation_ACDrives")]
        [InlineData("GetEMS", "EMS_DPM")]
        public void OfflineWalk_KeepsOldSyncDate_OfATableItCouldNotFetch(string walk, string table)
        {
            var before = NewerOnServer(table);

            Environment.SetEnvironmentVariable("CYLERA_OFFLINE", "1");
            try { Headless.Run(() => typeof(SearchProducts).GetMethod(walk).Invoke(page, null)); }
            finally { Environment.SetEnvironmentVariable("CYLERA_OFFLINE", null); }

            Assert.True(Field<StackLayout>("xNoInterConnectionlbl").IsVisible);
            Assert.Equal(before.UpdatedDate, Headless.Run(() => new SyncDataFromLocalDB().GetSyncDataFromLocalDBList().Single(s => s.SyncTableName == table).UpdatedDate));
        }

        // Hands the page the local sync list and a server list where the table's date is a day
        // newer; returns the table's local record.
        SyncDataFromDBModel NewerOnServer(string table)
        {
            var local = Headless.Run(() => new SyncDataFromLocalDB().GetSyncDataFromLocalDBList().ToList());
            var before = local.Single(s => s.SyncTableName == table);
            var server = JsonConvert.DeserializeObject<SyncDataFromDBModel>(JsonConvert.SerializeObject(before));
            server.UpdatedDate = before.UpdatedDate.AddDays(1);
            Headless.Run(() =>
            {
                typeof(SearchProducts).GetField("lstSyncDataFromDBModel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, local);
                typeof(SearchProducts).GetField("lstSyncDataFromServer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new List<SyncDataFromDBModel> { server });
            });
            return before;
        }

        // A table whose server date is newer but whose download brings no rows (its controller
        // answers an empty list) keeps its old local sync date, so the next walk fetches it.
        [Theory]
        [InlineData("GetFDP", "FDP_MCB", "MCBAPi")]
        [InlineData("GetPowerGear", "PowerGear_ATC", "PG_ATCApi")]
        [InlineData("GetControlGear", "ControlGear_PowerContactors", "PowerContactorsAPI")]
        [InlineData("GetPQS", "PQS_Reactor", "ReactorAPI")]
        [InlineData("GetAgriProducts", "AgriProduct_1PhaseStarter", "OnePhaseAPi")]
        [InlineData("GetPanelAcc", "PanelAcc_Buzzer", "BuzzerApi")]
        [InlineData("GetAutomation", "Automation_ACDrives", "ACDriveApi")]
        [InlineData("GetEMS", "EMS_DPM", "DPMApi")]
        public void FailedDownload_KeepsOldSyncDate_OfTheTable(string walk, string table, string controller)
        {
            var before = NewerOnServer(table);
            File.WriteAllText(Path.Combine(SignIn.ApiData, controller + ".json"), "[]");

            Headless.Run(() => typeof(SearchProducts).GetMethod(walk).Invoke(page, null));

            Assert.Equal(before.UpdatedDate, Headless.Run(() => new SyncDataFromLocalDB().GetSyncDataFromLocalDBList().Single(s => s.SyncTableName == table).UpdatedDate));
        }

        [Fact]
        public void KeywordSearch_ShowsMatchingTiles_TileOpensItsPage()
        {
            Search(1, "circuit");

            Assert.Equal("Total Items: 1", Field<Label>("xTotalCount").Text);
            var list = Field<FlowListView>("FlowListviewList");
            var tiles = Cell(list, Headless.Run(() => list.ItemsSource.Cast<object>().Single()));
            Assert.Equal(new[] { "MCB" }, tiles.OfType<Label>().Select(l => l.Text));

            Headless.Tap(tiles.OfType<Image>().First(i => i.GestureRecognizers.Any()));
            Assert.True(Headless.WaitFor(() => Headless.Current is MCBView), "still on " + Headless.Current);
            Assert.Empty(Headless.Errors);
        }

        // ACB and MCCB both have an "Accessories and Spares" child; a keyword naming MCCB's (stored as the
        // home page's sync stores it, and read by the search page when it is next opened) opens MCCB's page.
        [Fact]
        public void KeywordSearch_MccbAccessoriesAndSparesTile_OpensMccbAccView()
        {
            Headless.Run(() =>
            {
                new KeywordSearchDB().AddKeywordSearchModel(new KeywordSearchModel { Family = "Powergear", SubFamily = "MCCB", SubFamilyChild = "Accessories and Spares", KeyWord = "MCCB spares" });
                page = new SearchProducts();
                SignIn.Home.Detail.Navigation.PushAsync(page);
            });
            Headless.Settle();
            Search(1, "mccb spares");

            var list = Field<FlowListView>("FlowListviewList");
            var tiles = Cell(list, Headless.Run(() => list.ItemsSource.Cast<object>().Single()));
            Headless.Tap(tiles.OfType<Image>().First(i => i.GestureRecognizers.Any()));
            Assert.True(Headless.WaitFor(() => Headless.Current is MCCB_AccView), "still on " + Headless.Current);
            Assert.Empty(Headless.Errors);
        }
    }
}
