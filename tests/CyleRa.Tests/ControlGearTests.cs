// Selection pages of Control gear, Protection relays and EMS: each opened on the home navigation as
// its catalogue tile opens it, over rows seeded in its local table, narrowed to one product with the
// pickers, and added to the cart through the popup.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.Host;
using CyleRa.Model;
using CyleRa.Model.ControlGear;
using CyleRa.Model.EMSModel;
using CyleRa.Model.RelaysModel;
using CyleRa.View.Selection.ControlGear;
using CyleRa.View.Selection.ControlGear.Contactors;
using CyleRa.View.Selection.EMS.DPM;
using CyleRa.View.Selection.Relays;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// In the App collection, since each test signs in and starts the app.
    /// </summary>
    [Collection("App")]
    public class ControlGearTests
    {
        // A page (made with new X(), as its tile does), its model, its pickers (x:Name = model property) in cascade
        // order, and the Family / SubFamily its Add to Cart stores.
        public record Case(Type Page, Type Model, string Pickers, string Family, string SubFamily);

        /// <summary>
        /// Keyed by page class name; ToDictionary throws if two cases share one.
        /// </summary>
        static readonly Dictionary<string, Case> Cases = new[]
        {
            new Case(typeof(ControlContactorsView), typeof(ControlContactors), "xGroups=Groups xAuxiliaryContact=Auxiliary_Contact xAC_DC=AC_DC xCoilVoltage=Coil_Voltage xSubFamily=SubFamily", "Controlgear", "Control Contactors"),
            new Case(typeof(PowerContactorsView), typeof(PowerContactors), "xGroups=Groups xPole=Poles xAmpere_Rating=Ampere_Rating xAC_DC=AC_DC xCoilVoltage=Coil_Voltage xSubFamily=SubFamily xAuxContacts=AuxContacts", "Controlgear", "Power Contactors"),
            new Case(typeof(ControlGear_AccView), typeof(ControlGear_AccModel), "xGroups=Groups xSubFamily=SubFamily xProduct=TypeOfProduct xTypeOfAcc=TypeOfAcc xTypeOfMonting=TypeOfMonting xFrame=Frame xCoilVoltage=CoilVoltage xADDOnCombinations=AddOnCombination", "Controlgear", "Controlgear Accessories"),
            new Case(typeof(ControlGear_MPCBAccView), typeof(ControlGear_MPCBAccModel), "xSubFamily=SubFamily xMPCBType=MPCBAcc_Type xTypeOfAcc=TypeOfAcc xTypeOfMonting=TypeOfMonting xSlot=Slot xVoltage=Voltage", "Controlgear", "MPCB Accessories"),
            new Case(typeof(ControlGear_SparesView), typeof(ControlGear_SparesModel), "xGroups=Groups xSubFamily=SubFamily xProductType=TypeOfProduct xFrames=Frames xCoilVoltage=CoilVoltage", "Controlgear", "Controlgear Spares"),
            new Case(typeof(MPCBView), typeof(MPCB), "xGroups=Groups xProtection=Protection xRating=Rating xType=Type xFrames=Frames", "Controlgear", "MPCB"),
            new Case(typeof(MS_ISView), typeof(MS_IS), "xGroups=Groups xHPRating=HP_Rating xRelayRange=Relay_Range xCoilVoltage=Coil_Voltage xFeeder=Feeder xContactorType=Contactor_Type xStarterType=Starter_Type", "Controlgear", "Motor Starters"),
            new Case(typeof(OLR_RelayView), typeof(OLR_Relay), "xGroups=Groups xSubFamily=SubFamily xFrames=Frames xAmpereRating=Ampere_Rating", "Controlgear", "OLR"),
            new Case(typeof(ProtectionRelayView), typeof(Relays_PRModel), "xType=Type xProtections=Protections xPhase=Phase xCommunication=Communication xDisplay=Display xAuxiliarySupply=AuxiliarySupply xCurrentRating=CurrentRating xOutputContacts=OutputContacts xProduct=Product", "Protection Relays", "Protection Relays"),
            new Case(typeof(DPMPricingAppView), typeof(DPMPricingApp), "xFamily=Family xSubFamily=SubFamily xDisplay=Display xSeriesName=Series_Name xClass=Class xCommunicationPort=Communication_Port xPulseOutput=Pulse_Output xAnalogInput=Analog_Input xAnalogOutput=Analog_Output xDigitalInput=Digital_Input xDigitalOutput=Digital_Output", "EMS", "DPM"),
        }.ToDictionary(c => c.Page.Name);

        /// <summary>
        /// Each key becomes one theory case.
        /// </summary>
        public static IEnumerable<object[]> Pages => Cases.Keys.Select(k => new object[] { k });

        // A pending cart row of another product gives the popup its project and section suggestions.
        // Three rows: C1 and C2 share the first choice and differ only in the last; C3 has another
        // first choice. The first picker's "1" leaves C1 and C2, the middle pickers have one option
        // each and choose themselves, and the last picker's second option leaves C2.
        static (Page page, (string name, string prop)[] pickers) Open(Case c)
        {
            SignIn.ToHome();
            // Turns "xGroups=Groups xPole=Poles" into (name: "xGroups", prop: "Groups") and (name:
            // "xPole", prop: "Poles").
            var pickers = c.Pickers.Split(' ').Select(p => p.Split('=')).Select(p => (name: p[0], prop: p[1])).ToArray();
            Headless.Run(() =>
            {
                // Each tuple is the CATNO and the values for the first and last picker's
                // properties.
                foreach (var (cat, first, last) in new[] { ("C1", "1", "1"), ("C2", "1", "2"), ("C3", "2", "1") })
                {
                    var row = Activator.CreateInstance(c.Model);
                    // Every picker property starts as "5", so the middle pickers hold the same
                    // value in all three rows; the next two lines then set the first and last.
                    foreach (var (_, prop) in pickers) Set(row, prop, "5");
                    Set(row, pickers[0].prop, first);
                    // C2, for example, ends with "1" in its first property and "2" in its last.
                    Set(row, pickers[^1].prop, last);
                    Set(row, "CATNO", cat);
                    Set(row, "Description", "Description of " + cat);
                    // MRP keeps its comma as text; the card and the cart row must show "1,250"
                    // unchanged.
                    Set(row, "MRP", "1,250");
                    Set(row, "Features", "Features of " + cat);
                    // Runs before each Insert, so the table exists for the first row.
                    App.connection.CreateTable(c.Model);
                    App.connection.Insert(row);
                }
                // This row has no picker data and Stored leaves it out; its project and section
                // feed the popup's suggestions.
                new CartDB().AddToCart(new Cart { CATNO = "OLD", ProjectName = "Plant A", SectionName = "Panel 1", ItemAddedDate = DateTime.Now });
                // Pushed on the home's Detail navigation without awaiting; Settle below lets the
                // push finish.
                SignIn.Home.Detail.Navigation.PushAsync((Page)Activator.CreateInstance(c.Page)); // new XView(), as its tile does
            });
            Headless.Settle();
            var page = Headless.Current;
            Assert.IsType(c.Page, page);
            // Index 0 of the first picker is "1", which leaves C1 and C2.
            Pick(page, pickers[0].name, 0);
            return (page, pickers);
        }

        static void Set(object row, string prop, string value)
        {
            var p = row.GetType().GetProperty(prop);
            // Nullable.GetUnderlyingType unwraps a type such as int?, so Convert.ChangeType("5",
            // typeof(int)) gives 5; a string property takes the text as it is.
            p.SetValue(row, Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
        }

        // A control of the page by its x:Name (the XAML's generated field or the code layout's field).
        static T Get<T>(Page page, string name) => (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(page);
        /// <summary>
        /// Reads a label's text on the UI thread.
        /// </summary>
        static string Text(Page page, string label) => Headless.Run(() => Get<Label>(page, label).Text);

        static void Pick(Page page, string picker, int index)
        {
            // Sets the index on the UI thread, then Settle lets the cascade update the other
            // pickers.
            Headless.Run(() => Get<Picker>(page, picker).SelectedIndex = index);
            Headless.Settle();
        }

        static void AddToCart(Page page, string project, string section, string discount = "10")
        {
            // Tapping the "Add to Cart" text opens the popup before its entries are filled.
            Headless.Tap("Add to Cart");
            Headless.Run(() => Get<Entry>(page, "ProjectSelectEntry").Text = project);
            Confirm(page, section, discount);
        }

        /// <summary>
        /// Confirm alone works on a popup that is still open, as after a refused discount.
        /// </summary>
        static void Confirm(Page page, string section, string discount = "10")
        {
            Headless.Run(() =>
            {
                Get<Entry>(page, "SelectSectionEntry").Text = section;
                Get<Entry>(page, "xDiscount").Text = discount;
                // SendClicked raises the OK button's Clicked event as a tap would.
                Get<Button>(page, "btnokayAddtoCart").SendClicked();
            });
            Headless.Settle();
        }

        /// <summary>
        /// Leaves out the OLD row that Open stores.
        /// </summary>
        static Cart[] Stored() => Headless.Run(() => new CartDB().GetCartlist().Where(r => r.CATNO != "OLD").ToArray());

        [Theory, MemberData(nameof(Pages))]
        public void NarrowToOne_ShowsCard_AddsCartRow(string name)
        {
            var c = Cases[name];
            var (page, pickers) = Open(c);

            Assert.Equal("2", Text(page, "lstCount"));
            // C1 and C2 still differ in the last property, so that picker offers both values.
            Assert.Equal(new[] { "1", "2" }, Headless.Run(() => Get<Picker>(page, pickers[^1].name).ItemsSource.Cast<object>().Select(o => o.ToString()).ToArray()));
            // Index 1 is "2", which matches only C2.
            Pick(page, pickers[^1].name, 1);

            Assert.Equal("1", Text(page, "lstCount"));
            Assert.Equal("Add to Cart", Text(page, "LabelText"));
            Assert.Equal(new[] { "C2", "Description of C2", "1,250", "Features of C2" },
                new[] { "xCATNO", "xDescription", "xMRP", "xFeatures" }.Select(l => Text(page, l)));
            Assert.True(Headless.Run(() => Get<Frame>(page, "FrameMCD").IsVisible));
            Assert.Contains(Headless.Run(() => App.connection.Table<BrowsingModel>().ToList()), b => b.CATNO == "C2");

            Headless.Tap("Add to Cart");
            // Typing lower-case "plant" lists the stored "Plant A" as suggestion 0.
            Headless.Run(() => Get<Entry>(page, "ProjectSelectEntry").Text = "plant");
            Assert.Contains("[0] Plant A", Headless.Describe());
            // Tapping suggestion 0 copies it into the project entry.
            Headless.Run(() => Get<ListView>(page, "ProjectNameList").NotifyRowTapped(0, null));
            Assert.Equal("Plant A", Headless.Run(() => Get<Entry>(page, "ProjectSelectEntry").Text));
            Confirm(page, "Panel 1");

            var row = Assert.Single(Stored());
            // Quantity is 1 because no helper touches the stepper; the discount "10" is stored as
            // 10.0.
            Assert.Equal(("C2", "Description of C2", "1,250", "Features of C2", c.Family, c.SubFamily, "Plant A", "Panel 1", 1, 10.0, false),
                (row.CATNO, row.Description, row.MRP, row.Features, row.Family, row.SubFamily, row.ProjectName, row.SectionName, row.Quantity, row.DiscountPercentage, row.status));
            Assert.Contains("Item is added to cart successfully", Headless.Toasts);
            // The badge counts OLD and the new row, both pending.
            Assert.Equal("2", Headless.Badge);

            // The same product, project and section a second time: nothing is added and a toast
            // says so.
            AddToCart(page, "Plant A", "Panel 1");
            Assert.Single(Stored());
            Assert.Contains("This item is already added to cart.", Headless.Toasts);
            Assert.Empty(Headless.Errors);
        }

        // A discount that is not a number ("5a") or is out of range shows the discount error and
        // stores nothing; clearing the field afterwards adds the row without a discount.
        [Theory, MemberData(nameof(Pages))]
        public void BadDiscount_ShowsError_ClearedDiscountAdds(string name)
        {
            var (page, pickers) = Open(Cases[name]);
            Pick(page, pickers[^1].name, 1);

            // "5a" is not a number.
            AddToCart(page, "Plant A", "Panel 1", "5a");
            Assert.Empty(Stored());
            Assert.True(Headless.Run(() => Get<Label>(page, "errorDiscountLabel").IsVisible));
            // 150 is a number but out of range; it is refused too, through the popup that is still
            // open.
            Confirm(page, "Panel 1", "150");
            Assert.Empty(Stored());
            Assert.True(Headless.Run(() => Get<Label>(page, "errorDiscountLabel").IsVisible));

            // An empty discount is accepted and the error label hidden.
            Confirm(page, "Panel 1", "");
            Assert.Equal("C2", Assert.Single(Stored()).CATNO);
            Assert.False(Headless.Run(() => Get<Label>(page, "errorDiscountLabel").IsVisible));
        }

        [Fact]
        public void EmptyProjectName_ShowsError_StoresNothing()
        {
            // Any case would do here; ControlGear_AccView stands for all of them.
            var (page, pickers) = Open(Cases[nameof(ControlGear_AccView)]);
            Pick(page, pickers[^1].name, 1);

            AddToCart(page, "", "Panel 1");

            Assert.Empty(Stored());
            Assert.Equal("Please enter the project name", Text(page, "errorProjectSelectEntry"));
            Assert.True(Headless.Run(() => Get<Label>(page, "errorProjectSelectEntry").IsVisible));
        }

        [Fact]
        public void SeveralMatches_ExploreOpensThem()
        {
            // After Open's first choice, C1 and C2 remain.
            var (page, _) = Open(Cases[nameof(ProtectionRelayView)]);

            Assert.Equal("2", Text(page, "lstCount"));
            // With two matches the submit reads Explore, and it is tapped by that text.
            Headless.Tap("Explore");
            Headless.Settle();

            Assert.IsType<SharedExploreItems>(Headless.Current);
        }
    }
}
