/*
 * Runs a cascading product finder for current monitoring models. The constructor loads every model
 * from the local database once. The Product, Function and Phase handlers each filter that full
 * list again by all choices made so far. Each one fills the next picker with sorted distinct
 * values, shows its frame, hides the frames further down, and writes the number of matching models
 * to the count label. When a level has only one value, it is selected in code, which raises the
 * next handler and carries the cascade on by itself. The page is built in code, including a hidden
 * add-to-cart pop-up whose project and section lists merge names from the cart and the price-list
 * selection tables.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentMonitoringView : ContentPage
    {

        /// <summary>
        /// lstProduct is used to get Product list from Modellist Response
        /// </summary>
        public List<string> lstProduct { get; set; }
        /// <summary>
        /// lstFunctions is used to get Function list from Modellist Response
        /// </summary>
        public List<string> lstFunctions { get; set; }
        /// <summary>
        /// DoubleItem is a string property that is used to store a name value in double product which is having only two product related models.
        /// </summary>
        public string DoubleItem { get; set; }


        /// <summary>
        /// lstPhase is used to get Phase list from Modellist Response
        /// </summary>
        public List<string> lstPhase { get; set; }
        /// <summary>
        /// lstVoltage is used to get Voltage list from Modellist Response
        /// </summary>
        public List<string> lstVoltage { get; set; }
        /// <summary>
        /// lstFunctionTwo is used to get lstFunctionTwo list from Modellist Response
        /// </summary>
        public List<string> lstFunctionTwo { get; set; }
        /// <summary>
        /// lstOutput is used to get Output list from Modellist Response
        /// </summary>
        public List<string> lstOutput { get; set; }
        /// <summary>
        /// result of filtered records from DB
        /// </summary>
        public List<CurrentMonitoringModel> filteredCurrentMonitoringModel = new List<CurrentMonitoringModel>();
        /// <summary>
        /// SingleItem is a string property that is used to store a name value in single product level which is having only one product related models.
        /// </summary>
        public string SingleItem { get; set; }

        /// <summary>
        /// Full unfiltered model list, read once in the constructor. Every selection handler
        /// filters from this list again and re-applies the upstream picker values instead of
        /// narrowing the previous filtered result, so changing an earlier picker starts over from
        /// all models.
        /// </summary>
        private List<CurrentMonitoringModel> lstCurrentMonitoringModel = new List<CurrentMonitoringModel>();
        private CurrentMonitroingDB objCurrentMonitroingDB = new CurrentMonitroingDB();
        /// <summary>
        /// discount is a field which is used for to Assign a Discount value.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Price-list selection data, read only when the cart has rows, to supply extra project and
        /// section names for the pop-up lists.
        /// </summary>
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows read in the constructor; a count of zero skips loading project and section
        /// names entirely.
        /// </summary>
        List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();
        /// <summary>
        /// lstStrProjectName is a string List property that is used to store a name value in project level which is getting from Cart DB and product selection DB.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        /// <summary>
        /// lstStrSectionName is a string List property that is used to store a name value in section level which is getting from Cart DB and product selection DB.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// listProject is a string List property that is used to store a name value in project level which is getting from product selection DB.
        /// </summary>
        public List<string> listProject { get; set; }
        /// <summary>
        /// listSelection is a string List property that is used to store a name value in section level which is getting from product selection DB.
        /// </summary>
        public List<string> listSelection { get; set; }
        /// <summary>
        /// isSelectedfromProjectList--It's using for to find a selection from project list.
        /// </summary>
        public bool isSelectedfromProjectList;
        /// <summary>
        /// isSelectedfromSectionList--It's using for to find a selection from Section list
        /// </summary>
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Constructor to initialize the CurrentMonitoringView. 
        /// </summary>
        /// 
        public CurrentMonitoringView()
        {
            // Must run before the try block, because every control sized below is created there
            // and would still be null otherwise.
            InitializeComponent();
            try
            {
               
                // Sizes are fractions of the screen. With a screen height of 800, the Explore bar
                // is 56 tall and the pop-up 400; the pop-up takes 80% of the width and each pop-up
                // button 20%.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.50;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.50;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width*0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.70; 
                // Loaded once; all later filtering works in memory on this list.
                lstCurrentMonitoringModel = objCurrentMonitroingDB.GetCurrentMonitoringList().ToList();
                //sort the products list
                lstProduct = lstCurrentMonitoringModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // With exactly one product, SingleItem names it so the bound picker starts with it
                // selected, which raises xProduct_SelectedIndexChanged and opens the Function
                // level. Both lstProduct and SingleItem must be set before BindingContext is
                // assigned below, because these plain properties raise no change notice for the
                // bindings.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }

                // Until a product is chosen, the filtered list and the count cover every model.
                filteredCurrentMonitoringModel = lstCurrentMonitoringModel;
                lstCount.Text = lstCurrentMonitoringModel.Count.ToString();

                // cart items get

                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section names are gathered only when the cart has rows; otherwise
                // lstStrProjectName and lstStrSectionName stay null and the pop-up lists get no
                // ItemsSource.
                if (lstcart.Count > 0)
                {
                    //get wbs
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    // Distinct names from the price-list selections, appended below after the
                    // cart's own names so that Distinct keeps a name found in both sources only
                    // once.
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Add item in WBS string List
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // Add and merge the both string List 
                    lstStrProjectName.AddRange(listProject);
                    // using LINQ. 'Distinct' will filter out any duplicates.
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();


                    // Same merge as for projects: cart section names first, then price-list ones,
                    // with repeats removed.
                    lstStrSectionName.AddRange(listSelection);
                    // using LINQ. 'Distinct' will filter out any duplicates.
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // The xProduct bindings resolve against the page itself and read lstProduct and
                // SingleItem as they stand at this point.
                this.BindingContext = this;
            }
            catch (Exception ex)
            {
                // Any failure during setup is logged with the type name, message, stack trace and
                // inner exception text, and the page still opens with whatever steps finished
                // before the exception.
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Pushes the cart page on top of this one, so going back returns here with the current
            // selections.
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// PadNumbers method is using to solve the sorting problem
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string PadNumbers(string input)
        {
            // Left-pads every digit run to ten characters so that text order matches numeric
            // order. For example, "Phase 2" becomes "Phase 0000000002" and sorts before "Phase
            // 10", which becomes "Phase 0000000010". Runs longer than ten digits stay unchanged.
            // The padded text is used only as a sort key, so the pickers show the original
            // strings.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem stays typed as object here; string.Equals(object) below matches
                // only a string with the same characters.
                var selectedOption = (sender as Picker).SelectedItem;
                // Null when the picker has no selection; then nothing is filtered or changed.
                if (selectedOption != null)
                {
                    // Filters from the full list, so switching product discards any earlier
                    // function, phase or voltage narrowing.
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();
                    //sort the function list
                    lstFunctions = filteredCurrentMonitoringModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // Showing the Function level hides every frame below it, so phase, voltage or
                    // product details left from an earlier path do not stay visible.
                    if (lstFunctions != null && lstFunctions.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunctions;
                        FrameFunctionTwo.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        FramePhase.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // With a single product, the Product frame is hidden once its choice is
                        // made, since there is nothing else to pick.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }

                        if (lstFunctions.Count == 1)
                        {
                            // Selecting the only function in code raises
                            // xFunction_SelectedIndexChanged, so a level with one option is passed
                            // without user input.
                            xFunction.SelectedItem = lstFunctions.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged like the constructor's failures; frames already changed before the
                // exception keep their new state.
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xFunction_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var selectedOption="";
            try
            {
                // The as-string cast yields null for a non-string item, which skips the update the
                // same way an empty selection does.
                selectedOption = (sender as Picker).SelectedItem as string;
                if (selectedOption != null)
                {
                    // Re-applies the current product as well, because filtering starts again from
                    // the full list. For example, 30 models, 8 of them for the product and 3 of
                    // those with this function, give a count of 3.
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.Functions.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();

                    //sort the phases list
                    lstPhase = filteredCurrentMonitoringModel.Select(s => s.Phase).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // Opens the Phase level and hides Voltage and the later frames. FrameFunction
                    // stays visible so the user can change the function.
                    if (lstPhase != null && lstPhase.Count > 0)
                    {
                        xPhase.ItemsSource = lstPhase;
                        FramePhase.IsVisible = true;
                        FrameFunctionTwo.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstPhase.Count == 1)
                        {
                            // A single phase is selected in code, raising
                            // xPhase_SelectedIndexChanged in turn.
                            xPhase.SelectedItem = lstPhase.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged like the other handlers, with earlier UI changes left in place.
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = "";
            try
            {
                selectedOption = (sender as Picker).SelectedItem as string;
                if (selectedOption != null)
                {
                    // All three upstream choices are matched again against the full list, so a
                    // model appears only if its phase, function and product all equal the current
                    // picker values.
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.Phase.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();
                    //sort the voltages list
                    lstVoltage = filteredCurrentMonitoringModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        // Fills and shows the Voltage level, leaving the Product, Function and
                        // Phase frames as they are.
                        xVoltage.ItemsSource = lstVoltage;
                        FrameVoltage.IsVisible = true;
                        FrameFunctionTwo.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstVoltage.Count == 1)
                        {
                            // Selecting the only voltage in code raises
                            // xVoltage_SelectedIndexChanged, continuing the cascade.
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Controls of the page, all created in InitializeComponent; the constructor and handlers
        /// use them directly, so InitializeComponent must run before any of them.
        /// </summary>
        private Grid Gridmain;
        private StackLayout mainStack;
        private Frame FrameProduct;
        private Picker xProduct;
        private Frame FrameFunction;
        private Picker xFunction;
        private Frame FramePhase;
        private Picker xPhase;
        private Frame FrameVoltage;
        private Picker xVoltage;
        private Frame FrameFunctionTwo;
        private Picker xFunctionTwo;
        private Frame FrameOutput;
        private Picker xOutput;
        private Frame xRecommedProduct;
        private Frame FrameMCD;
        private Label xCATNO;
        private Label xDescription;
        private Label xMRP;
        private Label xFeatures;
        private StackLayout StackSubmit;
        private Frame exploreCounts;
        private Label lstCount;
        private Label LabelText;
        private AbsoluteLayout AbsoluteLay;
        private Frame FramePopup;
        private Entry ProjectSelectEntry;
        private Label errorProjectSelectEntry;
        private ListView ProjectNameList;
        private Entry SelectSectionEntry;
        private Label errorSelectionSelectEntry;
        private ListView SectionNameList;
        private Label QuantityLabel;
        private Stepper StepperQty;
        private Entry xDiscount;
        private Label errorDiscountLabel;
        private Button btnokayAddtoCart;
        private Button btnCancel;


        /// <summary>
        /// Builds the whole page in code. It creates every control field first, then styles them,
        /// wires their events and nests them. Gridmain holds two layers in one cell: the page
        /// content and, added after it so it draws on top, the hidden AbsoluteLay pop-up. Only
        /// FrameProduct starts visible, because SetupSelectionFrame hides the other selection
        /// frames until a handler reveals them. The Stepper allows quantities from 1 to 199,
        /// matching the label's starting text of 1.
        /// </summary>
        private void InitializeComponent()
        {
            Gridmain = new Grid();
            mainStack = new StackLayout();
            FrameProduct = new Frame();
            xProduct = new Picker();
            FrameFunction = new Frame();
            xFunction = new Picker();
            FramePhase = new Frame();
            xPhase = new Picker();
            FrameVoltage = new Frame();
            xVoltage = new Picker();
            FrameFunctionTwo = new Frame();
            xFunctionTwo = new Picker();
            FrameOutput = new Frame();
            xOutput = new Picker();
            xRecommedProduct = new Frame();
            FrameMCD = new Frame();
            xCATNO = new Label();
            xDescription = new Label();
            xMRP = new Label();
            xFeatures = new Label();
            StackSubmit = new StackLayout();
            exploreCounts = new Frame();
            lstCount = new Label();
            LabelText = new Label();
            AbsoluteLay = new AbsoluteLayout();
            FramePopup = new Frame();
            ProjectSelectEntry = new Entry();
            errorProjectSelectEntry = new Label();
            ProjectNameList = new ListView();
            SelectSectionEntry = new Entry();
            errorSelectionSelectEntry = new Label();
            SectionNameList = new ListView();
            QuantityLabel = new Label();
            StepperQty = new Stepper();
            xDiscount = new Entry();
            errorDiscountLabel = new Label();
            btnokayAddtoCart = new Button();
            btnCancel = new Button();

            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            Color darkBlue = Color.FromHex("#003F72");
            Color blue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");

            Title = "Current Monitoring";

            var cartIcon = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0
            };
            cartIcon.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartIcon);

            // Selection pickers
            FrameProduct.IsVisible = true;
            FrameProduct.Padding = new Thickness(10, 10, 10, 5);
            FrameProduct.CornerRadius = 10;
            FrameProduct.Margin = new Thickness(0, 0, 0, 5);
            xProduct.SetBinding(Picker.ItemsSourceProperty, new Binding("lstProduct"));
            xProduct.SetBinding(Picker.SelectedItemProperty, new Binding("SingleItem"));
            xProduct.SelectedIndexChanged += xProduct_SelectedIndexChanged;
            xProduct.TextColor = Color.Black;
            xProduct.Title = "Select Product";
            FrameProduct.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new Label { TextColor = Color.Black, Text = "Product", FontAttributes = FontAttributes.Bold },
                    xProduct
                }
            };

            SetupSelectionFrame(FrameFunction, "Functions", xFunction, "Select Function");
            xFunction.SelectedIndexChanged += xFunction_SelectedIndexChanged;

            SetupSelectionFrame(FramePhase, "Phase", xPhase, "Select Phase");
            xPhase.SelectedIndexChanged += xPhase_SelectedIndexChanged;

            SetupSelectionFrame(FrameVoltage, "Voltage", xVoltage, "Select Voltage");
            xVoltage.SelectedIndexChanged += xVoltage_SelectedIndexChanged;

            SetupSelectionFrame(FrameFunctionTwo, "Function Two", xFunctionTwo, "Select Function Two");
            xFunctionTwo.SelectedIndexChanged += xFunctionTwo_SelectedIndexChanged;

            SetupSelectionFrame(FrameOutput, "Output", xOutput, "Select Output");
            xOutput.SelectedIndexChanged += xOutput_SelectedIndexChanged;

            // Recommended product
            xRecommedProduct.BackgroundColor = darkBlue;
            xRecommedProduct.CornerRadius = 5;
            xRecommedProduct.IsVisible = false;
            xRecommedProduct.OutlineColor = Color.White;
            xRecommedProduct.Content = new Label
            {
                Text = "Recommended Product",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            // Product details
            xCATNO.FontSize = smallSize;
            xCATNO.TextColor = Color.Black;
            xDescription.TextColor = Color.Black;
            xDescription.FontSize = smallSize;
            xMRP.TextColor = Color.Black;
            xMRP.FontSize = smallSize;
            xFeatures.TextColor = Color.Black;
            xFeatures.FontSize = smallSize;

            FrameMCD.IsVisible = false;
            FrameMCD.Padding = new Thickness(5);
            FrameMCD.BackgroundColor = Color.White;
            FrameMCD.CornerRadius = 10;
            FrameMCD.Margin = new Thickness(0, 0, 0, 20);
            FrameMCD.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Children =
                        {
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.Start,
                                Children = { CreateDetailCaption("CATNO: ", smallSize), xCATNO }
                            },
                            new StackLayout
                            {
                                Children = { CreateDetailCaption("Description: ", smallSize), xDescription }
                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.Start,
                                Children = { CreateDetailCaption("MRP: ", smallSize), xMRP }
                            },
                            new StackLayout
                            {
                                Children = { CreateDetailCaption("Features: ", smallSize), xFeatures }
                            }
                        }
                    }
                }
            };

            mainStack.Margin = new Thickness(10, 10, 10, 5);
            mainStack.Children.Add(new ScrollView
            {
                Content = new Frame
                {
                    BackgroundColor = darkBlue,
                    CornerRadius = 15,
                    Padding = new Thickness(10),
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Children =
                        {
                            FrameProduct,
                            FrameFunction,
                            FramePhase,
                            FrameVoltage,
                            FrameFunctionTwo,
                            FrameOutput,
                            xRecommedProduct,
                            FrameMCD
                        }
                    }
                }
            });

            // Explore bar
            StackSubmit.Orientation = StackOrientation.Horizontal;
            StackSubmit.Padding = new Thickness(0);
            StackSubmit.Margin = new Thickness(0);
            StackSubmit.VerticalOptions = LayoutOptions.EndAndExpand;
            StackSubmit.BackgroundColor = blue;
            StackSubmit.HorizontalOptions = LayoutOptions.StartAndExpand;
            var exploreTap = new TapGestureRecognizer();
            exploreTap.Tapped += OnStackGestureExploreTapped;
            exploreTap.NumberOfTapsRequired = 1;
            StackSubmit.GestureRecognizers.Add(exploreTap);

            exploreCounts.CornerRadius = 5;
            exploreCounts.Padding = new Thickness(0);
            exploreCounts.BackgroundColor = lightGray;

            lstCount.TextColor = Color.Black;
            lstCount.BackgroundColor = lightGray;
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            lstCount.FontAttributes = FontAttributes.Bold;
            lstCount.FontSize = mediumSize;
            lstCount.VerticalTextAlignment = TextAlignment.Center;
            lstCount.HorizontalTextAlignment = TextAlignment.Center;
            lstCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            lstCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lstCount.FontFamily = "Regular";
            exploreCounts.Content = lstCount;
            StackSubmit.Children.Add(exploreCounts);

            LabelText.TextColor = Color.White;
            LabelText.BackgroundColor = blue;
            LabelText.VerticalTextAlignment = TextAlignment.Center;
            LabelText.HorizontalTextAlignment = TextAlignment.Center;
            LabelText.Text = "Explore";
            LabelText.VerticalOptions = LayoutOptions.CenterAndExpand;
            LabelText.HorizontalOptions = LayoutOptions.CenterAndExpand;
            LabelText.FontFamily = "Regular";
            StackSubmit.Children.Add(LabelText);

            StackSubmit.Children.Add(new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = lightGray
            });

            var pageGrid = new Grid();
            pageGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { mainStack, StackSubmit }
            });
            Gridmain.Children.Add(pageGrid);

            // Add-to-cart popup
            AbsoluteLay.IsVisible = false;
            AbsoluteLay.Margin = new Thickness(20);
            AbsoluteLay.Padding = new Thickness(0);
            AbsoluteLay.HorizontalOptions = LayoutOptions.CenterAndExpand;
            AbsoluteLay.VerticalOptions = LayoutOptions.CenterAndExpand;

            var overlay = new BoxView { Color = Color.Black, BackgroundColor = Color.Red };
            AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(overlay);

            var popupOuterScroll = new ScrollView { Orientation = ScrollOrientation.Vertical };
            var popupScroll = new ScrollView();
            var popupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            FramePopup.Padding = new Thickness(6);
            FramePopup.OutlineColor = Color.Black;
            FramePopup.BackgroundColor = Color.White;
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            popupStack.Children.Add(CreatePopupCaption("Project"));

            ProjectSelectEntry.Placeholder = "Select Project";
            ProjectSelectEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            popupStack.Children.Add(ProjectSelectEntry);

            errorProjectSelectEntry.TextColor = Color.Red;
            errorProjectSelectEntry.IsVisible = false;
            errorProjectSelectEntry.HorizontalOptions = LayoutOptions.StartAndExpand;
            popupStack.Children.Add(errorProjectSelectEntry);

            SetupNameList(ProjectNameList);
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            ProjectNameList.ItemTemplate = new DataTemplate(CreateNameCell);
            popupStack.Children.Add(ProjectNameList);

            popupStack.Children.Add(CreatePopupCaption("Section"));

            SelectSectionEntry.Placeholder = "Select Section";
            SelectSectionEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            popupStack.Children.Add(SelectSectionEntry);

            errorSelectionSelectEntry.TextColor = Color.Red;
            errorSelectionSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.HorizontalOptions = LayoutOptions.StartAndExpand;
            popupStack.Children.Add(errorSelectionSelectEntry);

            SetupNameList(SectionNameList);
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            SectionNameList.ItemTemplate = new DataTemplate(CreateNameCell);
            popupStack.Children.Add(SectionNameList);

            // Quantity
            QuantityLabel.BackgroundColor = Color.Transparent;
            QuantityLabel.Text = "1";
            QuantityLabel.TextColor = Color.Black;
            QuantityLabel.FontAttributes = FontAttributes.Bold;
            QuantityLabel.FontSize = mediumSize;

            StepperQty.Value = 1;
            StepperQty.Minimum = 1;
            StepperQty.Maximum = 199;
            StepperQty.Increment = 1;
            Grid.SetColumn(StepperQty, 0);
            StepperQty.BackgroundColor = Color.Transparent;
            StepperQty.HorizontalOptions = LayoutOptions.EndAndExpand;
            StepperQty.VerticalOptions = LayoutOptions.EndAndExpand;
            StepperQty.ValueChanged += StepperQty_ValueChanged;

            popupStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10),
                Padding = new Thickness(5),
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Start,
                        Children =
                        {
                            new Label
                            {
                                BackgroundColor = Color.Transparent,
                                Text = "Qty: ",
                                TextColor = Color.Black,
                                FontAttributes = FontAttributes.Bold,
                                FontSize = mediumSize
                            },
                            QuantityLabel
                        }
                    },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        Children = { StepperQty }
                    }
                }
            });

            // Discount
            xDiscount.Placeholder = "Enter Discount(%)";
            xDiscount.Keyboard = Keyboard.Numeric;
            xDiscount.TextChanged += xDiscount_TextChanged;

            errorDiscountLabel.Text = "Discount should be in between 0-100%";
            errorDiscountLabel.IsVisible = false;
            errorDiscountLabel.BackgroundColor = Color.Red;
            errorDiscountLabel.FontAttributes = FontAttributes.Bold;

            popupStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { CreatePopupCaption("Discount Required"), xDiscount, errorDiscountLabel }
            });

            // Buttons
            btnokayAddtoCart.Text = "Ok";
            btnokayAddtoCart.BackgroundColor = blue;
            btnokayAddtoCart.TextColor = Color.White;
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            btnokayAddtoCart.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnokayAddtoCart.VerticalOptions = LayoutOptions.CenterAndExpand;

            btnCancel.Text = "Cancel";
            btnCancel.BackgroundColor = blue;
            btnCancel.TextColor = Color.White;
            btnCancel.Clicked += btnCancel_Clicked;
            btnCancel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnCancel.VerticalOptions = LayoutOptions.CenterAndExpand;

            popupStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { btnokayAddtoCart, btnCancel }
            });

            popupScroll.Content = popupStack;
            FramePopup.Content = popupScroll;
            popupOuterScroll.Content = FramePopup;
            AbsoluteLay.Children.Add(popupOuterScroll);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Gives a selection frame the shared white rounded style with a bold caption above its
        /// picker, and hides the frame; the cascade handlers show it once its level has values.
        /// </summary>
        private static void SetupSelectionFrame(Frame frame, string caption, Picker picker, string pickerTitle)
        {
            frame.IsVisible = false;
            frame.Padding = new Thickness(10, 10, 10, 5);
            frame.BackgroundColor = Color.White;
            frame.CornerRadius = 10;
            frame.Margin = new Thickness(0, 0, 0, 5);

            picker.TextColor = Color.Black;
            picker.Title = pickerTitle;

            frame.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new Label { Text = caption, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
                    picker
                }
            };
        }

        /// <summary>
        /// Bold caption placed before each recommended-product detail value.
        /// </summary>
        private static Label CreateDetailCaption(string text, double fontSize)
        {
            return new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = fontSize,
                FontAttributes = FontAttributes.Bold
            };
        }

        /// <summary>
        /// Bold caption of size 15 used for the pop-up's Project, Section and Discount Required
        /// headings.
        /// </summary>
        private static Label CreatePopupCaption(string text)
        {
            return new Label
            {
                Text = text,
                FontSize = 15,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
        }

        /// <summary>
        /// Name lists start hidden; the constructor only sets their height and, when the cart has
        /// rows, their ItemsSource.
        /// </summary>
        private static void SetupNameList(ListView list)
        {
            list.IsVisible = false;
            list.HasUnevenRows = true;
            list.BackgroundColor = Color.Gray;
            list.SeparatorColor = Color.Black;
            list.SeparatorVisibility = SeparatorVisibility.Default;
            list.Margin = new Thickness(5);
        }

        /// <summary>
        /// Cell template for the project and section lists: a centred bold label on a white padded
        /// stack.
        /// </summary>
        static ViewCell CreateNameCell()
        {
            var nameLabel = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Binds to the item itself, since the project and section lists hold plain strings.
            nameLabel.SetBinding(Label.TextProperty, ".");
            var cellStack = new StackLayout { BackgroundColor = Color.White, Margin = new Thickness(5), Padding = new Thickness(10) };
            cellStack.Children.Add(nameLabel);
            return new ViewCell { View = cellStack };
        }
    }
}
