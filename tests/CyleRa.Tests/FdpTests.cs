// The FDP and Wire accessories selection pages, each opened on the home navigation
// as its catalogue tile does, over rows seeded in its local table.
using System;
using System.IO;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.Host;
using CyleRa.Model;
using CyleRa.Model.FDP;
using CyleRa.Model.FDP.DBAccessoriesModel;
using CyleRa.Model.FDP.SMBD;
using CyleRa.Model.WireAccessories;
using CyleRa.View.HomePage;
using CyleRa.View.Selection.FDP;
using CyleRa.View.Selection.FDP.DistributionBoards;
using CyleRa.View.Selection.FDP.SMBD;
using CyleRa.View.SharedItemsExplore;
using CyleRa.View.Selection.WireAccessoriesView;
using CyleRa.Stubs.ApiServer;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// Both test classes join the xUnit collection "App", so none of their tests run in parallel.
    /// That matters because they share App.connection, process-wide environment variables and the
    /// Headless state.
    /// </summary>
    [Collection("App")]
    public class FdpTests
    {
        // The web API stand-in, over a copy of its data: the app posts the errors it catches there.
        static readonly string ApiData = Directory.CreateTempSubdirectory("cylera-fdp-api-").FullName;
        /// <summary>
        /// Static initializers run in textual order, so ApiData already holds its new directory
        /// when StartApi copies into it. Moving this field above ApiData would hand StartApi a null
        /// path.
        /// </summary>
        static readonly string ApiUrl = StartApi();

        // page, model, Family and SubFamily the page stores, its pickers in order (x:Name=model property)
        public static TheoryData<Type, Type, string, string, string> Pages => new TheoryData<Type, Type, string, string, string>
        {
            { typeof(ACCLView), typeof(ACCL), "FDP", "ACCL", "xType=Type xMain_GensetRating=Main_GensetRating xFamily=Family" },
            { typeof(AccessoriesView), typeof(Accessories), "FDP", "Accessories", "xType=Type xVoltage=Voltage xFamily=Family xSuitable=Suitable" },
            { typeof(COSwitchesView), typeof(COSwitches), "FDP", "Changeover Switches", "xChangeOverSwitchRating=ChangeOverSwitcheRating xPoles=Poles xFamily=Family" },
            { typeof(CommSolutionsView), typeof(CommSolutions), "FDP", "Communication Solutions", "xType=Type xVoltage=Voltage xFamily=Family" },
            { typeof(DBAccessoriesView), typeof(DBAccessories), "FDP", "Distribution Boards", "xType=Type xDBType=DBType xNoofWaysMods=NumberOfWays_Mods xFamily=Family" },
            { typeof(DistributionBoardsView), typeof(DistributionBoardsclass), "FDP", "Distribution Boards", "xDBType=DBType xIP=IP xWay=Way xIncomer_RatingModules=Incoming_Ratingmodules xFamily=Family" },
            { typeof(IndicatingLampsView), typeof(IndicatingLamps), "FDP", "Indicating Lights", "xColor=Color xFamily=Family" },
            { typeof(IsolatorsView), typeof(Isolators), "FDP", "Isolators", "xIsolatorsRatings_A=Isolators_Rating_A xPoles=Poles xFamily=Family" },
            { typeof(LoosePnSView), typeof(LoosePnS), "FDP", "Loose Plug & Socket", "xType=Type xRating=Rating_A xpins=Pins xFamily=Family" },
            { typeof(MCBView), typeof(MCB), "FDP", "MCB", "xMCBRating_A=MCB_Rating_A xPoles=Poles xCurve=Curve xFamily=Family" },
            { typeof(MCCBsView), typeof(FDP_MCCB), "FDP", "MCCB", "xMCCBType=MCCBType xCurrentRating=CurrentRating xPoles=Poles" },
            { typeof(Modular_ContactorView), typeof(ModularContactor), "FDP", "Modular Contactor", "xModularContactorRating=ModularContactorRating xNoOfNO_NCContacts=NumberOfNo_NCContacts xFamily=Family" },
            { typeof(RCBOView), typeof(RCBO), "FDP", "RCBO", "xRCBORating_A=RCBO_Rating_A xpoles=Poles xSensitivity=Sensitivity xType=Type xFamily=Family" },
            { typeof(RCCBView), typeof(RCCB), "FDP", "RCCB", "xRCCBRatings_A=RCCB_Rating_A xpoles=Poles xSensitivity=Sensitivity_mA xType=Type xFamily=Family" },
            { typeof(SMBDView), typeof(SMBDClass), "FDP", "SMDB", "xSMBDRating_A=SMBDRating xNoof250Aoutgoing=NoOf250AOutgoing xNoof100AOutgoing=NoOf100AOutgoing xFamily=Family" },
            { typeof(SMDBAccessoriesView), typeof(SMDBAccessories), "FDP", "SMDB", "xType=Type xSMBDRating_A=SMDBRating_A xNoof250Aoutgoing=NoOf250AOutgoing xNoof100AOutgoing=NoOf100AOutgoing" },
            { typeof(SPDsView), typeof(SPDs), "FDP", "SPDs", "xSPDType=SPDType xPole=Poles xMaximumDischargeCurrent_kA=MAXDischargeCurrent_kA xFamily=Family" },
            { typeof(TimeSwitchView), typeof(TimeSwitches), "FDP", "Time Switches", "xTimeSwitchType=TimeSwitchType xVoltage=Voltage xFamily=Family" },
            { typeof(WireAcc_Data), typeof(WireAccessoriesData), "Wire Accessories", "", "xGroups=Groups xProductLineColor=ProductLineColor xProductType=ProductType" },
        };

        /// <summary>
        /// Each page from Pages, once every picker is narrowed to "1", should show exactly the last
        /// seeded row and store it in the cart. For IndicatingLampsView, with two pickers, the
        /// seeded rows are C0, C1 and C2, and the narrowed row is C2.
        /// </summary>
        [Theory, MemberData(nameof(Pages))]
        public void Page_NarrowsToOne_AddsCartRow(Type page, Type model, string family, string subFamily, string pickers)
        {
            // Open returns "C" plus the picker count, the CATNO of the only seeded row whose every
            // picker holds "1".
            var last = Open(page, model, pickers);
            Narrow(pickers);
            // The count reads "1" only after the last picker, because every earlier row differs
            // from the last row in exactly one picker.
            Assert.Equal("1", Text("lstCount"));
            // The expected texts follow Open's seeding, which puts a prefix before the row's
            // CATNO. For C2 that gives CATNO "C2", Description "Desc C2", MRP "10C2" and Features
            // "Feat C2".
            Assert.Equal(new[] { last, "Desc " + last, "10" + last, "Feat " + last }, new[] { "xCATNO", "xDescription", "xMRP", "xFeatures" }.Select(Text));
            Assert.Equal("Add to Cart", Text("LabelText"));
            // Exactly one BrowsingModel row must exist after narrowing, and it must hold the
            // narrowed CATNO.
            Assert.Equal(last, Headless.Run(() => App.connection.Table<BrowsingModel>().Single().CATNO));

            // AddToCart's defaults give section "S1", quantity 3 and discount "5", so the row
            // should hold 3, 5.0 and status false, with Family and SubFamily taken from the Pages
            // entry.
            AddToCart("P1");
            var row = Assert.Single(Headless.Run(() => App.connection.Table<Cart>().ToList()));
            Assert.Equal((last, family, subFamily, "P1", "S1", 3, 5.0, false),
                (row.CATNO, row.Family, row.SubFamily, row.ProjectName, row.SectionName, row.Quantity, row.DiscountPercentage, row.status));
            Assert.Equal("Item is added to cart successfully", Headless.Toasts.Last());
            Assert.Equal("1", Headless.Badge);
            // ApiData is static and shared by every case in the class, so a crash log written by
            // one case stays there and fails every later case as well.
            Assert.False(File.Exists(Path.Combine(ApiData, "AppCrashLogTrackingApi.json")), "an error was logged");
        }

        // A discount that is not a number shows the page's discount error and stores nothing; a
        // discount cleared after an out-of-range one is accepted.
        [Theory, MemberData(nameof(Pages))]
        public void Page_RefusesNonNumberDiscount_AcceptsCleared(Type page, Type model, string family, string subFamily, string pickers)
        {
            // The returned CATNO is not needed here; this test checks only Family, SubFamily and
            // the discount.
            Open(page, model, pickers);
            Narrow(pickers);
            // "5a" does not parse as a number, while the project "P1" is valid, so the discount is
            // the only thing that can be refused.
            AddToCart("P1", "5a");
            Assert.True(Headless.Find<Label>("errorDiscountLabel").IsVisible, "no discount error");
            Assert.Empty(Headless.Run(() => App.connection.Table<Cart>().ToList()));

            // An out-of-range value is typed first and then cleared, so the accepted tap follows a
            // refused value in the same popup.
            Headless.Type("xDiscount", "150");
            Headless.Type("xDiscount", "");
            Headless.Tap("btnokayAddtoCart");
            Headless.Settle(100);
            var row = Assert.Single(Headless.Run(() => App.connection.Table<Cart>().ToList()));
            // DiscountPercentage is nullable, so `?? 0` accepts either a stored null or a stored 0
            // as "no discount".
            Assert.Equal((family, subFamily, 0.0), (row.Family, row.SubFamily, row.DiscountPercentage ?? 0));
            Assert.False(File.Exists(Path.Combine(ApiData, "AppCrashLogTrackingApi.json")), "an error was logged");
        }

        /// <summary>
        /// IndicatingLampsView is used because its two pickers make the narrowing short. The
        /// discount stays at the default "5", so only the empty project name can cause the refusal.
        /// </summary>
        [Fact]
        public void EmptyProjectName_ShowsError()
        {
            const string pickers = "xColor=Color xFamily=Family";
            Open(typeof(IndicatingLampsView), typeof(IndicatingLamps), pickers);
            Narrow(pickers);
            AddToCart("");
            Assert.Equal("Please enter the project name", Text("errorProjectSelectEntry"));
            Assert.True(Headless.Find<Label>("errorProjectSelectEntry").IsVisible);
            Assert.Empty(Headless.Run(() => App.connection.Table<Cart>().ToList()));
        }

        /// <summary>
        /// Nothing is narrowed here, so all seeded rows match: five pickers plus one extra row
        /// gives the count "6".
        /// </summary>
        [Fact]
        public void SeveralMatches_ExploreOpensSharedItems()
        {
            Open(typeof(RCCBView), typeof(RCCB), "xRCCBRatings_A=RCCB_Rating_A xpoles=Poles xSensitivity=Sensitivity_mA xType=Type xFamily=Family");
            Assert.Equal("6", Text("lstCount"));
            Headless.Tap("Explore");
            // The Explore tap completes asynchronously, so the page check is polled through
            // WaitFor rather than asserted once.
            Assert.True(Headless.WaitFor(() => Headless.Current is SharedExploreItems), "still on " + Headless.Current);
        }

        static string StartApi()
        {
            // Each default data file is copied into the fresh, empty ApiData directory, so
            // anything the server writes there, such as a crash log, starts absent and never
            // touches the defaults.
            foreach (var file in Directory.GetFiles(ApiServerSettings.DefaultDataDir()))
                File.Copy(file, Path.Combine(ApiData, Path.GetFileName(file)));
            var api = ApiServerApp.Build(new string[0], new ApiServerSettings(ApiData, "cylera", "cylera-api", 0));
            api.StartAsync().Wait();
            // The URL actually bound, plus the base path and a trailing slash, becomes the API
            // address that Open passes to the app through CYLERA_API_URL.
            return api.Urls.First() + ApiServerApp.BasePath + "/";
        }

        // Starts the app with a signed-in user and seeds one row per picker plus one: row i differs
        // from the last row only in picker i ("2" against "1"), so each picker offers two values and
        // choosing "1" in every picker leaves the last row. Opens the home and pushes the page on its
        // navigation, as the catalogue tile does.
        static string Open(Type page, Type model, string pickers)
        {
            Environment.SetEnvironmentVariable("CYLERA_API_URL", ApiUrl);
            // CreateTempSubdirectory makes a new empty directory on every call, so each opened
            // page gets its own data location and starts with no cart rows from earlier cases.
            Environment.SetEnvironmentVariable("CYLERA_DATA", Directory.CreateTempSubdirectory("cylera-fdp-").FullName);
            Headless.Start();
            // The property half of each "xName=Property" pair is looked up on the model. An
            // unknown name yields null, and the SetValue call below then throws.
            var props = pickers.Split(' ').Select(p => model.GetProperty(p.Split('=')[1])).ToList();
            Headless.Run(() =>
            {
                // The UserModelDAL instance is created only for what its constructor does and is
                // not kept.
                new UserModelDAL();
                App.connection.Insert(new UserModel { UserID = 7, Name = "Tester" });
                // The session is set to "7" so that it matches the UserID inserted above.
                SessionManager.SetCurrentUserSession("7");
                // The runtime-type overload is used because the model type is known only from the
                // theory data.
                App.connection.CreateTable(model);
                // The loop runs Count + 1 times, and on the final pass no picker gets "2". With
                // two pickers the rows are C0 (2,1), C1 (1,2) and C2 (1,1).
                for (int i = 0; i <= props.Count; i++)
                {
                    var row = Activator.CreateInstance(model);
                    for (int p = 0; p < props.Count; p++)
                        props[p].SetValue(row, Convert.ChangeType(p == i ? "2" : "1", props[p].PropertyType));
                    // The CATNO prefix is empty, so the CATNO is "C" followed by the row index,
                    // while the other fields get their prefix before it.
                    foreach (var (name, value) in new[] { ("CATNO", ""), ("Description", "Desc "), ("MRP", "10"), ("Features", "Feat ") })
                        model.GetProperty(name).SetValue(row, value + "C" + i);
                    App.connection.Insert(row);
                }
                // The home is pushed first so that the page lands on the home's navigation stack,
                // as it would when opened from the catalogue tile.
                Headless.App.MainPage.Navigation.PushModalAsync(new MasterHomePage());
                Headless.Current.Navigation.PushAsync((Page)Activator.CreateInstance(page));
            });
            Headless.Settle(300);
            // This confirms that the pushed page is the current page before any picker is touched.
            Assert.IsType(page, Headless.Current);
            return "C" + props.Count;
        }

        // Chooses "1" in each picker in turn.
        static void Narrow(string pickers)
        {
            foreach (var name in pickers.Split(' ').Select(p => p.Split('=')[0]))
            {
                // IndexOf returns -1 when "1" is not among the picker's items. The items are read
                // inside Headless.Run, like every other view access in this class.
                Headless.Pick(name, Headless.Run(() => Headless.Find<Picker>(name).Items.IndexOf("1")));
                // Settling after each pick lets that pick reach the page before the next picker's
                // items are searched.
                Headless.Settle(100);
            }
        }

        static void AddToCart(string project, string discount = "5")
        {
            Headless.Tap("Add to Cart");
            Headless.Type("ProjectSelectEntry", project);
            Headless.Type("SelectSectionEntry", "S1");
            // The stepper has no text to type, so its Value is set directly inside Headless.Run.
            Headless.Run(() => Headless.Find<Stepper>("StepperQty").Value = 3);
            Headless.Type("xDiscount", discount);
            Headless.Tap("btnokayAddtoCart");
            Headless.Settle(100);
        }

        /// <summary>
        /// The `?.` yields null for a label with no text, and Trim removes any surrounding
        /// whitespace before comparing.
        /// </summary>
        static string Text(string label) => Headless.Run(() => Headless.Find<Label>(label).Text?.Trim());
    }
}
