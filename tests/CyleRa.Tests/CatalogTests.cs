// Browsing the catalogue: home → Explore (families) → a family (sub-families) → a sub-family's
// selection page, or its popup of children → a child's selection page. Data from the API stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Host;
using CyleRa.Model;
using CyleRa.View.Catalog;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    [Collection("App")]
    public class CatalogTests
    {
        [Fact]
        public void Explore_FamilyToSubFamilyToChild_OpensSelectionPages()
        {
            SignIn.ToHome();

            // The home's Explore bar (the home has stored the server's sync rows on start).
            Headless.Settle();
            Headless.Tap("Explore");
            Headless.Settle();
            Assert.IsType<ExploreCatalog>(Headless.Current);
            Assert.Equal(new[] { "PQS", "Powergear", "Controlgear", "EMS", "FDP", "Wire Accessories", "Protection Relays", "Automation", "Panel Accessories", "Agri Products" }, Tiles());
            Assert.NotNull(Headless.Run(() => new ProductFamilyDB().GetProductFamilyList().Single(f => f.FamilyName == "FDP").FamilyImagURLBytesData)); // over SFTP

            // A sub-family without children opens its page directly.
            TapTile("FDP");
            Assert.Equal("FDP", Headless.Current.Title);
            Assert.Equal(new[] { "MCB", "Isolators", "RCCB", "RCBO", "MCCB", "Distribution Boards", "SMDB", "Changeover Switches", "ACCL", "Modular Contactor",
                "Time Switches", "SPDs", "Indicating Lights", "Loose Plug & Socket", "Communication Solutions", "Accessories" }, Tiles());
            Assert.NotNull(Headless.Run(() => ((CatalogueView)Items(UsableList()).First()).ItemImageURL)); // over SFTP, after the tiles were first shown
            TapTile("MCB");
            Assert.IsType<View.Selection.FDP.MCBView>(Headless.Current);
            Assert.NotEmpty(Headless.Run(() => new DatabaseSqlLite.FDPDB.MCBDB().GetMCBList().ToList()));

            Headless.Back();
            Headless.Back();
            Headless.Settle();
            Assert.IsType<ExploreCatalog>(Headless.Current);

            // A sub-family with children shows the popup; a child opens its page.
            TapTile("Controlgear");
            Assert.Equal(new[] { "Contactors", "Motor Starters", "MPCB", "OLR", "MPCB Accessories", "Accessories", "Spares" }, Tiles());
            TapTile("Contactors");
            Assert.Equal(new[] { "Power Contactors", "Control Contactors" }, Tiles());
            TapTile("Power Contactors");
            Assert.IsType<View.Selection.ControlGear.Contactors.PowerContactorsView>(Headless.Current);
            Assert.Empty(Headless.Errors);
        }

        // An SFTP server whose host key is not CYLERA_SFTP_HOSTKEY is refused: no family image is downloaded.
        [Fact]
        public void Explore_WrongSftpHostKey_DownloadsNoImage()
        {
            var key = Environment.GetEnvironmentVariable("CYLERA_SFTP_HOSTKEY");
            Environment.SetEnvironmentVariable("CYLERA_SFTP_HOSTKEY", "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            try { SignIn.ToHome(); Headless.Settle(); Headless.Tap("Explore"); Headless.Settle(); }
            finally { Environment.SetEnvironmentVariable("CYLERA_SFTP_HOSTKEY", key); }
            Assert.IsType<ExploreCatalog>(Headless.Current);
            Assert.Null(Headless.Run(() => new ProductFamilyDB().GetProductFamilyList().Single(f => f.FamilyName == "FDP").FamilyImagURLBytesData));
        }

        // A table whose server date is newer but whose download cannot start (the connection dropped
        // after the family's popup opened) keeps its old local sync date, so the next tap fetches it.
        [Fact]
        public void ChildTile_Offline_KeepsOldSyncDate_OfATableItCouldNotFetch()
        {
            SignIn.ToHome();
            Headless.Settle();
            Headless.Tap("Explore");
            Headless.Settle();
            TapTile("Automation");
            TapTile("Soft Starters");
            Assert.Equal(new[] { "Soft Starters", "Soft Starters Acc" }, Tiles());
            var before = Headless.Run(() => new SyncDataFromLocalDB().GetSyncDataFromLocalDBList().Single(s => s.SyncTableName == "Automation_SoftStarters"));
            before.UpdatedDate = before.UpdatedDate.AddDays(-1);
            Headless.Run(() => new SyncDataFromLocalDB().UpdateSyncDataFromDBModel(before));

            Environment.SetEnvironmentVariable("CYLERA_OFFLINE", "1");
            try { TapTile("Soft Starters"); }
            finally { Environment.SetEnvironmentVariable("CYLERA_OFFLINE", null); }

            Assert.IsType<View.Selection.Automation.SoftstartersSecondView.SoftStart>(Headless.Current);
            Assert.Equal(before.UpdatedDate, Headless.Run(() => new SyncDataFromLocalDB().GetSyncDataFromLocalDBList().Single(s => s.SyncTableName == "Automation_SoftStarters").UpdatedDate));
        }

        // The tiles of the list a person can touch now (visible, enabled), by name.
        static List<string> Tiles() => Headless.Run(() => Items(UsableList()).Select(Name).ToList());

        // A touch on a tile: the tap gesture its template carries, with the tile's item bound.
        static void TapTile(string name)
        {
            Headless.Run(() =>
            {
                var list = UsableList();
                var tile = (Xamarin.Forms.View)list.FlowColumnTemplate.CreateContent();
                tile.BindingContext = Items(list).First(i => Name(i) == name);
                var view = All(tile).OfType<Xamarin.Forms.View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);
            });
            Headless.Settle();
        }

        static FlowListView UsableList() => All(Headless.Current).OfType<FlowListView>()
            .Last(l => Ancestors(l).All(e => !(e is VisualElement v) || v.IsVisible && v.IsEnabled));

        static IEnumerable<object> Items(FlowListView list) => list.FlowItemsSource?.Cast<object>() ?? new object[0];
        static string Name(object item) => item is CatalogueView c ? c.ItemName : ((MySubCatalogView)item).SubItemName;
        static IEnumerable<Element> All(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(All));
        static IEnumerable<Element> Ancestors(Element e) { for (; e != null; e = e.Parent) yield return e; }
    }
}
