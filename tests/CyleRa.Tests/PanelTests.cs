// Selection pages of Panel accessories: each page, opened on the home navigation as its catalogue
// tile does, narrows three seeded rows to one through its pickers, shows the card and stores the
// cart row from the popup; plus an empty project name and several matches.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Host;
using CyleRa.Model.PannelAcc_Model.Accessories;
using CyleRa.Model.PannelAcc_Model.Buzzer;
using CyleRa.Model.PannelAcc_Model.CableDucts;
using CyleRa.Model.PannelAcc_Model.ContactBlock;
using CyleRa.Model.PannelAcc_Model.HourMeter;
using CyleRa.Model.PannelAcc_Model.Indicatinglamps;
using CyleRa.Model.PannelAcc_Model.LEDHolders;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using CyleRa.Model.PannelAcc_Model.PushButtonStation;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PannelAcc_Model.TimeSwitches;
using CyleRa.Model.PannelAcc_Model.Timers;
using CyleRa.View.HomePage;
using CyleRa.View.Selection.Panel_Acc;
using CyleRa.View.Selection.Panel_Acc.AccessoriesView;
using CyleRa.View.Selection.Panel_Acc.PushButton;
using CyleRa.View.Selection.Panel_Acc.RotratSwitchesView;
using CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView;
using CyleRa.View.Selection.Panel_Acc.TimerFolder;
using CyleRa.View.SharedItemsExplore;
using CyleRa.Stubs.ApiServer;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// Runs each Panel accessories selection page through the same flow. Open points the app at a
    /// fresh data folder, signs in a user, seeds three rows of the page's model and pushes the page
    /// on the home page's navigation. Narrow then drives the pickers down to one row and reads the
    /// card, and the tests fill the add-to-cart popup and check the Cart table, toasts, badge and
    /// the error log file the local API server writes. Static state links the steps: the page field
    /// that El reads by reflection, and the server with its folder, built once for the class when
    /// Server is first used.
    /// </summary>
    [Collection("App")]
    public class PanelTests
    {
        // page, model, the cart row's SubFamily, pickers in cascade order (x:Name=model property)
        public static TheoryData<Type, Type, string, string> Pages => new TheoryData<Type, Type, string, string>
        {
            { typeof(LensCapView), typeof(LensCapModel), "Accessories", "xGeneralDescription=GeneralDescription xColor=Color" },
            { typeof(MetalPlateView), typeof(MetalPlateModel), "Accessories", "xGeneralDescription=GeneralDescription xSize=Size" },
            { typeof(MiscellaneousView), typeof(MiscellaneousModel), "Accessories", "xGeneralDescription=GeneralDescription" },
            { typeof(ShroudBootActuators), typeof(ShroudBootModel), "Accessories", "xGeneralDescription=GeneralDescription xColor=Color" },
            { typeof(BuzzerView), typeof(BuzzerModel), "Buzzer", "xProduct=Product xVoltage=Voltage xSquare=Square_Round" },
            { typeof(CableDucts), typeof(CableDuctsModel), "Cable Ducts", "xProduct=Product xType=Type xSlots=Slots xSize=Size xCutLength=CutLength xColor=Color" },
            { typeof(ContactBlock), typeof(ContactBlockModel), "Contact Block", "xProduct=Product xFamily=Family xFunction=Functions" },
            { typeof(HourMetersAndCounters), typeof(HourMeterModel), "Hour Meter and Counters", "xProductFamily=ProductFamily xFunction=Functions xBezel=Bezel xVoltage=Voltage" },
            { typeof(IndicatingLamps), typeof(LEDIntrigatorModel), "Indicating Lamps", "xProduct=Product xDiameter=Diameter xVoltage=Voltage xColor=Color" },
            { typeof(LEDHolder), typeof(LEDHoldersModel), "LED Holder", "xProduct=Product xFamily=Family xVoltage=Voltage xColor=Color" },
            { typeof(PushButtonStation), typeof(PushButtonStationModel), "Push Button Station", "xProduct=ProductFamily xSeries=Series xStationsAndHoles=Stations_Holes" },
            { typeof(ELRCBCTView), typeof(ELRCBCTModel), "Supply Monitors", "xProduct=Product xFunction=Functions xVoltage=Voltage xOutput=Output xDimension=Dimension" },
            { typeof(FrequncyAndTempratureView), typeof(FrequencyAndTempratureModel), "Supply Monitors", "xProduct=Product xFunction=Functions xVoltage=Voltage xOutput=Output" },
            { typeof(TimeSwitches), typeof(TimeSwitchesModel), "Time Switches", "xProduct=ProductFamily xDigitalAnalog=DigitalAnalog xFunction=Functions xOutput=Output" },
            { typeof(Timers_Timer), typeof(TimersModel), "Timers", "xProduct=ProductFamily xFunction=Functions xDeepFamily=DeepFamily xTimingRange=TimingRange xOutput=Output" },
            { typeof(EM1000), typeof(EM1000Model), "Timers", "xProduct=ProductFamily xTimingRange=TimingRange xVoltage=Voltage xContact=Contact xMounting=Mounting xDelay=Delay" },
            { typeof(CurrentMonitoringView), typeof(CurrentMonitoringModel), "Supply Monitors", "xProduct=Product xFunction=Functions xPhase=Phase xVoltage=Voltage xFunctionTwo=FunctionTwo xOutput=Output" },
            { typeof(LoadBreakSwitches), typeof(PanelAcc_LoadSwitch), "Load Break Switches", "xRotarySwitch=RotarySwitch xFunction=Functions xProgrammeCode=ProgrameeCode xCurrent=CurrentInA xType=Type xMounting=Mounting xKnob=Knob xColor=Color" },
            { typeof(Actuators), typeof(ActuatorsModel), "Push Buttons", "xProduct=Product xFamily=Family xIlluminated=IlluminatedOrNonIlluminated xHead=Head xHandle=Handle xColor=Color" },
            { typeof(Integral), typeof(IntegralModel), "Push Buttons", "xProduct=Product xFamily=Family xIlluminated=Illuminated_NonIlluminated xHead=Head xHandle=Handle xColor=Color xContactArrangement=ContactArrangement" },
            { typeof(RS_ACRotaryView), typeof(RS_ACRotaryModel), "Rotary Switches", "xRotarySwitch=RotarySwitch xFunction=Functions xProgrammeCode=ProgrameeCode xCurrent=CurrentInA xType=Type xMounting=Mounting xKnob=Knob xColor=Color" },
            { typeof(VoltageMonitoringView), typeof(VoltageMonitoringModel), "Supply Monitors", "xProduct=Product xFunction=Functions xProtectionParameters=ProtectionParameters xTypes=Type xDeepFamily=DeepFamily xVoltage=Voltage xOutput=Output xOnDelay=OnDelay xOffDelay=OffDelay xAsymmetry=Asymmetry" },
            { typeof(RS_DCRotaryView), typeof(RS_DCRotaryModel), "Rotary Switches", "xProduct=Product xFunction=Functions xProgrammeCode=ProgrammeCode xCurrent=Currents xVoltage=Voltage xMounting=Mounting xKnob=Knob xColor=Color" },
        };

        /// <summary>
        /// For every page, the card shows seed row 1 and the popup stores one cart row: the card's
        /// values, the fixed family, the SubFamily from Pages, the popup's project, section and
        /// discount, and quantity 1 with the stepper left alone.
        /// </summary>
        [Theory, MemberData(nameof(Pages))]
        public void Page_NarrowsToOne_AddsToCart(Type page, Type model, string subFamily, string pickers)
        {
            var card = Narrow(page, model, pickers);
            // Open overwrites CATNO, Description, MRP and Features with per-row values, so row 1
            // alone gives CAT-1 and MRP "101" (100 + 1).
            Assert.Equal(new[] { "CAT-1", "Description 1", "101", "Features 1" }, card);

            // The tap opens the popup; its entries are found by x:Name through El and set on the
            // UI thread by Headless.Run.
            Headless.Tap("Add to Cart");
            Headless.Run(() => El<Entry>("ProjectSelectEntry").Text = "Plant A");
            Headless.Run(() => El<Entry>("SelectSectionEntry").Text = "Panel 1");
            // The discount is typed as text, while the row holds it as a nullable double, hence
            // the (double?)5 in the expected tuple.
            Headless.Run(() => El<Entry>("xDiscount").Text = "5");
            Headless.Click(El<Button>("btnokayAddtoCart"));

            // Assert.Single fails if the click stored no row or more than one; the table starts
            // empty because Open gave the app a new data folder.
            var row = Assert.Single(Headless.Run(() => App.connection.Table<Cart>().ToList()));
            // Family is the same for every page and only SubFamily comes from the theory data;
            // Quantity 1 and status false are expected with the stepper untouched.
            Assert.Equal(("CAT-1", "Description 1", "101", "Features 1", "Panel Accessories", subFamily, "Plant A", "Panel 1", 1, (double?)5, false),
                (row.CATNO, row.Description, row.MRP, row.Features, row.Family, row.SubFamily, row.ProjectName, row.SectionName, row.Quantity, row.DiscountPercentage, row.status));
            Assert.Contains("Item is added to cart successfully", Headless.Toasts);
            // The badge must read "1" for the single row just added.
            Assert.Equal("1", Headless.Badge);
            // A failing handler may post its error to the API server instead of throwing, so the
            // test also checks that no log file appeared since Open deleted it; the failure
            // message carries the log's text.
            Assert.Empty(Headless.Errors);
            Assert.False(File.Exists(Path.Combine(Api, "AppCrashLogTrackingApi.json")), "error logged: " + ErrorLog);
        }

        // A discount that is not a number ("5a" after "5") shows the discount error and stores
        // nothing; a discount cleared after a refused one ("150") is no discount and is stored.
        [Theory, MemberData(nameof(Pages))]
        public void Page_RefusesNonNumberDiscount_AcceptsClearedOne(Type page, Type model, string subFamily, string pickers)
        {
            // The card is not compared here, but Narrow still asserts each step of the narrowing.
            Narrow(page, model, pickers);
            Headless.Tap("Add to Cart");
            Headless.Run(() => El<Entry>("ProjectSelectEntry").Text = "Plant A");
            Headless.Run(() => El<Entry>("SelectSectionEntry").Text = "Panel 1");
            // Typing "5" first and "5a" after it turns a valid discount into text that does not
            // parse, as a keystroke would.
            Headless.Run(() => El<Entry>("xDiscount").Text = "5");
            Headless.Run(() => El<Entry>("xDiscount").Text = "5a");
            Headless.Click(El<Button>("btnokayAddtoCart"));
            Assert.True(Headless.Run(() => El<Label>("errorDiscountLabel").IsVisible));
            Assert.Empty(Headless.Run(() => App.connection.Table<Cart>().ToList()));

            // The refused "150" followed by an empty text checks that clearing the entry lets the
            // next click through, with a null DiscountPercentage rather than 150 or 5.
            Headless.Run(() => El<Entry>("xDiscount").Text = "150");
            Headless.Run(() => El<Entry>("xDiscount").Text = "");
            Headless.Click(El<Button>("btnokayAddtoCart"));
            var row = Assert.Single(Headless.Run(() => App.connection.Table<Cart>().ToList()));
            Assert.Equal(("CAT-1", subFamily, null), (row.CATNO, row.SubFamily, row.DiscountPercentage));
        }

        // The item added under one project goes under another too; under the same project and
        // section again it is refused with the popup's toast.
        [Fact]
        public void DcRotary_SameItemUnderAnotherProject_IsAdded()
        {
            // The same picker string as the RS_DCRotaryView row of Pages.
            Narrow(typeof(RS_DCRotaryView), typeof(RS_DCRotaryModel), "xProduct=Product xFunction=Functions xProgrammeCode=ProgrammeCode xCurrent=Currents xVoltage=Voltage xMounting=Mounting xKnob=Knob xColor=Color");
            // Round one adds under Plant A, round two adds Plant B as a second row, and round
            // three repeats Plant B with the same section Panel 1 and must be refused.
            foreach (var project in new[] { "Plant A", "Plant B", "Plant B" })
            {
                // The popup is reopened each round and no discount is entered.
                Headless.Tap("Add to Cart");
                Headless.Run(() => El<Entry>("ProjectSelectEntry").Text = project);
                Headless.Run(() => El<Entry>("SelectSectionEntry").Text = "Panel 1");
                Headless.Click(El<Button>("btnokayAddtoCart"));
            }
            // Exactly two project names, in this order: the third round added no row.
            Assert.Equal(new[] { "Plant A", "Plant B" }, Headless.Run(() => App.connection.Table<Cart>().ToList()).Select(r => r.ProjectName));
            Assert.Contains("This item is already added to cart.", Headless.Toasts);
        }

        [Fact]
        public void EmptyProjectName_ShowsError_StoresNothing()
        {
            Narrow(typeof(BuzzerView), typeof(BuzzerModel), "xProduct=Product xVoltage=Voltage xSquare=Square_Round");
            // Open seeds every string property as its name plus the row number, so "ProductFamily
            // 1" is row 1's ProductFamily shown by the label.
            Assert.Equal("ProductFamily 1", Headless.Run(() => El<Label>("xProductFamily").Text));
            Headless.Tap("Add to Cart");
            Headless.Run(() => El<Entry>("SelectSectionEntry").Text = "Panel 1");
            Headless.Click(El<Button>("btnokayAddtoCart"));

            // The label is fetched once and then read twice on the UI thread.
            var error = El<Label>("errorProjectSelectEntry");
            Assert.True(Headless.Run(() => error.IsVisible));
            Assert.Equal("Please enter the project name", Headless.Run(() => error.Text));
            Assert.Empty(Headless.Run(() => App.connection.Table<Cart>().ToList()));
        }

        [Fact]
        public void SeveralMatches_ExploreOpensThem()
        {
            // Only the first picker is set, without Narrow, so rows 1 and 2 stay (they differ only
            // in Output, the last picker), the count is "2" and the page offers Explore instead of
            // the card.
            Open(typeof(TimeSwitches), typeof(TimeSwitchesModel), "xProduct=ProductFamily xDigitalAnalog=DigitalAnalog xFunction=Functions xOutput=Output");
            Headless.Run(() => El<Picker>("xProduct").SelectedIndex = 0);
            Assert.Equal("2", Headless.Run(() => El<Label>("lstCount").Text));
            Headless.Tap("Explore");
            Assert.IsType<SharedExploreItems>(Headless.Current);
        }

        // Seeds three rows (1, 1 but for the last picker's value, 3), opens the page as the
        // catalogue tile does, picks the first option of the first picker (two matches: the later
        // pickers with one option choose it), then of the last picker; returns the card.
        static string[] Narrow(Type page, Type model, string pickers)
        {
            var names = Open(page, model, pickers);
            // Index 0 of the first picker holds value 1, shared by rows 1 and 2 unless the page
            // has one picker, where row 2 differs in that picker itself.
            Headless.Run(() => El<Picker>(names[0]).SelectedIndex = 0);
            // For example, LensCapView has two pickers, so rows 1 and 2 remain ("2");
            // MiscellaneousView has one, and row 2's GeneralDescription 2 leaves only row 1 ("1").
            Assert.Equal(names.Length == 1 ? "1" : "2", Headless.Run(() => El<Label>("lstCount").Text));
            if (names.Length > 1)
            {
                // Among rows 1 and 2 every middle picker has the single value 1, which the page
                // selects by itself; SkipLast(1) leaves out the last picker, which still offers
                // values 1 and 2.
                foreach (var name in names.Skip(1).SkipLast(1))
                    Assert.Equal(0, Headless.Run(() => El<Picker>(name).SelectedIndex));
                // Index 0 of the last picker keeps row 1 and drops row 2.
                Headless.Run(() => El<Picker>(names.Last()).SelectedIndex = 0);
            }
            Assert.Equal("1", Headless.Run(() => El<Label>("lstCount").Text));
            Assert.True(Headless.Run(() => El<Frame>("FrameMCD").IsVisible));
            // Showing the card stores one browsing record, and Single also proves that no other
            // record was stored.
            Assert.Equal("CAT-1", Headless.Run(() => App.connection.Table<BrowsingModel>().Single().CATNO));
            // The card's four labels, read in the order the tests compare them.
            return Headless.Run(() => new[] { "xCATNO", "xDescription", "xMRP", "xFeatures" }.Select(n => El<Label>(n).Text).ToArray());
        }

        // A named element of the page: a field of the page class (a layout built in code has no names).
        static T El<T>(string name) where T : Element => Headless.Run(() =>
            (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(page));
        /// <summary>
        /// Set by Open on the UI thread and read by El, so it holds the page of whichever test
        /// called Open last.
        /// </summary>
        static Page page;

        // The web API stand-in takes the error log the pages post when a handler fails.
        static readonly string Api = Directory.CreateTempSubdirectory("cylera-panel-api-").FullName;
        /// <summary>
        /// Static initialisers run in textual order, so Api already exists when Start builds the
        /// server on it; Open asserts Server is not null so that this setup runs before the first
        /// app start.
        /// </summary>
        static readonly WebApplication Server = Start();
        /// <summary>
        /// Empty text when no log was posted, so the assertion message stays readable.
        /// </summary>
        static string ErrorLog => File.Exists(Path.Combine(Api, "AppCrashLogTrackingApi.json")) ? File.ReadAllText(Path.Combine(Api, "AppCrashLogTrackingApi.json")) : "";
        static WebApplication Start()
        {
            // The settings give the server the folder where it writes what it receives, such as
            // the error log file that ErrorLog reads.
            var server = ApiServerApp.Build(new string[0], new ApiServerSettings(Api, "cylera", "cylera-api", 0));
            // Blocks until the server has started, before its address is read.
            server.StartAsync().Wait();
            // Set before the first Open starts the app, so the app posts to this server.
            Environment.SetEnvironmentVariable("CYLERA_API_URL", server.Urls.First() + "/api/");
            return server;
        }

        static string[] Open(Type type, Type model, string pickers)
        {
            // Reading Server triggers the static setup above.
            Assert.NotNull(Server);
            // Removes a log left by an earlier test, so the check at the end sees only this test's
            // errors; File.Delete does nothing when the file is missing.
            File.Delete(Path.Combine(Api, "AppCrashLogTrackingApi.json"));
            // A new folder on every call gives the app an empty database, so the Cart and browsing
            // tables start empty.
            Environment.SetEnvironmentVariable("CYLERA_DATA", Directory.CreateTempSubdirectory("cylera-panel-").FullName);
            Headless.Start();
            // Model property names from the right of each "x:Name=Property" pair; seeding uses
            // only the last of them.
            var props = pickers.Split(' ').Select(p => p.Split('=')[1]).ToList();
            Headless.Run(() =>
            {
                // Signs in user 7, so the page and the cart run with a current session.
                new DatabaseSqlLite.UserModelDAL().Add(new Model.UserModel { UserID = 7, Name = "Tester" });
                SessionManager.SetCurrentUserSession("7");
                // The table is created from the model type, so each page gets its own table.
                App.connection.CreateTable(model);
                foreach (var n in new[] { 1, 2, 3 })
                {
                    var row = Activator.CreateInstance(model);
                    foreach (var p in model.GetProperties().Where(p => p.PropertyType == typeof(string)))
                        p.SetValue(row, p.Name + " " + (n == 2 && p.Name != props.Last() ? 1 : n));
                    // The card fields are then overwritten with values that differ per row: CAT-2,
                    // MRP "102", Description 2 and so on.
                    model.GetProperty("CATNO").SetValue(row, "CAT-" + n);
                    model.GetProperty("MRP").SetValue(row, (100 + n).ToString());
                    model.GetProperty("Description").SetValue(row, "Description " + n);
                    model.GetProperty("Features").SetValue(row, "Features " + n);
                    App.connection.Insert(row);
                }
                // A new home page replaces the main page; the current page of its Detail
                // NavigationPage is the navigation the selection page is pushed on, as a catalogue
                // tile does.
                Headless.App.MainPage = new MasterHomePage();
                var home = ((NavigationPage)((MasterHomePage)Headless.App.MainPage).Detail).CurrentPage;
                // Activator needs a parameterless constructor on the page type.
                page = (Page)Activator.CreateInstance(type);
                home.Navigation.PushAsync(page);
            });
            // The pushed page must be on top, so it opened without throwing.
            Assert.IsType(type, Headless.Current);
            // The x:Names in cascade order, used by Narrow and by the tests.
            return pickers.Split(' ').Select(p => p.Split('=')[0]).ToArray();
        }
    }
}
