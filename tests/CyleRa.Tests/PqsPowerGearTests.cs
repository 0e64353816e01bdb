// The PQS and Power gear selection pages: each opened on the home navigation as its
// catalogue tile opens it, over rows seeded in its local table, narrowed to one product by its
// pickers, its card read, and the product added to the cart through the popup.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.Host;
using CyleRa.Model;
using CyleRa.View.HomePage;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// Drives each PQS and Power gear selection page named in Pages through the same flow. Open
    /// starts the API server and the app, signs in, seeds three rows in the page's table and pushes
    /// the page over a modal home page. The tests then set pickers from Pickers, read labels with
    /// Text and fill the popup that OpenPopup shows, reading control values through Get and setting
    /// them inside Headless.Run. A spec row links the steps: its name picks the page, its model
    /// names the seeded table, its family and subfamily are what the cart row must hold, and its
    /// picker pairs name both the controls and the seeded columns.
    /// </summary>
    [Collection("App")]
    public class PqsPowerGearTests
    {
        // page (under CyleRa.View.Selection), model, cart Family, SubFamily, pickers as x:Name=column in cascade order
        static readonly string[][] Pages =
        {
            new[] { "PQS.AHFView", "CyleRa.Model.AHF", "PQS", "AHF", "xFamily=Family", "xSubFamily=SubFamily", "xKVAr=Rating_A", "xWattage=Wattage" },
            new[] { "PQS.APFC_RelayView", "CyleRa.Model.APFC_Relay", "PQS", "APFC Relay", "xFamily=Family", "xSubFamily=SubFamily", "xSteps=Steps" },
            new[] { "PQS.CapacitorDutyContactorView", "CyleRa.Model.CapacitorDutyContactor", "PQS", "Capacitor Duty Contactor", "xFamily=Family", "xSubFamily=SubFamily", "xCoilVoltage=Coil_Voltage", "xKVAr=RatingKVAr" },
            new[] { "PQS.CapacitorView", "CyleRa.Model.Capacitors", "PQS", "Capacitor", "xCategory=SubFamily", "xVoltage=Voltage", "xKVAr=RatingKVAr" },
            new[] { "PQS.ReactorView", "GarsaNia.Model.Reactor", "PQS", "Reactor", "xCategory=SubFamily", "xVoltage=Voltage", "xPercentage=TunningPercentage", "xKVAr=RatingKVAr" },
            new[] { "PQS.TSMView", "CyleRa.Model.TSM", "PQS", "TSM", "xCategory=SubFamily", "xVoltage=Voltage", "xKVAr=RatingKVAr" },
            new[] { "PowerGear.ATCView", "CyleRa.Model.PowerGear.PowerGear_ATC", "Powergear", "ATC", "xProduct=Product", "xVersion=Version", "xCurrentRating=CurrentRating", "xAuxiliary_Voltage=AuxiliaryVoltage" },
            new[] { "PowerGear.ChangeoverView", "CyleRa.Model.PowerGear.Changeover", "Powergear", "Changeover Switch-Disconnector", "xProduct=Product", "xVersion=Version", "xCurrentRating=CurrentRating", "xAuxiliary_Voltage=Auxillary_Voltage" },
            new[] { "PowerGear.ACB.DataAccView", "CyleRa.Model.PowerGear.ACBModel.DataAcc", "Powergear", "ACB", "xMake=Make", "xAcc=Acc", "xSpecs=Specs" },
            new[] { "PowerGear.ACB.DataBreakerView", "CyleRa.Model.PowerGear.ACBModel.DataBreaker", "Powergear", "ACB", "xRating=Rating", "xPole=Pole", "xVersion=Version", "xbreakCap=BreakCap", "xMake=Make", "xType=Type", "xRelease=Release", "xControlVoltage=Control_Voltage", "xFrame=Frame" },
            new[] { "PowerGear.EnclosedATSView", "CyleRa.Model.PowerGear.PowerGear_EnclosedATS", "Powergear", "EnclosedATS", "xProduct=Product", "xVersion=Version", "xCurrentRating=CurrentRating", "xAuxiliary_Voltage=AuxiliaryVoltage" },
            new[] { "PowerGear.FusesView", "CyleRa.Model.PowerGear.Fuses", "Powergear", "Fuses", "xProduct=Product", "xTypeofUse=Type_of_Fuse", "xCurrentRating=Current_Rating", "xSize=Size" },
            new[] { "PowerGear.MCCB.MCCB_AccView", "CyleRa.Model.PowerGear.MCCBModel.MCCBAcc", "Powergear", "MCCB", "xINTEXT=Int_Ext", "xType=Type", "xSuitableFor=SuitableFor", "xOther=Other" },
            new[] { "PowerGear.MCCB.PGMCCBView", "CyleRa.Model.PowerGear.MCCBModel.PGMCCB", "Powergear", "MCCB", "xCurrentRating=CurrentRating", "xPoles=Poles", "xICU=ICU", "xICS=ICS", "xRelease=Release" },
            new[] { "PowerGear.PG_SparesAcc", "CyleRa.Model.PowerGear.SparesAccModel", "Powergear", "SparesAcc", "xProduct=Product", "xVersion=Version", "xCurrentRating=CurrentRating" },
            new[] { "PowerGear.SDFView", "CyleRa.Model.PowerGear.SDF", "Powergear", "S-D-F", "xProduct=Product", "xVersion=Version", "xCurrentRating=Current_Rating", "xTypeofUse=Type_of_Fuse", "xNoOfPoles=No_of_Poles" },
            new[] { "PowerGear.SwitchDisconect", "CyleRa.Model.PowerGear.SwitchDisconnectModel", "Powergear", "Switch Disconnectors", "xProduct=Product", "xVersion=Version", "xCurrentRating=CurrentRating", "xNoOf_Poles=NoOfPoles" },
        };
        /// <summary>
        /// Only the names go to xUnit; Open looks up the full row in Pages again.
        /// </summary>
        public static TheoryData<string> PageNames => new TheoryData<string>(Pages.Select(p => p[0]));

        /// <summary>
        /// Checks the cascade picker by picker, the card of the one row left, the stored cart row
        /// with quantity 3 and discount 12.5, and that adding the same item again is refused.
        /// </summary>
        [Theory, MemberData(nameof(PageNames))]
        public void NarrowToOne_CardShown_AddedToCart(string name)
        {
            var (page, spec) = Open(name);
            var pickers = Pickers(page, spec);
            // With these seed rows the first and last pickers have two options and each middle one
            // has a single option; every spec has at least three pickers.
            int last = pickers.Length - 1;
            foreach (var (picker, i) in pickers.Select((p, i) => (p, i)))
            {
                Assert.True(Shown(picker), picker.Title + " hidden");
                // For APFC_RelayView, Family has 1 and 2 (row C2 differs), SubFamily only 1, and
                // Steps 1 and 2 once C0 and C1 are left.
                Assert.Equal(i == 0 || i == last ? 2 : 1, Get(() => picker.Items.Count));
                if (i > 0 && i < last) Assert.Equal(0, Get(() => picker.SelectedIndex)); // a lone option is chosen by itself
                // Only the first and last pickers still need a choice; index 0 is value 1, which
                // keeps C0 and C1 and then C0 alone.
                if (Get(() => picker.SelectedIndex) < 0) Headless.Run(() => picker.SelectedIndex = 0);
                // The count stays "2" until the last picker leaves only C0.
                Assert.Equal(i == last ? "1" : "2", Text(page, "lstCount"));
            }
            // With one match the submit label reads "Add to Cart"; with several it reads
            // "Explore", as the last test shows.
            Assert.Equal(new[] { "C0", "Description C0", "100", "Features C0", "Add to Cart" }, new[] { "xCATNO", "xDescription", "xMRP", "xFeatures", "LabelText" }.Select(f => Text(page, f)));
            Assert.True(Shown(Field<Frame>(page, "FrameMCD")));
            // Showing the card records C0 among the browsing rows.
            Assert.Contains(Get(() => App.connection.Table<BrowsingModel>().ToList()), b => b.CATNO == "C0");

            // OpenPopup taps StackSubmit, the same area that opens Explore when more than one row
            // matches.
            OpenPopup(page);
            Headless.Run(() =>
            {
                Field<Entry>(page, "ProjectSelectEntry").Text = "Plant A";
                Field<Entry>(page, "SelectSectionEntry").Text = "Panel 1";
                // Stepper.Value is a double, and the stored row must hold it as quantity 3.
                Field<Stepper>(page, "StepperQty").Value = 3;
                Field<Entry>(page, "xDiscount").Text = "12.5";
            });
            var ok = Field<Button>(page, "btnokayAddtoCart");
            // The button is kept in ok so the second add clicks it again.
            Headless.Click(ok);
            var row = Assert.Single(Get(() => App.connection.Table<Cart>().ToList()));
            // The expected values are boxed and compared element by element, so their types must
            // match the row's: Family and SubFamily are spec[2] and spec[3], quantity the int 3,
            // discount the double 12.5.
            Assert.Equal(new object[] { "C0", "Description C0", "100", "Features C0", spec[2], spec[3], "Plant A", "Panel 1", 3, 12.5, false },
                new object[] { row.CATNO, row.Description, row.MRP, row.Features, row.Family, row.SubFamily, row.ProjectName, row.SectionName, row.Quantity, row.DiscountPercentage, row.status });
            Assert.Equal("Item is added to cart successfully", Headless.Toasts.Last());
            Assert.Equal("1", Headless.Badge);

            // The popup is reopened and confirmed with no new input; the toast must report the
            // item as already in the cart and the table must still hold one row.
            OpenPopup(page);
            Headless.Click(ok);
            Assert.Equal("This item is already added to cart.", Headless.Toasts.Last());
            Assert.Single(Get(() => App.connection.Table<Cart>().ToList()));
            // No error log file in the server's data folder means no handler failed and posted its
            // error.
            Assert.False(File.Exists(Path.Combine(SignIn.ApiData, "AppCrashLogTrackingApi.json")), "an error was logged");
        }

        // A discount that is not a number ("5a") is refused with the discount error and stores no row; an emptied
        // discount (after a refused 150) is accepted.
        [Theory, MemberData(nameof(PageNames))]
        public void DiscountNotANumber_Refused_EmptiedDiscount_Added(string name)
        {
            var (page, spec) = Open(name);
            // Once the first picker takes index 0 the page chooses the middle ones, so only the
            // first and last pickers are set here.
            foreach (var picker in Pickers(page, spec))
                if (Get(() => picker.SelectedIndex) < 0) Headless.Run(() => picker.SelectedIndex = 0);
            OpenPopup(page);
            Headless.Run(() =>
            {
                Field<Entry>(page, "ProjectSelectEntry").Text = "Plant A";
                Field<Entry>(page, "SelectSectionEntry").Text = "Panel 1";
                Field<Entry>(page, "xDiscount").Text = "5a";
            });
            var ok = Field<Button>(page, "btnokayAddtoCart");
            Headless.Click(ok);
            Assert.True(Shown(Field<Label>(page, "errorDiscountLabel")));
            Assert.Equal("Discount should be in between 0-100%", Text(page, "errorDiscountLabel"));
            Assert.Empty(Get(() => App.connection.Table<Cart>().ToList()));

            // Both changes run in one UI turn, "150" and then empty, so the entry ends empty and
            // the add stores a null discount.
            Headless.Run(() => { Field<Entry>(page, "xDiscount").Text = "150"; Field<Entry>(page, "xDiscount").Text = ""; });
            Headless.Click(ok);
            Assert.Null(Assert.Single(Get(() => App.connection.Table<Cart>().ToList())).DiscountPercentage);
            Assert.Equal("Item is added to cart successfully", Headless.Toasts.Last());
            Assert.False(File.Exists(Path.Combine(SignIn.ApiData, "AppCrashLogTrackingApi.json")), "an error was logged");
        }

        /// <summary>
        /// Only the section is filled, so the project error label must show and no row may be
        /// stored.
        /// </summary>
        [Fact]
        public void EmptyProjectName_ShowsError()
        {
            var (page, spec) = Open("PQS.ReactorView");
            foreach (var picker in Pickers(page, spec))
                if (Get(() => picker.SelectedIndex) < 0) Headless.Run(() => picker.SelectedIndex = 0);
            OpenPopup(page);
            Headless.Run(() => Field<Entry>(page, "SelectSectionEntry").Text = "Panel 1");
            Headless.Click(Field<Button>(page, "btnokayAddtoCart"));
            Assert.True(Shown(Field<Label>(page, "errorProjectSelectEntry")));
            Assert.Equal("Please enter the project name", Text(page, "errorProjectSelectEntry"));
            Assert.Empty(Get(() => App.connection.Table<Cart>().ToList()));
        }

        [Fact]
        public void SeveralMatches_ExploreOpensSharedItems()
        {
            var (page, spec) = Open("PowerGear.ACB.DataBreakerView");
            // One choice in the first of nine pickers leaves C0 and C1, which differ only in the
            // last column, Frame.
            Headless.Run(() => Pickers(page, spec).First().SelectedIndex = 0);
            Assert.Equal(new[] { "2", "Explore" }, new[] { "lstCount", "LabelText" }.Select(f => Text(page, f)));
            // With two matches StackSubmit opens the shared explore list instead of the popup.
            Headless.Tap(Field<StackLayout>(page, "StackSubmit"));
            Assert.IsType<SharedExploreItems>(Headless.Current);
        }

        // Starts the app signed in (as the permission page leaves it), seeds three rows (C0 and C1 differ only in the last picker's column,
        // C2 in the first and the last) and opens the page on the home page's navigation.
        static (Page, string[]) Open(string name)
        {
            // Single throws for a name that is missing from Pages or listed twice.
            var spec = Pages.Single(p => p[0] == name);
            SignIn.StartServer(); // the API stand-in receives the errors the app logs
            Headless.Start();
            // The model type is resolved by its full name in the CyleRa assembly.
            var model = Type.GetType(spec[1] + ", CyleRa");
            var page = Headless.Run(() =>
            {
                // Signs in user 101, so the page and the cart run with a current session.
                new UserModelDAL().Add(new UserModel { UserID = 101, Name = "Asha Verma" });
                SessionManager.SetCurrentUserSession("101");
                App.connection.CreateTable(model);
                // Column names from the right of each picker pair, in cascade order.
                var columns = spec.Skip(4).Select(p => p.Split('=')[1]).ToList();
                for (int r = 0; r < 3; r++)
                {
                    var row = Activator.CreateInstance(model);
                    foreach (var c in columns)
                        Set(row, c, c == columns.Last() ? r + 1 : r == 2 && c == columns[0] ? 2 : 1);
                    Set(row, "CATNO", "C" + r);
                    Set(row, "Description", "Description C" + r);
                    // All three rows share MRP "100", so only CATNO, Description and Features tell
                    // them apart.
                    Set(row, "MRP", "100");
                    Set(row, "Features", "Features C" + r);
                    App.connection.Insert(row);
                }
                var home = new MasterHomePage();
                // The home page is pushed modally over the app's main page, and the selection page
                // then goes on its Detail navigation.
                Headless.App.MainPage.Navigation.PushModalAsync(home);
                // The page type is CyleRa.View.Selection plus the spec name, for example
                // CyleRa.View.Selection.PQS.AHFView, built with its parameterless constructor.
                var x = (Page)Activator.CreateInstance(Type.GetType("CyleRa.View.Selection." + name + ", CyleRa"));
                ((NavigationPage)home.Detail).CurrentPage.Navigation.PushAsync(x);
                return x;
            });
            // Lets the pushes finish before checking that the page is on top.
            Headless.Settle();
            Assert.Same(page, Headless.Current);
            return (page, spec);
        }

        /// <summary>
        /// Converts the value to the property's type, or to the underlying type of a nullable
        /// property, so an int seed fills a string, int or double? column alike, for example 1
        /// becomes "1".
        /// </summary>
        static void Set(object row, string column, object value)
        {
            var p = row.GetType().GetProperty(column);
            p.SetValue(row, Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
        }

        /// <summary>
        /// Requires the popup frame and every ancestor of it to be visible after the tap.
        /// </summary>
        static void OpenPopup(Page page)
        {
            Headless.Tap(Field<StackLayout>(page, "StackSubmit"));
            Assert.True(Shown(Field<Frame>(page, "FramePopup")));
        }

        /// <summary>
        /// The Picker fields named on the left of each pair, in spec order.
        /// </summary>
        static Picker[] Pickers(Page page, string[] spec) => spec.Skip(4).Select(p => Field<Picker>(page, p.Split('=')[0])).ToArray();
        /// <summary>
        /// Looks among instance fields, public or not; an unknown name gives a null FieldInfo, so
        /// GetValue throws.
        /// </summary>
        static T Field<T>(Page page, string name) => (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(page);
        static string Text(Page page, string name) => Get(() => Field<Label>(page, name).Text);
        /// <summary>
        /// Runs the function on the app's thread through Headless.Run and returns its value.
        /// </summary>
        static T Get<T>(Func<T> f) => Headless.Run(f);
        /// <summary>
        /// An element counts as shown only if it and every parent up the tree are visible, since
        /// IsVisible stays true on a child whose parent is hidden.
        /// </summary>
        static bool Shown(Element e) => Get(() => { for (; e != null; e = e.Parent) if (e is VisualElement v && !v.IsVisible) return false; return true; });
    }
}
