/*
 * Guides the user through a nine-level cascade of pickers: phase, type, family, HP, relay, coil,
 * start cap, run cap and meter. Each pick can query DBase with the country name and every choice
 * above it to fill the next picker and reveal its frame. A meter pick runs CalculatePrice, which
 * looks up the matching product and shows its catalogue number, description, rounded price and
 * feature text, and lstCount_PropertyChanged repeats that lookup. Each level's selected index is
 * mirrored into CatNumberExtraBytes.extraSelections. The explore tap wires a confirm step that
 * fills App.ld, builds the enquiry e-mail text, stores the enquiry offline, opens it through
 * Launcher and then refreshes the leads page.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using CyleRa.DAL;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

using CyleRa.View.Cart;
using CyleRa.View.Selection.LT_Product;
using CyleRa.View.WebView;
using CyleRa.Properties;


namespace CyleRa.View.Selection.Agri_Products
{
    public partial class OnePhaseView : ContentPage
    {
        /// <summary>
        /// True once the Meter picker has been picked after the last upstream change.
        /// </summary>
        bool doPriceCalculation = false;
        /// <summary>
        /// Kept from the constructor so the submit flow can call RefreshBrandList and
        /// EnquiryBackRefresh on it once the launcher task for an enquiry completes.
        /// </summary>
        LeadsPage _leadspage;
        /// <summary>
        /// leadsDetail is accepted but not stored. _leadspage is refreshed after an enquiry is
        /// launched.
        /// </summary>
        public OnePhaseView(LeadsPage page, LeadsDetailPage leadsDetail)
        {
            // InitializeComponent builds the XAML-declared pickers, frames and labels, so it must
            // run before any handler can touch them.
            InitializeComponent();
            _leadspage = page;
        }

        /// <summary>
        /// Each picker handler waits 50 ms on a worker thread, then updates the UI on the main
        /// thread, so the picker's SelectedItem is settled before it is read. A Phase pick clears
        /// and refills the Type picker; every other next picker is filled only while it is still
        /// empty.
        /// </summary>
        private void xPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler returns at once and the work below runs later, so picker state is read
            // only after the delay, not at the moment the event fired.
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    // A change to any level resets doPriceCalculation.
                    xType.Items.Clear();
                    if (xType.Items.Count == 0)
                    {
                        // When CanPhase is false nothing is loaded, yet the Type frame is still
                        // shown and the index still recorded, which leaves an empty picker on
                        // screen.
                        if (Buttons.CanPhase == true)
                        {
                            // This cast assumes the bound items are Phase objects; a null
                            // selection throws on the .Name access.
                            Phase _tappedPhase = (Phase)((Picker)sender).SelectedItem;
                            // Only each type's Name is added, so xType holds plain strings. That
                            // is why every later handler casts xType.SelectedItem to string, while
                            // xPhase alone yields a Phase object.
                            List<DAL.DataModels.Type> typeList = DBase.GetType(CountryPicker.DataModel.Name, _tappedPhase.Name,null,SortProduct.SortSelection);
                            foreach (var item in typeList)
                            {
                                xType.Items.Add(item.Name);
                            }
                        }
                    }
                    FrameType.IsVisible = true;
                    // The chosen index is recorded for feature text. -1 means nothing is selected.
                    CatNumberExtraBytes.extraSelections.xPhase = xPhase.SelectedIndex;
                    doPriceCalculation = false;
                });
              
            });
   
        }

        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (xFamily.Items.Count == 0)
                    {
                        if (Buttons.CanType == true)
                        {
                            // Here the phase is read from the picker rather than from sender,
                            // because sender is now xType.
                            Phase _selectedPhase = (Phase)xPhase.SelectedItem;
                            string _selectedType = (string)xType.SelectedItem;
                            // The query key grows by one level per handler: families need country,
                            // phase and type; GetHP adds family; GetRelayList adds HP; GetCoilList
                            // adds relay; start caps add coil; run caps add start cap; meters add
                            // run cap. For example, with phase P, type T and family F picked,
                            // GetHP receives country, P.Name, T, F, null and the sort choice.
                            List<Family> familyList = DBase.GetFamily(CountryPicker.DataModel.Name, _selectedPhase.Name, _selectedType, null, SortProduct.SortSelection);
                            foreach (var item in familyList)
                            {
                                xFamily.Items.Add(item.Name);
                            }
                        }
                    }
                    // The next frame is revealed even when the flag blocked loading or the query
                    // returned nothing, so an empty picker can appear.
                    FrameFamily.IsVisible = true;
                    // The stored index is the position in xType's items when the delayed update
                    // runs, or -1 if the selection was cleared before then.
                    CatNumberExtraBytes.extraSelections.xType = xType.SelectedIndex;
                    doPriceCalculation = false;
                });
                   
            });
        }

        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (xHP.Items.Count == 0)
                    {
                        if (Buttons.CanFamily == true)
                        {
                            Phase _selectedPhase = (Phase)xPhase.SelectedItem;
                            string _selectedType = (string)xType.SelectedItem;
                            string _selectedFamily = (string)xFamily.SelectedItem;
                            // The HP list depends on the family just picked as well as on all
                            // names above it. With CanFamily false the HP picker is left as it
                            // was.
                            List<HP> hpList = DBase.GetHP(CountryPicker.DataModel.Name, _selectedPhase.Name, _selectedType, _selectedFamily, null, SortProduct.SortSelection);
                            foreach (var item in hpList)
                            {
                                xHP.Items.Add(item.Name);
                            }
                        }
                    }
                    FrameHP.IsVisible = true;
                    CatNumberExtraBytes.extraSelections.xFamily = xFamily.SelectedIndex;
                    doPriceCalculation = false;
                });
                 
            });
        }
        private void xHP_SelectedIndexChanged(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (xRelay.Items.Count == 0)
                    {
                        if (Buttons.CanHP == true)
                        {
                            Phase _selectedPhase = (Phase)xPhase.SelectedItem;
                            string _selectedType = (string)xType.SelectedItem;
                            string _selectedFamily = (string)xFamily.SelectedItem;
                            string _selectedHp = (string)xHP.SelectedItem;
                            // Relays are looked up using the HP name as shown in xHP, together
                            // with the country and the three names above it.
                            List<Relay> relayList = DBase.GetRelayList(CountryPicker.DataModel.Name, _selectedPhase.Name, _selectedType, _selectedFamily, _selectedHp, null, SortProduct.SortSelection);
                            foreach (var item in relayList)
                            {
                                xRelay.Items.Add(item.Name);
                            }
                        }
                    }
                    FrameRelay.IsVisible = true;
                    CatNumberExtraBytes.extraSelections.xHP = xHP.SelectedIndex;
                    doPriceCalculation = false;
                });
              
            });
        }

        private void xRelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (xCoil.Items.Count == 0)
                    {
                        if (Buttons.CanRelay == true)
                        {
                            Phase _selectedPhase = (Phase)xPhase.SelectedItem;
                            string _selectedType = (string)xType.SelectedItem;
                            string _selectedFamily = (string)xFamily.SelectedItem;
                            string _selectedHp = (string)xHP.SelectedItem;
                            string _selectedRelay = (string)xRelay.SelectedItem;
                            // Coils are matched on six inputs, country, phase, type, family, HP
                            // and relay, followed by a null and the sort choice.
                            List<Coil> coilList = DBase.GetCoilList(CountryPicker.DataModel.Name, _selectedPhase.Name, _selectedType, _selectedFamily, _selectedHp, _selectedRelay, null, SortProduct.SortSelection);
                            foreach (var item in coilList)
                            {
                                xCoil.Items.Add(item.Name);
                            }
                        }
                    }
                    FrameCoil.IsVisible = true;
                    CatNumberExtraBytes.extraSelections.xRelay = xRelay.SelectedIndex;
                    doPriceCalculation = false;
                });
             
            });
        }
        private void xCoil_SelectedIndexChanged(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (xStartCap.Items.Count == 0)
                    {
                        if (Buttons.CanCoil == true)
                        {
                            Phase _selectedPhase = (Phase)xPhase.SelectedItem;
                            string _selectedType = (string)xType.SelectedItem;
                            string _selectedFamily = (string)xFamily.SelectedItem;
                            string _selectedHp = (string)xHP.SelectedItem;
                            string _selectedRelay = (string)xRelay.SelectedItem;
                            string _selectedCoil = (string)xCoil.SelectedItem;
                            // The start-cap lookup is keyed by the coil id as well as the names.
                            // Duplicate names are skipped, since the query can return repeats.
                            List<StartCap> startCaps = DBase.GetStartCap(_selectedCoil.PkCoilId, CountryPicker.DataModel.Name, _selectedPhase.Name, _selectedType, _selectedFamily, _selectedHp, _selectedRelay, _selectedCoil, SortProduct.SortSelection);
                            foreach (var item in startCaps)
                            {
                                if (!xStartCap.Items.Contains(item.Name))
                                    xStartCap.Items.Add(item.Name);
                            }
                        }
                    }
                    // The start-cap frame appears once a coil is picked, and the coil index is
                    // mirrored just below so feature text can use it.
                    FrameStartCap.IsVisible = true;
                    CatNumberExtraBytes.extraSelections.xCoil = xCoil.SelectedIndex;
                    doPriceCalculation = false;
                });
           
            });
        }


        private void xStartCap_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (xRunCap.Items.Count == 0)
                    {
                        // Start cap, run cap and meter loading are all gated by the CanCoil flag.
                        if (Buttons.CanCoil == true)
                        {
                            Phase _selectedPhase = (Phase)xPhase.SelectedItem;
                            string _selectedType = (string)xType.SelectedItem;
                            string _selectedFamily = (string)xFamily.SelectedItem;
                            string _selectedHp = (string)xHP.SelectedItem;
                            string _selectedRelay = (string)xRelay.SelectedItem;
                            string _selectedCoil = (string)xCoil.SelectedItem;
                            string _selectedStartCap = (string)xStartCap.SelectedItem;

                            // Run caps are filtered by all eight names from country down to start
                            // cap.
                            List<RunCap> runCaps = DBase.GetRunCap(CountryPicker.DataModel.Name, _selectedPhase.Name, _selectedType, _selectedFamily, _selectedHp, _selectedRelay, _selectedCoil, _selectedStartCap, null, SortProduct.SortSelection);
                            foreach (var item in runCaps)
                            {
                                xRunCap.Items.Add(item.Name);
                            }
                        }
                    }
                    FrameRunCap.IsVisible = true;
                    CatNumberExtraBytes.extraSelections.xStartCap = xStartCap.SelectedIndex;
                    doPriceCalculation = false;
                });
               
            });

        }
        private void xRunCap_SelectedIndexChanged(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (xMeter.Items.Count == 0)
                    {
                        if (Buttons.CanCoil == true)
                        {
                            Phase _selectedPhase = (Phase)xPhase.SelectedItem;
                            string _selectedType = (string)xType.SelectedItem;
                            string _selectedFamily = (string)xFamily.SelectedItem;
                            string _selectedHp = (string)xHP.SelectedItem;
                            string _selectedRelay = (string)xRelay.SelectedItem;
                            string _selectedCoil = (string)xCoil.SelectedItem;
                            string _selectedStartCap = (string)xStartCap.SelectedItem;
                            string _selectedRunCap = (string)xRunCap.SelectedItem;

                            // Meters are the last level. Their query carries every earlier choice,
                            // nine names counting country, before the null and sort arguments.
                            List<Meter> meters = DBase.GetMeter(CountryPicker.DataModel.Name, _selectedPhase.Name, _selectedType, _selectedFamily, _selectedHp, _selectedRelay, _selectedCoil, _selectedStartCap, _selectedRunCap,null,SortProduct.SortSelection);
                            foreach (var item in meters)
                            {
                                xMeter.Items.Add(item.Name);
                            }
                        }
                    }
                    // Showing FrameMeter lets the user make the final pick, which triggers
                    // pricing.
                    FrameMeter.IsVisible = true;
                    CatNumberExtraBytes.extraSelections.xRunCap = xRunCap.SelectedIndex;
                    doPriceCalculation = false;
                });
            });
        }
        /// <summary>
        /// Runs synchronously, unlike the other handlers. Every Meter pick sets the flag and
        /// calls CalculatePrice.
        /// </summary>
        private void xMeter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The recommend section is made visible on every meter pick, before CalculatePrice
            // knows whether a product matches.
            xRecommedProduct.IsVisible = true;
            CatNumberExtraBytes.extraSelections.xMeter = xMeter.SelectedIndex;

            if (!doPriceCalculation)
                doPriceCalculation = true;
            // Called straight from the event on the UI thread; CalculatePrice still queues its
            // label writes through BeginInvokeOnMainThread.
            CalculatePrice();
        }

        /// <summary>
        /// Prices only when all nine pickers have a selection. Otherwise it clears the stored index
        /// of the first unselected level and hides the result frame. A missing meter alone leaves
        /// the frame unchanged.
        /// </summary>
        private void CalculatePrice()
        {        
            if (xPhase.SelectedIndex != -1 && xType.SelectedIndex != -1
                && xFamily.SelectedIndex != -1 && xHP.SelectedIndex != -1
                && xRelay.SelectedIndex != -1 && xCoil.SelectedIndex != -1
                && xStartCap.SelectedIndex != -1 && xRunCap.SelectedIndex != -1
                && xMeter.SelectedIndex != -1)
            {
                // Phase is the only object-typed selection, and the query uses its Name; the other
                // eight pickers pass their text directly.
                var xPhaseName = (Phase)xPhase.SelectedItem;
                var xTypeName = (string)xType.SelectedItem;
                var xFamilyName = (string)xFamily.SelectedItem;
                var xHPName = (string)xHP.SelectedItem;
                var xRelayName = (string)xRelay.SelectedItem;
                var xCoilName = (string)xCoil.SelectedItem;
                var xStartCapName = (string)xStartCap.SelectedItem;
                var xRunCapName = (string)xRunCap.SelectedItem;
                var xMeterName = (string)xMeter.SelectedItem;
                // GetNewData takes the country, all nine names and the sort choice, and its result
                // is used as a single product record or null.
                var newData = DAL.DBase.GetNewData(CountryPicker.DataModel.Name, xPhaseName.Name, xTypeName, xFamilyName, xHPName, xRelayName, xCoilName, xStartCapName, xRunCapName, xMeterName, SortProduct.SortSelection);
                // A null result leaves the labels showing the previous product and leaves FrameMCD
                // as it was.
                if (newData != null)
                {
                    // Labels are written on the main thread, so this method can be called from any
                    // thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // These writes run inside the queued callback, after CalculatePrice itself
                        // has returned.
                        xCATNO.Text = newData.CatNo;
                        xDescription.Text = newData.Description;
                        // The list amount is rounded with Math.Round's default banker's rounding:
                        // 12.5 gives 12 and 13.5 gives 14.
                        xMRP.Text = Math.Round(newData.List_Amount).ToString();
                        // Feature text is derived from the catalogue number just written to
                        // xCATNO.
                        xFeatures.Text = CatNumberExtraBytes.CatNumberExtraBytesOfProduct(xCATNO.Text);
                        FrameMCD.IsVisible = true;
                        // The product's FK_ViewConfigProductBrands value is copied into shared
                        // state next to the labels, so it follows the product currently shown.
                        khs.extraCatNumberBytes.FK_ViewConfigProductBrands = newData.FK_ViewConfigProductBrands;
                    });
                }
            }
            else if (xPhase.SelectedIndex == -1)
            {
                // The else-if chain stops at the first empty level, checked from phase downward,
                // so only that level's stored index becomes -1. With type and coil both
                // unselected, xType is reset and xCoil keeps its old value.
                CatNumberExtraBytes.extraSelections.xPhase = -1;
                FrameMCD.IsVisible = false;
            }
            else if (xType.SelectedIndex == -1)
            {
                CatNumberExtraBytes.extraSelections.xType = -1;
                FrameMCD.IsVisible = false;
            }
            else if (xFamily.SelectedIndex == -1)
            {
                CatNumberExtraBytes.extraSelections.xFamily = -1;
                FrameMCD.IsVisible = false;
            }
            else if (xHP.SelectedIndex == -1)
            {
                CatNumberExtraBytes.extraSelections.xHP = -1;
                FrameMCD.IsVisible = false;
            }
            else if (xRelay.SelectedIndex == -1)
            {
                CatNumberExtraBytes.extraSelections.xRelay = -1;
                FrameMCD.IsVisible = false;
            }
            else if (xCoil.SelectedIndex == -1)
            {
                CatNumberExtraBytes.extraSelections.xCoil = -1;
                FrameMCD.IsVisible = false;
            }
            else if (xStartCap.SelectedIndex == -1)
            {
                CatNumberExtraBytes.extraSelections.xStartCap = -1;
                FrameMCD.IsVisible = false;
            }
            else if (xRunCap.SelectedIndex == -1)
            {
                CatNumberExtraBytes.extraSelections.xRunCap = -1;
                FrameMCD.IsVisible = false;
            }
        }

        #region Explore Btn Tapped
        /// <summary>
        /// Shows the add-to-cart popup only when the count label has text. The first tap adds a
        /// second tap recogniser to StackSubmit, which raises the confirm dialog on later taps.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            // A null Text is not equal to "", so a label that has never been set also passes this
            // check.
            if (lstCount.Text != "")
            {

                // The lead record is fetched from App.ld at explore time and captured by the tap
                // closure built below.
                LeadDetails ld = App.ld;
                // AbsoluteLay holds the submit popup, and both answers to the confirm dialog hide
                // it again.
                AbsoluteLay.IsVisible = true;
                // A fresh recogniser is built on every explore tap, but it is attached only while
                // StackSubmit has exactly one recogniser. After the first attach, later ones are
                // dropped and the first closure handles every submit.
                var TapStart = new TapGestureRecognizer();
                TapStart.Tapped += async delegate
                {
                    await Task.Run(async () =>
                    {
                        // The short wait on a worker thread lets the tap finish before the dialog
                        // is raised on the main thread.
                        await Task.Delay(10);
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // The confirmation alert needs the UI thread. That is why the
                            // background task marshals back here.
                            var result = await DisplayAlert("Confirm", "Are you sure want to submit ?", "Yes", "No");

                            if (result)
                            {
                                // The delegate key picks the record shape. 'Viewall' stores every
                                // picker level, 'viewByDelegates' stores fields built from the
                                // catalogue number, and any other value writes nothing.
                                if (Buttons.viewdelegatekey == "Viewall")
                                {
                                    // The product id is looked up by country name only, not by the
                                    // picked product.
                                    int B4x_Current_Product_Id = DBase.GetProdutId(CountryPicker.DataModel.Name);

                                    // xPhase's item is a Phase object, so the text handed to
                                    // Rounding is whatever Phase.ToString returns. Every picked
                                    // text goes through Convert.ToDecimal inside Rounding.
                                    string B4x_Phase = Rounding(xPhase.SelectedItem.ToString());
                                    string B4x_Type = Rounding(xType.SelectedItem.ToString());
                                    string B4x_Family = Rounding(xFamily.SelectedItem.ToString());
                                    // Field names do not follow the picker names: the HP text goes
                                    // to B4x_Support, the relay to B4x_Control and the coil to
                                    // B4x_Relay_Requirement.
                                    string B4x_Support = Rounding(xHP.SelectedItem.ToString());
                                    string B4x_Control = Rounding(xRelay.SelectedItem.ToString());
                                    string B4x_Relay_Requirement = Rounding(xCoil.SelectedItem.ToString());
                                    string B4x_Start_Capacitor = Rounding(xStartCap.SelectedItem.ToString());
                                    string B4x_Meter = Rounding(xMeter.SelectedItem.ToString());
                                    // Run capacitor is stored as picked, without Rounding, unlike
                                    // the other eight fields.
                                    string B4x_Run_Capacitor = xRunCap.SelectedItem.ToString();

                                    // Comma-joined selection in cascade order: phase, type,
                                    // family, HP, relay, coil, start cap, run cap, meter. It is
                                    // also embedded in the e-mail body below.
                                    ld.B4x_Current_Product = xPhase.SelectedItem.ToString() + "," + xType.SelectedItem.ToString() + "," + xFamily.SelectedItem.ToString() + "," + xHP.SelectedItem.ToString() + "," + xRelay.SelectedItem.ToString() + "," + xCoil.SelectedItem.ToString() + "," + xStartCap.SelectedItem.ToString() +"," + xRunCap.SelectedItem.ToString() + "," + xMeter.SelectedItem.ToString();
                                    ld.B4x_Current_Product_Name = CountryPicker.DataModel.Name;
                                    // Catalogue number, description and price are copied from the
                                    // labels, so they carry whatever CalculatePrice or
                                    // lstCount_PropertyChanged last wrote.
                                    ld.xCatlogNumber = xCATNO.Text;
                                    ld.xDescription = xDescription.Text;
                                    ld.xPrice = xMRP.Text;
                                    ld.B4x_Current_Product_Id = B4x_Current_Product_Id;
                                    ld.B4x_Phase = B4x_Phase;
                                    ld.B4x_Type = B4x_Type;
                                    ld.B4x_Family = B4x_Family;
                                    ld.B4x_Support = B4x_Support;
                                    ld.B4x_Control = B4x_Control;
                                    ld.B4x_Relay_Requirement = B4x_Relay_Requirement;
                                    ld.B4x_Start_Capacitor = B4x_Start_Capacitor;
                                    ld.B4x_Run_Capacitor = B4x_Run_Capacitor;
                                    ld.B4x_Meter = B4x_Meter;
                                    ld.xExtraUi = "";

                                    // The type list for the current country is read without a
                                    // phase filter and passed as the last format argument. The
                                    // date argument uses the 'dd-MMM-yyyy' pattern, whose month
                                    // abbreviation follows the current culture.
                                    List<DAL.DataModels.Type> TypeList = DBase.GetType(CountryPicker.DataModel.Name, null, null);

                                    // Arguments are positional against
                                    // Enquiry.ENQUIRY_EMAIL_FORMAT, so their count and order must
                                    // match its placeholders. Unused slots are filled with
                                    // "Blank".
                                    ld.toEmailData = string.Format(Enquiry.ENQUIRY_EMAIL_FORMAT, "Blank", "Blank", "Blank", DateTime.Now.ToString("dd-MMM-yyyy"), "Blank", //Customer_Name,Customer_Name,Customer_Code, Date, TotalNumberofProduct
                                                                                                                  "Blank", "Blank", "Blank", "Blank", CountryPicker.DataModel.Name, //Project_Name,City,State,Country
                                                                                                                  "Blank", "Blank", "Blank", "Blank", "Blank", //Retailers Name,TotalCostofProduct,Sales Payment Terms,Created_By Sales Tracking
                                                                                                                  "Blank", "Blank", "Blank", "", "(" + ld.B4x_Current_Product + ") " + ld.B4x_Current_Product_Name + ", Catlog #" + ld.xCatlogNumber + ", Description: " + ld.xDescription + ", Price: " + ld.xPrice, "Blank", TypeList);
                                     // The e-mail client is opened only after the offline enquiry
                                     // insert reports success; otherwise a toast shows and nothing
                                     // is launched.
                                     if (await DBase.Insert_TBLEnquiries_Offline())
                                    {
                                        // InvokeOnMainThreadAsync is not awaited, so the dialog
                                        // callback moves on and hides the popup while the launcher
                                        // may still be opening.
                                        MainThread.InvokeOnMainThreadAsync(async () =>
                                        {
                                            // ContinueWith runs the lead page refreshes after the
                                            // launcher task finishes, whether or not opening the
                                            // URI succeeded.
                                            await Launcher.OpenAsync(new Uri(ld.toEmailData)).ContinueWith(i =>
                                            {
                                                // RefreshBrandList runs before EnquiryBackRefresh,
                                                // both on the page passed to the constructor.
                                                _leadspage.RefreshBrandList();
                                                _leadspage.EnquiryBackRefresh();
                                            });
                                        });
                                    
                                       }
                                    else
                                     UserDialogs.Instance.Toast(StaticUtilities.ErrorString);
                                }
                                else if (Buttons.viewdelegatekey == "viewByDelegates")
                                {
                                    // In the delegate view the product key is the catalogue number
                                    // on both sides of "#UOM:MTR#".
                                    ld.B4x_Current_Product = xCATNO.Text + "#UOM:MTR#" + xCATNO.Text;
                                    ld.B4x_Current_Product_Name = CountryPicker.DataModel.Name;
                                    ld.xCatlogNumber = xCATNO.Text;
                                    ld.xDescription = xDescription.Text;
                                    ld.xPrice = xMRP.Text;
                                    // Unlike the Viewall branch, the product id and the per-level
                                    // B4x fields are not assigned here, so they keep what the lead
                                    // record already held.
                                    ld.xExtraUi = "";

                                    // The same type list and format arguments as the Viewall
                                    // branch are used; only B4x_Current_Product differs inside the
                                    // detail text.
                                    List<DAL.DataModels.Type> TypeList = DBase.GetType(CountryPicker.DataModel.Name, null, null);
                                    ld.toEmailData = string.Format(Enquiry.ENQUIRY_EMAIL_FORMAT, "Blank", "Blank", "Blank", DateTime.Now.ToString("dd-MMM-yyyy"), "Blank", //Customer_Name,Customer_Name,Customer_Code, Date, TotalNumberofProduct
                                                                                                                  "Blank", "Blank", "Blank", "Blank", CountryPicker.DataModel.Name, //Project_Name,City,State,Country
                                                                                                                  "Blank", "Blank", "Blank", "Blank", "Blank", //Retailers Name,TotalCostofProduct,Sales Payment Terms,Created_By Sales Tracking
                                                                                                                  "Blank", "Blank", "Blank", "", "(" + ld.B4x_Current_Product + ") " + ld.B4x_Current_Product_Name + ", Catlog #" + ld.xCatlogNumber + ", Description: " + ld.xDescription + ", Price: " + ld.xPrice, "Blank", TypeList);
                                    // The same offline insert gates the launch. On failure the
                                    // shared error toast is shown, and the popup is still hidden
                                    // afterwards.
                                    if (await DBase.Insert_TBLEnquiries_Offline())
                                    {
                                        MainThread.InvokeOnMainThreadAsync(async () =>
                                        {
                                            // This branch launches the formatted e-mail data as
                                            // the URI.
                                            await Launcher.OpenAsync(new Uri(ld.toEmailData)).ContinueWith(i =>
                                            {
                                                _leadspage.RefreshBrandList();
                                                _leadspage.EnquiryBackRefresh();
                                            });
                                        });

                                    }
                                    else
                                    UserDialogs.Instance.Toast(StaticUtilities.ErrorString);
                                }
                                // The popup is hidden after a confirmed submit whether the
                                // delegate key matched either branch or neither.
                                AbsoluteLay.IsVisible = false;
                            }
                            else if (result == false)
                            {
                                // Answering No hides the popup but leaves the recogniser on
                                // StackSubmit, so the next tap there asks again.
                                AbsoluteLay.IsVisible = false;
                            }
                        });
                    });
                };
                if (StackSubmit.GestureRecognizers.Count == 1)
                    StackSubmit.GestureRecognizers.Add(TapStart);
            }
            else
            {
                // DisplayAlert is not awaited, so the handler returns while the alert is still
                // showing, and no popup or recogniser is set up.
                DisplayAlert("Alert", "Please Select the Section Name to proced", "OK");
            }
        }
        /// <summary>
        /// Snaps a numeric picker text for the enquiry record. Whole numbers lose any decimal part:
        /// "2.0" gives "2". A value with a fraction up to .5 is returned as parsed: "1.5" gives
        /// "1.5", "0.25" gives "0.25". A fraction above .5 is returned as parsed too: "1.75"
        /// gives "1.75". Text that is not a decimal number makes Convert.ToDecimal throw.
        /// </summary>
        private string Rounding(string str)
        {
            // All three start at zero, so empty text goes through the fraction test as the value
            // 0.
            decimal StrRound = 0;
            decimal Excel = 0;
            decimal Ret = 0;
            if (str != "")
            {
                // Convert.ToDecimal parses with the current culture and keeps the scale of the
                // text, so '1.50' stays 1.50 and is returned as '1.50'.
                StrRound = Convert.ToDecimal(str);
                Excel = StrRound;
            }

            // frac is the distance above the floor, so negatives are measured upward. For -1.25
            // the floor is -2 and frac is 0.75, Ret becomes -1.5, -1.25 lies above it, and the
            // final return gives '-1.25'.
            decimal frac = Excel - Math.Floor(Excel);

            if (frac > 0)
            {
                var R = Math.Floor(Excel);
                Ret = R + .5m;

                if (Excel <= Ret)
                {
                    return Excel.ToString();
                }
            }
            else
            {
                // Whole-number branch splits the original text, not the parsed decimal, so "3.00"
                // becomes "3" and an empty input becomes "".
                string tempStr = str.ToString();
                string[] R = tempStr.Split('.');

                // Text with no dot comes back whole from Split, so '7' returns '7'. Otherwise only
                // the part before the first dot is kept.
                var lastNum = R[0];
                return lastNum;
            }
            return Excel.ToString();

        }

        #endregion

        #region ListTapped
        /// <summary>
        /// Fires for every property change on the count label, including layout ones, and
        /// re-queries the price each time. It returns early until all nine pickers have an item.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Casting an empty selection yields null rather than throwing, and the null test below
            // relies on that.
            var xPhaseName = (Phase)xPhase.SelectedItem;
            var xTypeName = (string)xType.SelectedItem;
            var xFamilyName = (string)xFamily.SelectedItem;
            var xHPName = (string)xHP.SelectedItem;
            var xRelayName = (string)xRelay.SelectedItem;
            var xCoilName = (string)xCoil.SelectedItem;
            var xStartCapname = (string)xStartCap.SelectedItem;
            var xRunCapName = (string)xRunCap.SelectedItem;
            var xMeterName = (string)xMeter.SelectedItem;

            // Any unselected level ends the handler, so property changes that arrive before the
            // cascade is complete trigger no query.
            if (xPhaseName == null || xTypeName == null || xFamilyName == null || xHPName == null || xRelayName == null
                || xCoilName == null || xStartCapname == null || xRunCapName == null || xMeterName == null)
                return;

            // This is the same lookup as CalculatePrice, but the labels are written directly on
            // the calling thread and FrameMCD's visibility is left alone.
            var newData = DBase.GetNewData(CountryPicker.DataModel.Name, xPhaseName.Name, xTypeName, xFamilyName, xHPName, xRelayName, xCoilName, xStartCapname, xRunCapName, xMeterName, SortProduct.SortSelection);
            if (newData != null)
            {
                xCATNO.Text = newData.CatNo;
                xDescription.Text = newData.Description;
                xMRP.Text = Math.Round(newData.List_Amount).ToString();
                xFeatures.Text = CatNumberExtraBytes.CatNumberExtraBytesOfProduct(xCATNO.Text);
                khs.extraCatNumberBytes.FK_ViewConfigProductBrands = newData.FK_ViewConfigProductBrands;
            }
        }
        #endregion

        #region Entry
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
        #endregion

        #region POPUP CODE

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item's text replaces the project entry, and the list is closed.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The section list works the same way and feeds SelectSectionEntry.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Stepper.Value is a double, so the label shows its text in the current culture's
            // format; for example, 3 shows as '3'.
            QuantityLabel.Text = StepperQty.Value.ToString();
        }
        
        #region BTN Ok and Cancel

        private void errorDiscountLabel_Click(object sender, EventArgs e)
        {
            // Resetting to '0' makes btnokayAddtoCart_Clicked take the no-argument DbApplyDiscount
            // path.
            xDiscount.Text = "0";
            errorDiscountLabel.IsVisible = false;
        }

        private void ProjectNameError_Click(object sender, EventArgs e)
        {
            // Clears the project entry and hides its error label; the project list's visibility is
            // not touched.
            ProjectSelectEntry.Text = "";
            errorProjectSelectEntry.IsVisible = false;
        }

        private void SelectSectionErrorLbl_Click(object sender, EventArgs e)
        {
            // Clears the section entry and hides its error label.
            SelectSectionEntry.Text = "";
            errorSelectionSelectEntry.IsVisible = false;
        }
        /// <summary>
        /// A discount that is blank, not an integer, or 0 takes the no-argument overload. Range
        /// checks such as 0-100 are not applied here.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string disNum = xDiscount.Text;
            int number = 0;
            // Worked cases: '15' calls DbApplyDiscount("15"); '-5' parses and is non-zero, so '-5'
            // is passed on; '7.5' fails int parsing and calls DbApplyDiscount().
            bool result = int.TryParse(disNum, out number);
            if (result && number != 0)
                DbApplyDiscount(number.ToString());
            else
                DbApplyDiscount();
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Only the inner frame is hidden; AbsoluteLay stays visible.
            FramePopup.IsVisible = false;
        }
        #endregion
        #endregion

        #region Click Cart Page

        private async void CartIcon_Clicked(object sender, EventArgs e)
        {
            // A new cart page is created and pushed modally on each tap.
            CartPage xPage = new CartPage();
            // PushModalAsync is awaited, so the handler ends once the cart page has been
            // presented.
            await Navigation.PushModalAsync(xPage);
        }
        #endregion
    }
}
