// The Agri products and Automation selection pages, opened on the home navigation as the catalogue
// tile does: the pickers narrow the seeded rows to one product, its card shows, and the popup
// stores it in the cart.
using System;
using System.Linq;
using System.Reflection;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Host;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.AutomationModel;
using CyleRa.View.SharedItemsExplore;
using Agri = CyleRa.View.Selection.Agri_Products;
using Auto = CyleRa.View.Selection.Automation;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// Joins the App collection, so these tests run one at a time with the app's other tests; each
    /// one starts the app again through SignIn.ToHome inside Open.
    /// </summary>
    [Collection("App")]
    public class AgriAutomationTests
    {
        // page, model, the cart's Family and SubFamily, the pickers in cascade order (x:Name=property)
        static readonly (Type Page, Type Model, string Family, string SubFamily, string Pickers)[] Cases =
        {
            (typeof(Agri.CapacitorsView), typeof(CapacitorsModel), "Agri Products", "Capacitors", "xProduct=Product xType=Type xRating=Rating xVoltage=Voltage"),
            (typeof(Agri.CommunicationDeviceView), typeof(CommunicationDeviceModel), "Agri Products", "Communication Device", "xProduct=Product xRegion=Region"),
            (typeof(Agri.OnePhaseView), typeof(Phase1Model), "Agri Products", "1 Phase Starters/Controllers", "xPhase=Phase xHP=HP xType=Type xFamily=Family xRelay=Relay xCoil=Coil xStartCap=Start_Cap xRunCap=Run_Cap xMeter=Meter"),
            (typeof(Agri.SCPDView), typeof(SCPDModel), "Agri Products", "SCPD", "xSCPD=SCPD xCurve=Curve xPole=Pole xRating=Rating"),
            (typeof(Agri.SPPRView), typeof(SPPRModel), "Agri Products", "SPPR", "xMethod=Method xType=Type xProduct=Product xVoltage=Voltage xConnector=Connector"),
            (typeof(Agri.SparesView), typeof(SparesModel), "Agri Products", "Spares", "xProduct=Product xFamily=Family xSubFamily=Sub_Family xSpare=Spare xRelayRange=Relay_Range xContact=Contact xVoltage=Voltage xRange=Range"),
            (typeof(Agri.SubmerisbleView), typeof(FlatCableModel), "Agri Products", "Submersible cables", "xType=Type xRating=Rating xMeter=Meter"),
            (typeof(Agri.ThreePhaseView), typeof(Phase3Model), "Agri Products", "3 Phase Starters/Controllers", "xPhase=Phase xStartingMethod=Starting_Method xHP=HP xType=Type xDuty=Duty xFamily=Family xRelay=Relay xCoil=Coil"),
            (typeof(Agri.TimersView), typeof(AgriTimersModel), "Agri Products", "Timers", "xProduct=Product xOnDelayTime=On_Delay_Time"),
            (typeof(Agri.WaterLevelView), typeof(WaterLevelModel), "Agri Products", "Water Level Controller", "xApplication=Application xVoltage=Voltage"),
            (typeof(Auto.ACDriversView), typeof(Automation_ACDrives), "Automation", "AC Drives", "xAccessoryOptionType=Accessory_OptionType xSuitableforDrive=SuitableForDrive"),
            (typeof(Auto.Automation_DrivesView), typeof(Automation_AC_Drives), "Automation", "AC Drives", "xMotorKW=MotorKw xDriveType=DriveType xKeypadSelection=KeypadSelection xSeries=Series xInputVoltage=InputVoltage xEnclosure=Enclosure"),
            (typeof(Auto.HMIView), typeof(Automation_HMI), "Automation", "HML", "xType=Type xSize=Size"),
            (typeof(Auto.PLCView), typeof(Automation_PLC), "Automation", "PLC", "xModuleType=Module_Type xModel=Model"),
            (typeof(Auto.SoftStartersView), typeof(Automation_SoftStartersAcc), "Automation", "Soft Starters", "xAccessoryOption=Accessory_OptionType xSuitableSoft=SuitableForSoftStarter"),
            (typeof(Auto.SoftstartersSecondView.SoftStart), typeof(Automation_SoftStarters), "Automation", "Soft Starters", "xInstallation=Installation xByPassContactor=ByPassContactor xModel=Model xAM3Times=AM3Times xAM3Point5Times=AM35_Times xAM4Times=AM4_Times"),
        };

        /// <summary>
        /// Each theory case is passed as the page type's Name and found again with Cases.Single, so
        /// no two pages in Cases may share a class name.
        /// </summary>
        public static TheoryData<string> Pages() => new TheoryData<string>(Cases.Select(c => c.Page.Name));

        // Rows A and B differ only at the last picker, D only at the first. The first choice leaves
        // A and B (the middle pickers then hold one option each and choose it themselves); the last
        // choice leaves A.
        [Theory, MemberData(nameof(Pages))]
        public void Page_NarrowsToOne_ShowsCard_StoresCartRow(string page)
        {
            var c = Cases.Single(x => x.Page.Name == page);
            // Splits the picker text into pairs: "xProduct=Product xVoltage=Voltage" gives
            // [["xProduct","Product"],["xVoltage","Voltage"]], where index 0 is the page's field
            // and index 1 is the model property whose values fill that picker.
            var pickers = c.Pickers.Split(' ').Select(p => p.Split('=')).ToArray();
            // For CapacitorsView this seeds A with Product 1 and Voltage 1, B with Product 1 and
            // Voltage 2, and D with Product 3 and Voltage 1; Type and Rating are "Type 1" and
            // "Rating 1" in all three rows.
            Open(c.Page, c.Model, pickers, ("A", 1, 1), ("B", 1, 2), ("D", 3, 1));

            // "<first property> 1" matches A and B but not D, so two rows remain.
            Choose(pickers[0][0], pickers[0][1] + " 1");
            Assert.Equal("2", Text("lstCount"));
            // Skip(1).SkipLast(1) leaves only the middle pickers; for a page with two pickers,
            // such as CommunicationDeviceView, the loop runs zero times.
            foreach (var p in pickers.Skip(1).SkipLast(1))
                Assert.Equal(p[1] + " 1", Headless.Run(() => F<Picker>(p[0]).SelectedItem));
            // pickers[^1] is the last picker; its value "1" is A's while B holds "2", so only A is
            // left.
            Choose(pickers[^1][0], pickers[^1][1] + " 1");

            Assert.Equal("1", Text("lstCount"));
            Assert.Equal("Add to Cart", Text("LabelText"));
            Assert.True(Shown(F<Frame>("FrameMCD")));
            // The card's fields come from Row: CATNO is the row name, a dash and the page class
            // name, e.g. "A-CapacitorsView".
            Assert.Equal(new[] { "A-" + page, "Desc A", "1000", "Feat A" }, new[] { "xCATNO", "xDescription", "xMRP", "xFeatures" }.Select(Text));
            // Showing the single product's card records a browsing row for that CATNO under the
            // case's family.
            Assert.Contains(Headless.Run(() => App.connection.Table<BrowsingModel>().ToList()), b => b.CATNO == "A-" + page && b.FamilyName == c.Family);

            // The discount text "5" must be stored on the cart row as the number 5.0.
            AddToCart("Farm", "Pump house", 3, "5");
            // Assert.Single also proves that the tap stored exactly one row.
            var row = Assert.Single(Headless.Run(() => App.connection.Table<Cart>().ToList()));
            Assert.Equal(("A-" + page, "Desc A", "1000", "Feat A", c.Family, c.SubFamily), (row.CATNO, row.Description, row.MRP, row.Features, row.Family, row.SubFamily));
            // status false marks the row as pending, not yet shared.
            Assert.Equal(("Farm", "Pump house", 3, 5.0, false), (row.ProjectName, row.SectionName, row.Quantity, row.DiscountPercentage, row.status));
            Assert.Equal("Item is added to cart successfully", Headless.Toasts.Last());
            // The badge counts the one pending row.
            Assert.Equal("1", Headless.Badge);
        }

        // Typing "5a" after "5" is refused with the page's discount error and stores nothing; a
        // discount cleared after an out-of-range one is accepted, and the row has none.
        [Theory, MemberData(nameof(Pages))]
        public void Discount_NotANumberRefused_ClearedAccepted(string page)
        {
            var c = Cases.Single(x => x.Page.Name == page);
            var pickers = c.Pickers.Split(' ').Select(p => p.Split('=')).ToArray();
            Open(c.Page, c.Model, pickers, ("A", 1, 1), ("B", 1, 2), ("D", 3, 1));
            Choose(pickers[0][0], pickers[0][1] + " 1");
            Choose(pickers[^1][0], pickers[^1][1] + " 1");

            // Setting "5" first means the next text, "5a", arrives as a change from a valid
            // number.
            Headless.Run(() => F<Entry>("xDiscount").Text = "5");
            AddToCart("Farm", "Pump house", 1, "5a");
            Assert.True(Shown(F<Label>("errorDiscountLabel")));
            // The refused discount must leave the cart table empty.
            Assert.Empty(Headless.Run(() => App.connection.Table<Cart>().ToList()));

            // Both texts are set in one run: an out-of-range 150, then the empty text, which must
            // clear the error that 150 raised.
            Headless.Run(() => { F<Entry>("xDiscount").Text = "150"; F<Entry>("xDiscount").Text = ""; });
            // The popup stays open after the refused try, so only its OK button is clicked again.
            Headless.Click(F<Button>("btnokayAddtoCart"));
            var row = Assert.Single(Headless.Run(() => App.connection.Table<Cart>().ToList()));
            // An empty discount is stored as null, not as zero.
            Assert.Equal(("A-" + page, (double?)null), (row.CATNO, row.DiscountPercentage));
        }

        [Fact]
        public void EmptyProjectName_ShowsError_StoresNothing()
        {
            var pickers = new[] { new[] { "xApplication", "Application" }, new[] { "xVoltage", "Voltage" } };
            // Only A and D are seeded: A holds Application 1 and D holds Application 3.
            Open(typeof(Agri.WaterLevelView), typeof(WaterLevelModel), pickers, ("A", 1, 1), ("D", 3, 1));
            // This one choice already leaves only A, so the popup opens without a voltage being
            // chosen.
            Choose("xApplication", "Application 1");
            // An empty project name, with a valid section and quantity and no discount.
            AddToCart("", "Pump house", 1, "");
            Assert.Equal("Please enter the project name", Text("errorProjectSelectEntry"));
            Assert.True(Shown(F<Label>("errorProjectSelectEntry")));
            Assert.Empty(Headless.Run(() => App.connection.Table<Cart>().ToList()));
        }

        [Fact]
        public void SeveralMatches_Explore_OpensSharedItems()
        {
            var pickers = new[] { new[] { "xType", "Type" }, new[] { "xSize", "Size" } };
            // A and B get the same values for every picker, so no choice can tell them apart.
            Open(typeof(Auto.HMIView), typeof(Automation_HMI), pickers, ("A", 1, 1), ("B", 1, 1), ("D", 3, 1));
            Choose("xType", "Type 1");
            // With A and B left, Size has only "Size 1", which chooses itself.
            Assert.Equal("Size 1", Headless.Run(() => F<Picker>("xSize").SelectedItem));
            Assert.Equal("2", Text("lstCount"));
            // Two matches turn the submit label to Explore instead of Add to Cart.
            Assert.Equal("Explore", Text("LabelText"));
            Headless.Tap(F<StackLayout>("StackSubmit"));
            // The navigation completes later, so the page type is polled; the message names the
            // page still shown.
            Assert.True(Headless.WaitFor(() => Headless.Current is SharedExploreItems), "still on " + Headless.Current);
        }

        // A first picker with one option has it chosen when the page opens, and the cascade goes on.
        [Fact]
        public void LoneFirstOption_ChosenByItself()
        {
            var pickers = new[] { new[] { "xProduct", "Product" }, new[] { "xVoltage", "Voltage" } };
            // Both rows hold "Product 1", so the first picker has a single option.
            Open(typeof(Agri.CapacitorsView), typeof(CapacitorsModel), pickers, ("A", 1, 1), ("B", 1, 2));
            Assert.Equal("Product 1", Headless.Run(() => F<Picker>("xProduct").SelectedItem));
            // Rating is not in this test's picker list, so Row gives it "Rating 1" in both rows,
            // and it must be chosen after Product without a touch.
            Assert.Equal("Rating 1", Headless.Run(() => F<Picker>("xRating").SelectedItem));
            Choose("xVoltage", "Voltage 2");
            // Voltage 2 belongs to B, so the card shows B's CATNO.
            Assert.Equal("B-CapacitorsView", Text("xCATNO"));
        }

        // A row of the model: every text property "<property> <n>", n = first for the first picker,
        // last for the last, else 1; the card fields named after the row.
        static object Row(Type page, Type model, string name, string[][] pickers, int first, int last)
        {
            // The model needs a public parameterless constructor.
            var row = Activator.CreateInstance(model);
            foreach (var p in model.GetProperties().Where(p => p.PropertyType == typeof(string)))
                p.SetValue(row, p.Name + " " + (p.Name == pickers[0][1] ? first : p.Name == pickers[^1][1] ? last : 1));
            foreach (var (p, value) in new[] { ("CATNO", name + "-" + page.Name), ("Description", "Desc " + name), ("MRP", "1000"), ("Features", "Feat " + name) })
                model.GetProperty(p).SetValue(row, value);
            // Every model in Cases must have CATNO, Description, MRP, Features and IsMRPShown;
            // GetProperty returns null for a missing one and the SetValue call then fails.
            model.GetProperty("IsMRPShown").SetValue(row, true);
            return row;
        }

        // Signs in, seeds the page's table and opens the page on the home navigation, as the catalogue
        // tile does.
        static void Open(Type page, Type model, string[][] pickers, params (string Name, int First, int Last)[] rows)
        {
            SignIn.ToHome();
            Headless.Run(() =>
            {
                // CreateTable runs before InsertAll, so the insert has a table even when the
                // model's table is not there yet.
                App.connection.CreateTable(model);
                App.connection.InsertAll(rows.Select(r => Row(page, model, r.Name, pickers, r.First, r.Last)));
                // PushAsync is not awaited; Settle(300) gives it time, and IsType then checks that
                // the page is on top.
                Headless.Current.Navigation.PushAsync((Page)Activator.CreateInstance(page));
            });
            Headless.Settle(300);
            Assert.IsType(page, Headless.Current);
        }

        // A picker's choice, as the person makes it: the picker must be in view.
        static void Choose(string name, string value)
        {
            var picker = F<Picker>(name);
            // Fails with the picker's name when it or any parent is hidden, as a person could not
            // reach it.
            Assert.True(Shown(picker), name + " is hidden");
            // Items.IndexOf gives -1 for a value not in the list, which leaves the picker with no
            // choice instead of throwing.
            Headless.Run(() => picker.SelectedIndex = picker.Items.IndexOf(value));
        }

        static void AddToCart(string project, string section, int quantity, string discount)
        {
            // Tapping the submit stack opens the add-to-cart popup; the next assert checks that
            // its project entry is visible.
            Headless.Tap(F<StackLayout>("StackSubmit"));
            Assert.True(Shown(F<Entry>("ProjectSelectEntry")));
            Headless.Run(() =>
            {
                F<Entry>("ProjectSelectEntry").Text = project;
                F<Entry>("SelectSectionEntry").Text = section;
                // The stepper's value becomes the row's Quantity.
                F<Stepper>("StepperQty").Value = quantity;
                F<Entry>("xDiscount").Text = discount;
            });
            // OK is clicked only after all four fields are set.
            Headless.Click(F<Button>("btnokayAddtoCart"));
        }

        // The current page's element by its field (x:Name, or the field of a layout built in code).
        static T F<T>(string name) => Headless.Run(() => (T)Headless.Current.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Headless.Current));
        /// <summary>
        /// Reads a label's text by field name, on the UI thread through Headless.Run.
        /// </summary>
        static string Text(string label) => Headless.Run(() => F<Label>(label).Text);
        /// <summary>
        /// Walks from the element up through its parents; any VisualElement with IsVisible false
        /// makes it hidden, and reaching a null parent means it is shown.
        /// </summary>
        static bool Shown(Element e) => Headless.Run(() => { for (; e != null; e = e.Parent) if (e is VisualElement v && !v.IsVisible) return false; return true; });
    }
}
