/*
 * Runs a step-by-step product picker for voltage monitoring records. The constructor loads every
 * VoltageMonitoringModel row from VoltageMonitoringDB once. The product and function handlers then
 * re-filter that full list, fill the next picker with sorted distinct values, show its frame and
 * hide every later step. When only one choice remains it is selected automatically, which fires
 * the next handler and moves the picker forward without user input. filteredVoltageMonitoringModel
 * holds the current subset, and its size is shown on the Explore bar. The constructor also merges
 * project and section names from the cart and the price list for the add-to-cart popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Device;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoltageMonitoringView : ContentPage
    {
        /// <summary>
        /// Option lists for the pickers, rebuilt by the constructor and the selection handlers.
        /// Only lstProduct is bound. These are plain auto-properties, so the binding reads them
        /// once when BindingContext is set, and later reassignment does not reach the picker.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstFunctions { get; set; }
        public List<string> lstProtectionParameters { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstDeepfamily { get; set; }
        public string DoubleItem { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstOutput { get; set; }
        public List<string> lstOnDelay { get; set; }
        public List<string> lstOffDelay { get; set; }
        public List<string> lstAsymmetry { get; set; }

        public decimal discountValue;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();


        /// <summary>
        /// Set only when exactly one product exists. It is bound to xProduct.SelectedItem, so that
        /// product is preselected as soon as the binding applies.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Subset of records matching the picker choices made so far; its Count is what lstCount
        /// displays.
        /// </summary>
        public List<VoltageMonitoringModel> filteredVoltageMonitoringModel = new List<VoltageMonitoringModel>();

        /// <summary>
        /// Full record list, loaded once in the constructor; every filter starts again from it
        /// rather than from the previous subset.
        /// </summary>
        List<VoltageMonitoringModel> lstVoltageMonitoringModel = new List<VoltageMonitoringModel>();
        VoltageMonitoringDB objVoltageMonitoringDB = new VoltageMonitoringDB();
        private CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        public VoltageMonitoringView()
        {
            // Must run first because it creates every control field; the sizing code below would
            // hit null fields otherwise.
            InitializeComponent();
            try
            {
                #region ScreenSizeSetUp
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * .50;
                ProjectNameList.HeightRequest = App.Screen_Height * .50;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * .2;
                LabelText.WidthRequest = App.Screen_Width * .7;
                #endregion

                // Any exception from loading or binding is caught below and logged, not rethrown,
                // so the page still opens with whatever state was set before the failure.
                lstVoltageMonitoringModel = objVoltageMonitoringDB.GetVoltageMonitoringDBList().ToList();


                // Products are sorted by their digit-padded form, so "9" comes before "10", and
                // then deduplicated.
                lstProduct = lstVoltageMonitoringModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }



                // This shares the reference with the full list rather than copying it. The
                // handlers later replace it with new lists from ToList, so the full list itself is
                // not changed by filtering.
                this.filteredVoltageMonitoringModel = lstVoltageMonitoringModel;
                lstCount.Text = lstVoltageMonitoringModel.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();

                // The project and section lists are built only when the cart has entries; with an
                // empty cart both stay null and neither ListView gets an ItemsSource.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // join two List
                    lstStrProjectName.AddRange(listProject);
                    // Cart names come first, then price-list names, and Distinct drops repeats:
                    // cart ["A","B"] plus price list ["B","C"] gives ["A","B","C"].
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    //section data
                    SectionNameList.ItemsSource = lstStrSectionName;
                    //Project Name data 
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Setting the context to the page itself applies the lstProduct and SingleItem
                // bindings now. With a single product this selects it and fires
                // xProduct_SelectedIndexChanged.
                this.BindingContext = this;
            }
            catch (Exception EX)
            {
                // The log entry records the declaring type name together with the exception
                // message, stack trace and inner exception text.
                var strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, EX.Message, EX.StackTrace, Convert.ToString(EX.InnerException));
            }
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so a plain string sort orders numbers by
        /// value: "24V" becomes "0000000024V" and "230V" becomes "0000000230V". Runs longer than
        /// ten digits are left unchanged, and a null input makes Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The task returned by PushAsync is not awaited, so this handler returns before the
            // navigation finishes.
            Navigation.PushAsync(new CartWindow());
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // Equals compares the record's string against the selected object, so only
                    // exact text matches are kept.
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.Product.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    lstFunctions = filteredVoltageMonitoringModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFunctions != null && lstFunctions.Count > 0)
                    {
                        // Shows the function step and hides every later step and the
                        // recommendation, so choices from an earlier product do not stay on
                        // screen.
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunctions;
                        FrameProtectionParameters.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        FrameTypes.IsVisible = false;
                        FrameDeepFamily.IsVisible = false;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With only one product there is nothing to choose, so the product step is
                        // hidden once it has been applied.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;

                        }
                        if (lstFunctions.Count == 1)
                        {
                            // Selecting the only option raises xFunction_SelectedIndexChanged,
                            // carrying the cascade one step further.
                            xFunction.SelectedItem = lstFunctions.FirstOrDefault();
                        }
                    }
                }
            }

            catch (Exception EX)
            {
                var strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, EX.Message, EX.StackTrace, Convert.ToString(EX.InnerException));
            }
        }

        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // Filters the full list by both the function and the product picker's current
                    // choice, so the result does not depend on the previous subset.
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.Functions.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    lstProtectionParameters = filteredVoltageMonitoringModel.Select(s => s.ProtectionParameters).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstProtectionParameters != null && lstProtectionParameters.Count > 0)
                    {
                        FrameProtectionParameters.IsVisible = true;
                        xProtectionParameters.ItemsSource = lstProtectionParameters;
                        FrameOutput.IsVisible = false;
                        FrameTypes.IsVisible = false;
                        FrameDeepFamily.IsVisible = false;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;


                        // A single protection parameter is selected automatically, which raises
                        // the protection-parameter picker's selection handler wired up in
                        // InitializeComponent.
                        if (lstProtectionParameters.Count == 1)
                        {
                            xProtectionParameters.SelectedItem = lstProtectionParameters.FirstOrDefault();
                        }
                    }
                }
            }

            catch (Exception EX)
            {
                var strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, EX.Message, EX.StackTrace, Convert.ToString(EX.InnerException));
            }
        }

        /// <summary>
        /// Controls created by InitializeComponent; they stay null until it has run.
        /// </summary>
        private Picker xProduct;
        private Picker xFunction;
        private Picker xProtectionParameters;
        private Picker xTypes;
        private Picker xDeepFamily;
        private Picker xVoltage;
        private Picker xOutput;
        private Picker xOnDelay;
        private Picker xOffDelay;
        private Picker xAsymmetry;
        private Frame FrameProduct;
        private Frame FrameFunction;
        private Frame FrameProtectionParameters;
        private Frame FrameTypes;
        private Frame FrameDeepFamily;
        private Frame FrameVoltage;
        private Frame FrameOutput;
        private Frame FrameOnDelay;
        private Frame FrameOffDelay;
        private Frame FrameAsymmetry;
        private Frame xRecommedProduct;
        private Frame FrameMCD;
        private Frame exploreCounts;
        private Frame FramePopup;
        private Label xCATNO;
        private Label xDescription;
        private Label xMRP;
        private Label xFeatures;
        private Label lstCount;
        private Label LabelText;
        private Label QuantityLabel;
        private Label errorProjectSelectEntry;
        private Label errorSelectionSelectEntry;
        private Label errorDiscountLabel;
        private StackLayout mainStack;
        private StackLayout StackSubmit;
        private Entry ProjectSelectEntry;
        private Entry SelectSectionEntry;
        private Entry xDiscount;
        private ListView ProjectNameList;
        private ListView SectionNameList;
        private Stepper StepperQty;
        private Button btnokayAddtoCart;
        private Button btnCancel;
        private AbsoluteLayout AbsoluteLay;
        private Grid Gridmain;

        /// <summary>
        /// Builds the whole page in code. It adds a cart toolbar item and a dark scrolling frame
        /// with one picker frame per step in order; only Product starts visible. It also adds a
        /// hidden recommended-product header and details frame, and the Explore bar with the count
        /// label and a tap gesture. A hidden add-to-cart popup sits in Gridmain above the content,
        /// holding project and section entries with lists, a 1–199 quantity stepper, a discount
        /// entry and Ok/Cancel buttons. Only xProduct is bound.
        /// </summary>
        private void InitializeComponent()
        {
            double mediumSize = Xamarin.Forms.Device.GetNamedSize(Xamarin.Forms.NamedSize.Medium, typeof(Xamarin.Forms.Label));
            double smallSize = Xamarin.Forms.Device.GetNamedSize(Xamarin.Forms.NamedSize.Small, typeof(Xamarin.Forms.Label));
            Xamarin.Forms.Color darkBlue = Xamarin.Forms.Color.FromHex("#003F72");
            Xamarin.Forms.Color accentBlue = Xamarin.Forms.Color.FromHex("#0077BD");
            Xamarin.Forms.Color lightGray = Xamarin.Forms.Color.FromHex("#EEEEEE");

            Title = "Voltage";

            var cartIcon = new Xamarin.Forms.ToolbarItem
            {
                Name = "CartIcon",
                Order = Xamarin.Forms.ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0
            };
            cartIcon.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartIcon);

            Gridmain = new Xamarin.Forms.Grid();
            var contentGrid = new Xamarin.Forms.Grid();
            var pageStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };

            mainStack = new Xamarin.Forms.StackLayout { Margin = new Xamarin.Forms.Thickness(10, 10, 10, 5) };
            var selectionScroll = new Xamarin.Forms.ScrollView();
            var selectionFrame = new Xamarin.Forms.Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 15,
                Padding = new Xamarin.Forms.Thickness(10)
            };
            var selectionStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };

            // Product
            FrameProduct = new Xamarin.Forms.Frame
            {
                IsVisible = true,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var productStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            productStack.Children.Add(new Xamarin.Forms.Label { TextColor = Xamarin.Forms.Color.Black, Text = "Product", FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xProduct = new Xamarin.Forms.Picker();
            xProduct.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, "lstProduct");
            xProduct.SetBinding(Xamarin.Forms.Picker.SelectedItemProperty, "SingleItem");
            xProduct.SelectedIndexChanged += xProduct_SelectedIndexChanged;
            xProduct.TextColor = Xamarin.Forms.Color.Black;
            xProduct.Title = "Select Product";
            productStack.Children.Add(xProduct);
            FrameProduct.Content = productStack;
            selectionStack.Children.Add(FrameProduct);

            // Functions
            FrameFunction = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var functionStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            functionStack.Children.Add(new Xamarin.Forms.Label { Text = "Functions", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xFunction = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Function" };
            xFunction.SelectedIndexChanged += xFunction_SelectedIndexChanged;
            functionStack.Children.Add(xFunction);
            FrameFunction.Content = functionStack;
            selectionStack.Children.Add(FrameFunction);

            // Protection parameters
            FrameProtectionParameters = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var protectionStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            protectionStack.Children.Add(new Xamarin.Forms.Label { Text = "Protection Parameters", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xProtectionParameters = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Protection Parameters" };
            xProtectionParameters.SelectedIndexChanged += xProtectionParameters_SelectedIndexChanged;
            protectionStack.Children.Add(xProtectionParameters);
            FrameProtectionParameters.Content = protectionStack;
            selectionStack.Children.Add(FrameProtectionParameters);

            // Types
            FrameTypes = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var typesStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            typesStack.Children.Add(new Xamarin.Forms.Label { Text = "Types", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xTypes = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Types" };
            xTypes.SelectedIndexChanged += xTypes_SelectedIndexChanged;
            typesStack.Children.Add(xTypes);
            FrameTypes.Content = typesStack;
            selectionStack.Children.Add(FrameTypes);

            // Deep family
            FrameDeepFamily = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var deepFamilyStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            deepFamilyStack.Children.Add(new Xamarin.Forms.Label { Text = "Deep Family", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xDeepFamily = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Deep Family" };
            xDeepFamily.SelectedIndexChanged += xDeepFamily_SelectedIndexChanged;
            deepFamilyStack.Children.Add(xDeepFamily);
            FrameDeepFamily.Content = deepFamilyStack;
            selectionStack.Children.Add(FrameDeepFamily);

            // Voltage
            FrameVoltage = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var voltageStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            voltageStack.Children.Add(new Xamarin.Forms.Label { Text = "Voltage", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xVoltage = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Voltage" };
            xVoltage.SelectedIndexChanged += xVoltage_SelectedIndexChanged;
            voltageStack.Children.Add(xVoltage);
            FrameVoltage.Content = voltageStack;
            selectionStack.Children.Add(FrameVoltage);

            // Output
            FrameOutput = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var outputStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            outputStack.Children.Add(new Xamarin.Forms.Label { Text = "Output", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xOutput = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Output" };
            xOutput.SelectedIndexChanged += xOutput_SelectedIndexChanged;
            outputStack.Children.Add(xOutput);
            FrameOutput.Content = outputStack;
            selectionStack.Children.Add(FrameOutput);

            // On delay
            FrameOnDelay = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var onDelayStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            onDelayStack.Children.Add(new Xamarin.Forms.Label { Text = "On Delay", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xOnDelay = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select On Delay" };
            xOnDelay.SelectedIndexChanged += xOnDelay_SelectedIndexChanged;
            onDelayStack.Children.Add(xOnDelay);
            FrameOnDelay.Content = onDelayStack;
            selectionStack.Children.Add(FrameOnDelay);

            // Off delay
            FrameOffDelay = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var offDelayStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            offDelayStack.Children.Add(new Xamarin.Forms.Label { Text = "Off Delay", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xOffDelay = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Off Delay" };
            xOffDelay.SelectedIndexChanged += xOffDelay_SelectedIndexChanged;
            offDelayStack.Children.Add(xOffDelay);
            FrameOffDelay.Content = offDelayStack;
            selectionStack.Children.Add(FrameOffDelay);

            // Asymmetry
            FrameAsymmetry = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(10, 10, 10, 5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
            };
            var asymmetryStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            asymmetryStack.Children.Add(new Xamarin.Forms.Label { Text = "Asymmetry", TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xAsymmetry = new Xamarin.Forms.Picker { TextColor = Xamarin.Forms.Color.Black, Title = "Select Asymmetry" };
            xAsymmetry.SelectedIndexChanged += xAsymmetry_SelectedIndexChanged;
            asymmetryStack.Children.Add(xAsymmetry);
            FrameAsymmetry.Content = asymmetryStack;
            selectionStack.Children.Add(FrameAsymmetry);

            // Recommended product header
            xRecommedProduct = new Xamarin.Forms.Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 5,
                IsVisible = false,
                OutlineColor = Xamarin.Forms.Color.White
            };
            xRecommedProduct.Content = new Xamarin.Forms.Label
            {
                Text = "Recommended Product",
                TextColor = Xamarin.Forms.Color.White,
                FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                FontSize = mediumSize,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            selectionStack.Children.Add(xRecommedProduct);

            // Recommended product details
            FrameMCD = new Xamarin.Forms.Frame
            {
                IsVisible = false,
                Padding = new Xamarin.Forms.Thickness(5),
                BackgroundColor = Xamarin.Forms.Color.White,
                CornerRadius = 10,
                Margin = new Xamarin.Forms.Thickness(0, 0, 0, 20)
            };
            var detailsOuterStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            var detailsStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };

            var catNoStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Horizontal, HorizontalOptions = Xamarin.Forms.LayoutOptions.Start };
            catNoStack.Children.Add(new Xamarin.Forms.Label { Text = "CATNO: ", TextColor = Xamarin.Forms.Color.Black, FontSize = smallSize, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xCATNO = new Xamarin.Forms.Label { FontSize = smallSize, TextColor = Xamarin.Forms.Color.Black };
            catNoStack.Children.Add(xCATNO);
            detailsStack.Children.Add(catNoStack);

            var descriptionStack = new Xamarin.Forms.StackLayout();
            descriptionStack.Children.Add(new Xamarin.Forms.Label { Text = "Description: ", TextColor = Xamarin.Forms.Color.Black, FontSize = smallSize, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xDescription = new Xamarin.Forms.Label { TextColor = Xamarin.Forms.Color.Black, FontSize = smallSize };
            descriptionStack.Children.Add(xDescription);
            detailsStack.Children.Add(descriptionStack);

            var mrpStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Horizontal, HorizontalOptions = Xamarin.Forms.LayoutOptions.Start };
            mrpStack.Children.Add(new Xamarin.Forms.Label { Text = "MRP: ", TextColor = Xamarin.Forms.Color.Black, FontSize = smallSize, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xMRP = new Xamarin.Forms.Label { TextColor = Xamarin.Forms.Color.Black, FontSize = smallSize };
            mrpStack.Children.Add(xMRP);
            detailsStack.Children.Add(mrpStack);

            var featuresStack = new Xamarin.Forms.StackLayout();
            featuresStack.Children.Add(new Xamarin.Forms.Label { Text = "Features: ", TextColor = Xamarin.Forms.Color.Black, FontSize = smallSize, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xFeatures = new Xamarin.Forms.Label { TextColor = Xamarin.Forms.Color.Black, FontSize = smallSize };
            featuresStack.Children.Add(xFeatures);
            detailsStack.Children.Add(featuresStack);

            detailsOuterStack.Children.Add(detailsStack);
            FrameMCD.Content = detailsOuterStack;
            selectionStack.Children.Add(FrameMCD);

            selectionFrame.Content = selectionStack;
            selectionScroll.Content = selectionFrame;
            mainStack.Children.Add(selectionScroll);
            pageStack.Children.Add(mainStack);

            // Explore bar
            StackSubmit = new Xamarin.Forms.StackLayout
            {
                Orientation = Xamarin.Forms.StackOrientation.Horizontal,
                Padding = new Xamarin.Forms.Thickness(0),
                Margin = new Xamarin.Forms.Thickness(0),
                VerticalOptions = Xamarin.Forms.LayoutOptions.EndAndExpand,
                BackgroundColor = accentBlue,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand
            };
            var exploreTap = new Xamarin.Forms.TapGestureRecognizer();
            exploreTap.Tapped += OnStackGestureExploreTapped;
            exploreTap.NumberOfTapsRequired = 1;
            StackSubmit.GestureRecognizers.Add(exploreTap);

            exploreCounts = new Xamarin.Forms.Frame
            {
                CornerRadius = 5,
                Padding = new Xamarin.Forms.Thickness(0),
                BackgroundColor = lightGray
            };
            lstCount = new Xamarin.Forms.Label
            {
                TextColor = Xamarin.Forms.Color.Black,
                BackgroundColor = lightGray
            };
            lstCount.FontAttributes = Xamarin.Forms.FontAttributes.Bold;
            lstCount.FontSize = mediumSize;
            lstCount.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
            lstCount.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
            lstCount.VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand;
            lstCount.HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand;
            lstCount.FontFamily = "Regular";
            exploreCounts.Content = lstCount;
            StackSubmit.Children.Add(exploreCounts);

            LabelText = new Xamarin.Forms.Label
            {
                TextColor = Xamarin.Forms.Color.White,
                BackgroundColor = accentBlue,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                Text = "Explore",
                VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };
            StackSubmit.Children.Add(LabelText);
            lstCount.PropertyChanged += lstCount_PropertyChanged;

            StackSubmit.Children.Add(new Xamarin.Forms.Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = Xamarin.Forms.LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = lightGray
            });
            pageStack.Children.Add(StackSubmit);

            contentGrid.Children.Add(pageStack);
            Gridmain.Children.Add(contentGrid);

            // Add-to-cart popup
            AbsoluteLay = new Xamarin.Forms.AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Xamarin.Forms.Thickness(20),
                Padding = new Xamarin.Forms.Thickness(0),
                HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand
            };

            var overlay = new Xamarin.Forms.BoxView
            {
                Color = Xamarin.Forms.Color.Black,
                BackgroundColor = Xamarin.Forms.Color.Red
            };
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(overlay, new Xamarin.Forms.Rectangle(1, 1, 1, 1));
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(overlay, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(overlay);

            var popupScroll = new Xamarin.Forms.ScrollView { Orientation = Xamarin.Forms.ScrollOrientation.Vertical };
            FramePopup = new Xamarin.Forms.Frame
            {
                Padding = new Xamarin.Forms.Thickness(6),
                OutlineColor = Xamarin.Forms.Color.Black,
                BackgroundColor = Xamarin.Forms.Color.White
            };
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(FramePopup, new Xamarin.Forms.Rectangle(0.5, 0.5, Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(FramePopup, Xamarin.Forms.AbsoluteLayoutFlags.PositionProportional);

            var popupContentScroll = new Xamarin.Forms.ScrollView();
            var popupStack = new Xamarin.Forms.StackLayout
            {
                Orientation = Xamarin.Forms.StackOrientation.Vertical,
                VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand
            };

            popupStack.Children.Add(new Xamarin.Forms.Label { Text = "Project", FontSize = 15, TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            ProjectSelectEntry = new Xamarin.Forms.Entry { Placeholder = "Select Project", HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            popupStack.Children.Add(ProjectSelectEntry);
            errorProjectSelectEntry = new Xamarin.Forms.Label { TextColor = Xamarin.Forms.Color.Red, IsVisible = false, HorizontalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand };
            popupStack.Children.Add(errorProjectSelectEntry);
            ProjectNameList = new Xamarin.Forms.ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Xamarin.Forms.Color.Gray,
                SeparatorColor = Xamarin.Forms.Color.Black,
                SeparatorVisibility = Xamarin.Forms.SeparatorVisibility.Default,
                Margin = new Xamarin.Forms.Thickness(5)
            };
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            ProjectNameList.ItemTemplate = ProjectNameItemTemplate;
            popupStack.Children.Add(ProjectNameList);

            popupStack.Children.Add(new Xamarin.Forms.Label { Text = "Section", FontSize = 15, TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            SelectSectionEntry = new Xamarin.Forms.Entry { Placeholder = "Select Section", HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            popupStack.Children.Add(SelectSectionEntry);
            errorSelectionSelectEntry = new Xamarin.Forms.Label { TextColor = Xamarin.Forms.Color.Red, IsVisible = false, HorizontalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand };
            popupStack.Children.Add(errorSelectionSelectEntry);
            SectionNameList = new Xamarin.Forms.ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Xamarin.Forms.Color.Gray,
                SeparatorColor = Xamarin.Forms.Color.Black,
                SeparatorVisibility = Xamarin.Forms.SeparatorVisibility.Default,
                Margin = new Xamarin.Forms.Thickness(5)
            };
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            SectionNameList.ItemTemplate = SectionNameItemTemplate;
            popupStack.Children.Add(SectionNameList);

            var quantityRow = new Xamarin.Forms.StackLayout
            {
                Orientation = Xamarin.Forms.StackOrientation.Horizontal,
                Margin = new Xamarin.Forms.Thickness(10),
                Padding = new Xamarin.Forms.Thickness(5)
            };
            var quantityLabels = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Horizontal, HorizontalOptions = Xamarin.Forms.LayoutOptions.Start };
            quantityLabels.Children.Add(new Xamarin.Forms.Label
            {
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                Text = "Qty: ",
                TextColor = Xamarin.Forms.Color.Black,
                FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                FontSize = mediumSize
            });
            QuantityLabel = new Xamarin.Forms.Label
            {
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                Text = "1",
                TextColor = Xamarin.Forms.Color.Black,
                FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                FontSize = mediumSize
            };
            quantityLabels.Children.Add(QuantityLabel);
            quantityRow.Children.Add(quantityLabels);

            var stepperStack = new Xamarin.Forms.StackLayout { HorizontalOptions = Xamarin.Forms.LayoutOptions.EndAndExpand };
            StepperQty = new Xamarin.Forms.Stepper
            {
                Value = 1,
                Minimum = 1,
                Maximum = 199,
                Increment = 1,
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.EndAndExpand,
                VerticalOptions = Xamarin.Forms.LayoutOptions.EndAndExpand
            };
            Xamarin.Forms.Grid.SetColumn(StepperQty, 0);
            StepperQty.ValueChanged += StepperQty_ValueChanged;
            stepperStack.Children.Add(StepperQty);
            quantityRow.Children.Add(stepperStack);
            popupStack.Children.Add(quantityRow);

            var discountStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Vertical };
            discountStack.Children.Add(new Xamarin.Forms.Label { Text = "Discount Required", FontSize = 15, TextColor = Xamarin.Forms.Color.Black, FontAttributes = Xamarin.Forms.FontAttributes.Bold });
            xDiscount = new Xamarin.Forms.Entry { Placeholder = "Enter Discount(%)", Keyboard = Xamarin.Forms.Keyboard.Numeric };
            xDiscount.TextChanged += xDiscount_TextChanged;
            discountStack.Children.Add(xDiscount);
            errorDiscountLabel = new Xamarin.Forms.Label
            {
                Text = "Discount should be in between 0-100%",
                IsVisible = false,
                BackgroundColor = Xamarin.Forms.Color.Red,
                FontAttributes = Xamarin.Forms.FontAttributes.Bold
            };
            discountStack.Children.Add(errorDiscountLabel);
            popupStack.Children.Add(discountStack);

            var buttonStack = new Xamarin.Forms.StackLayout { Orientation = Xamarin.Forms.StackOrientation.Horizontal };
            btnokayAddtoCart = new Xamarin.Forms.Button
            {
                Text = "Ok",
                BackgroundColor = accentBlue,
                TextColor = Xamarin.Forms.Color.White,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            buttonStack.Children.Add(btnokayAddtoCart);
            btnCancel = new Xamarin.Forms.Button
            {
                Text = "Cancel",
                BackgroundColor = accentBlue,
                TextColor = Xamarin.Forms.Color.White,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand,
                VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand
            };
            btnCancel.Clicked += btnCancel_Clicked;
            buttonStack.Children.Add(btnCancel);
            popupStack.Children.Add(buttonStack);

            popupContentScroll.Content = popupStack;
            FramePopup.Content = popupContentScroll;
            popupScroll.Content = FramePopup;
            AbsoluteLay.Children.Add(popupScroll);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        // Item template of the project name list.
        DataTemplate ProjectNameItemTemplate => new DataTemplate(CreateNameCell);

        // Item template of the section name list.
        DataTemplate SectionNameItemTemplate => new DataTemplate(CreateNameCell);

        /// <summary>
        /// Shared by both name-list templates. Each access to a template property creates a new
        /// DataTemplate, and each cell gets its own label.
        /// </summary>
        static ViewCell CreateNameCell()
        {
            var nameLabel = new Label
            {
                TextColor = Xamarin.Forms.Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The binding path "." binds to the item itself, because both lists hold plain
            // strings.
            nameLabel.SetBinding(Label.TextProperty, new Binding("."));

            var cellStack = new StackLayout
            {
                BackgroundColor = Xamarin.Forms.Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            cellStack.Children.Add(nameLabel);

            // Wrapping the padded white stack in a ViewCell lets the gray ListView background show
            // between rows as a border.
            return new ViewCell { View = cellStack };
        }
    }
}
