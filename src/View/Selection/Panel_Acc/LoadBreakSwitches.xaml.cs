/*
 * Drives a step-by-step picker for load break switches: the constructor loads every switch row
 * from the local database, and each selection narrows that list by all earlier choices. Each
 * picker handler filters the master list, shows the next option frame, hides every later frame,
 * and auto-selects when only one value remains, so a single choice can trigger the next handler in
 * turn. The shared filtered list and the count badge are rewritten at every step. The same
 * constructor gathers project and section names from the cart and price-list tables for the
 * add-to-cart popup.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.LoadBrreakSwitchsDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using CyleRa.Model.PriceList_ProductSelection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadBreakSwitches : ContentPage
    {
        #region Public Entities


        public decimal discountValue; //  Get discount value

        //  bool field for validating search
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        //  List of Panel by section List fetch from local variable 

        public List<PanelAcc_LoadSwitch> lstPanelAcc_LoadSwitch = new List<PanelAcc_LoadSwitch>();
        public List<PanelAcc_LoadSwitch> filteredPanelAcc_LoadSwitch = new List<PanelAcc_LoadSwitch>();


        //  List of string field
        public List<string> lstRotarySwitch { get; set; }
        public List<string> lstFunction { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstProgrameeCode { get; set; }
        public List<string> lstCurrent { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstMounting { get; set; }
        public List<string> lstKnob { get; set; }

        public string SingleItem { get; set; }

        public List<string> lstColor { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public List<string> lstStrProjectName { get; set; }

        #endregion

        #region Objects

        /// <summary>
        /// Source of the project and section names offered in the popup; it is only queried when
        /// the cart already holds items.
        /// </summary>
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB(); //Create object for local database in Projectdetail

        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>(); // Create object for Database  

        public LBS_ACRotarySqlDB objLBS_ACRotarySqlDB = new LBS_ACRotarySqlDB(); //Create object for  Selection Portal

        public CartDB objCartDB = new CartDB(); //Create object for  Cart Local Database

        public List<Cart> lstcart = new List<Cart>(); // Create list object for  Cart Local Database Fetch Data

        #endregion

        #region Constructors
        /// <summary>
        /// Builds the page in code, sizes it to the screen, loads the switch rows, and sets
        /// BindingContext last.
        /// </summary>
        public LoadBreakSwitches()
        {
            // Must run first: every layout field below is null until this method builds the
            // control tree.
            InitializeComponent();
            // The name lists are created without a template, so one is attached here to show each
            // string as a bold centered row.
            ProjectNameList.ItemTemplate = CreateNameItemTemplate();
            SectionNameList.ItemTemplate = CreateNameItemTemplate();

            try
            {
                // Sizes are fractions of the screen; for example, a screen height of 800 gives the
                // explore bar 800 × 0.07 = 56 units and each name list 400 units.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.50;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.50;

                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.80;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;


                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.20; ;
                LabelText.WidthRequest = App.Screen_Width * 0.70;



                // Get Panel by section List List fetch from local database and retrive the data
                lstPanelAcc_LoadSwitch = objLBS_ACRotarySqlDB.GetPanelAcc_LoadSwitchList().ToList();

                // Values are sorted by PadNumbers rather than plain text, so "2P" comes before
                // "10P". Duplicates from rows sharing a rotary switch value are dropped.
                lstRotarySwitch = lstPanelAcc_LoadSwitch.Select(s => s.RotarySwitch).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                // SingleItem is bound to the rotary picker's SelectedItem. The page raises no
                // change notice for it, so it must be set before BindingContext is assigned at the
                // end of the constructor for the lone value to be preselected.
                if(lstRotarySwitch.Count == 1)
                {
                    SingleItem = lstRotarySwitch.FirstOrDefault();
                }

                // Both fields point at the same list here; the handlers later replace the filtered
                // one with new lists from ToList, so the master list is never changed.
                filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch;
                lstCount.Text = lstPanelAcc_LoadSwitch.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // With an empty cart the popup lists get no ItemsSource, and listProject and
                // listSelection stay null.
                if (lstcart.Count > 0)
                {
                    //Get PriceList_ProductSelection List fetch from local database and retrive the data
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    //Get  List of Project Name string
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();

                    //Get  List of Selection Name string
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();


                    //Get  List of Project Name string
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).ToList().Distinct().ToList();

                    //Get  List of Selection Name string
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).ToList().Distinct().ToList();

                    // Merges cart names with price-list names and removes repeats. For example,
                    // cart names {A, B} and price-list names {B, C} become {A, B, C}.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();


                    
                    //Assign data for Dispaly List of Section in View
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;

                }


                // Assigning the context applies the rotary picker's two bindings (its ItemsSource
                // and SingleItem). The later pickers get their items directly in the handlers
                // instead.
                BindingContext = this;

            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the page still opens with whatever was
                // loaded before the failure.
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }


        #endregion

        #region Methods



        #region Button event

        //Cart Icon redirect the page to Cart view
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }   // Redirect cart Window


        /// <summary>
        /// Left-pads every run of digits to ten characters so that text order matches numeric
        /// order. For example, "10A" becomes "0000000010A" and "2A" becomes "0000000002A", so "2A"
        /// sorts first. A null input makes Regex.Replace throw, and the calling handler's try block
        /// catches it.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }


        /// <summary>
        /// First step of the cascade: it keeps the rows whose rotary switch value matches the
        /// choice and fills the function picker from them.
        /// </summary>
        private void xRotarySwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Matching uses string.Equals(object), so the comparison is exact and
                    // case-sensitive.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.RotarySwitch.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    lstFunction = filteredPanelAcc_LoadSwitch.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // If no rows match, none of the frames change and the later pickers keep their
                    // previous items.
                    if(lstFunction != null && lstFunction.Count > 0)
                    {
                        xFunction.ItemsSource = lstFunction;

                        FrameFunction.IsVisible = true;

                        FrameProgrammeCode.IsVisible = false;
                        FrameCurrent.IsVisible = false;
                        FrameType.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // When only one rotary value exists it was preselected through SingleItem,
                        // so its frame is hidden.
                        if (lstRotarySwitch.Count == 1)
                        {
                            FrameRotarySwitch.IsVisible = false;
                        }
                        if (lstFunction.Count == 1)
                        {
                            // Setting SelectedItem raises xFunction's SelectedIndexChanged, so a
                            // lone function is applied without a tap.
                            xFunction.SelectedItem = lstFunction.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }

        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption2 = (sender as Picker).SelectedItem;
                if (selectedOption2 != null)
                {
                    // The filter reads the rotary picker's current choice again rather than
                    // narrowing the previous filtered list, so each step filters from the full set
                    // of rows.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.Functions.Equals(selectedOption2) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();
                    

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    lstProgrameeCode = filteredPanelAcc_LoadSwitch.Select(s => s.ProgrameeCode).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                   

                    if (lstProgrameeCode != null && lstProgrameeCode.Count > 0)
                    {
                        xProgrammeCode.ItemsSource = lstProgrameeCode;

                        FrameProgrammeCode.IsVisible = true;

                        FrameCurrent.IsVisible = false;
                        FrameType.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // As with the function step, a single programme code is selected
                        // automatically, which runs the next handler straight away.
                        if (lstProgrameeCode.Count == 1)
                        {
                            xProgrammeCode.SelectedItem = lstProgrameeCode.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }


        /// <summary>
        /// Third step: it filters by programme code, function and rotary switch together, then
        /// offers the current ratings of the matching rows.
        /// </summary>
        private void xProgrammeCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption3 = (sender as Picker).SelectedItem;

                if (selectedOption3 != null)
                {
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.ProgrameeCode.Equals(selectedOption3) && s.Functions.Equals(xFunction.SelectedItem)
                    && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    // Current values are strings, so PadNumbers orders them; for example, "16"
                    // sorts before "100".
                    lstCurrent = filteredPanelAcc_LoadSwitch.Select(s => s.CurrentInA).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstCurrent != null && lstCurrent.Count > 0)
                    {
                        xCurrent.ItemsSource = lstCurrent;

                        FrameCurrent.IsVisible = true;

                        FrameType.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstCurrent.Count == 1)
                        {
                            xCurrent.SelectedItem = lstCurrent.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }


        #endregion



        #endregion

        #region Layout
        /// <summary>
        /// These controls are built in code by InitializeComponent rather than loaded from markup.
        /// </summary>
        private Picker xRotarySwitch;
        private Picker xFunction;
        private Picker xProgrammeCode;
        private Picker xCurrent;
        private Picker xType;
        private Picker xMounting;
        private Picker xKnob;
        private Picker xColor;
        private Frame FrameRotarySwitch;
        private Frame FrameFunction;
        private Frame FrameProgrammeCode;
        private Frame FrameCurrent;
        private Frame FrameType;
        private Frame FrameMounting;
        private Frame FrameKnob;
        private Frame FrameColor;
        private Frame xRecommedProduct;
        private Frame FrameMCD;
        private Frame exploreCounts;
        private Frame FramePopup;
        private Label xCATNO;
        private Label xDescription;
        private Label xMRP;
        private Label xFeatures;
        private Label LabelText;
        private Label lstCount;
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
        /// Builds the whole page tree. The rotary picker alone uses bindings; every other option
        /// picker comes from CreateOptionPicker inside a hidden frame, in cascade order. The
        /// add-to-cart popup sits in an AbsoluteLayout layered over the main stack in the same grid
        /// and starts hidden. Its quantity stepper runs from 1 to 199, and a single tap on the
        /// explore bar is handled by OnStackGestureExploreTapped.
        /// </summary>
        private void InitializeComponent()
        {
            var headerColor = Color.FromHex("#003F72");
            var accentColor = Color.FromHex("#0077BD");
            var countColor = Color.FromHex("#EEEEEE");
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            Title = "Load Break Switches";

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

            // Option selectors
            xRotarySwitch = new Picker();
            xRotarySwitch.SetBinding(Picker.ItemsSourceProperty, "lstRotarySwitch");
            xRotarySwitch.SelectedIndexChanged += xRotarySwitch_SelectedIndexChanged;
            xRotarySwitch.SetBinding(Picker.SelectedItemProperty, "SingleItem");
            xRotarySwitch.TextColor = Color.Black;
            xRotarySwitch.Title = "Select Rotary Switch";

            FrameRotarySwitch = new Frame
            {
                IsVisible = true,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children = { CreateCaption("Rotary Switch"), xRotarySwitch }
                }
            };

            xFunction = CreateOptionPicker("Select Function", xFunction_SelectedIndexChanged);
            FrameFunction = CreateOptionFrame("Function", xFunction);

            xProgrammeCode = CreateOptionPicker("Select Programme Code", xProgrammeCode_SelectedIndexChanged);
            FrameProgrammeCode = CreateOptionFrame("Programme Code", xProgrammeCode);

            xCurrent = CreateOptionPicker("Select Current", xCurrent_SelectedIndexChanged);
            FrameCurrent = CreateOptionFrame("Current", xCurrent);

            xType = CreateOptionPicker("Select Type", xType_SelectedIndexChanged);
            FrameType = CreateOptionFrame("Type", xType);

            xMounting = CreateOptionPicker("Select Mounting", xMounting_SelectedIndexChanged);
            FrameMounting = CreateOptionFrame("Mounting", xMounting);

            xKnob = CreateOptionPicker("Select Knob", xKnob_SelectedIndexChanged);
            FrameKnob = CreateOptionFrame("Knob", xKnob);

            xColor = CreateOptionPicker("Select Color", xColor_SelectedIndexChanged);
            FrameColor = CreateOptionFrame("Color", xColor);

            // Recommended product
            xRecommedProduct = new Frame
            {
                BackgroundColor = headerColor,
                CornerRadius = 5,
                IsVisible = false,
                OutlineColor = Color.White,
                Content = new Label
                {
                    Text = "Recommended Product",
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = mediumSize,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                }
            };

            xCATNO = new Label { FontSize = smallSize, TextColor = Color.Black };
            xDescription = new Label { TextColor = Color.Black, FontSize = smallSize };
            xMRP = new Label { TextColor = Color.Black, FontSize = smallSize };
            xFeatures = new Label { TextColor = Color.Black, FontSize = smallSize };

            FrameMCD = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 20),
                Content = new StackLayout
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
                }
            };

            mainStack = new StackLayout
            {
                Margin = new Thickness(10, 10, 10, 30),
                Children =
                {
                    new ScrollView
                    {
                        Content = new Frame
                        {
                            BackgroundColor = headerColor,
                            CornerRadius = 15,
                            Padding = new Thickness(10),
                            Content = new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                Children =
                                {
                                    FrameRotarySwitch,
                                    FrameFunction,
                                    FrameProgrammeCode,
                                    FrameCurrent,
                                    FrameType,
                                    FrameMounting,
                                    FrameKnob,
                                    FrameColor,
                                    xRecommedProduct,
                                    FrameMCD
                                }
                            }
                        }
                    }
                }
            };

            // Explore bar
            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = accentColor,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var exploreTap = new TapGestureRecognizer();
            exploreTap.Tapped += OnStackGestureExploreTapped;
            exploreTap.NumberOfTapsRequired = 1;
            StackSubmit.GestureRecognizers.Add(exploreTap);

            exploreCounts = new Frame
            {
                CornerRadius = 5,
                Padding = new Thickness(0),
                BackgroundColor = countColor
            };
            StackSubmit.Children.Add(exploreCounts);

            LabelText = new Label
            {
                TextColor = Color.White,
                BackgroundColor = accentColor,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Explore",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };
            StackSubmit.Children.Add(LabelText);

            StackSubmit.Children.Add(new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = countColor
            });

            // Add to cart popup
            ProjectSelectEntry = new Entry
            {
                Placeholder = "Select Project",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;

            errorProjectSelectEntry = new Label
            {
                TextColor = Color.Red,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            ProjectNameList = CreateNameList();
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

            SelectSectionEntry = new Entry
            {
                Placeholder = "Select Section",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;

            errorSelectionSelectEntry = new Label
            {
                TextColor = Color.Red,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            SectionNameList = CreateNameList();
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;

            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize
            };

            StepperQty = new Stepper
            {
                Value = 1,
                Minimum = 1,
                Maximum = 199,
                Increment = 1,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(StepperQty, 0);
            StepperQty.ValueChanged += StepperQty_ValueChanged;

            xDiscount = new Entry
            {
                Placeholder = "Enter Discount(%)",
                Keyboard = Keyboard.Numeric
            };
            xDiscount.TextChanged += xDiscount_TextChanged;

            errorDiscountLabel = new Label
            {
                Text = "Discount should be in between 0-100%",
                IsVisible = false,
                BackgroundColor = Color.Red,
                FontAttributes = FontAttributes.Bold
            };

            btnokayAddtoCart = new Button
            {
                Text = "Ok",
                BackgroundColor = accentColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;

            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = accentColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnCancel.Clicked += btnCancel_Clicked;

            FramePopup = new Frame
            {
                Padding = new Thickness(6),
                OutlineColor = Color.Black,
                BackgroundColor = Color.White,
                Content = new ScrollView
                {
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            CreatePopupCaption("Project"),
                            ProjectSelectEntry,
                            errorProjectSelectEntry,
                            ProjectNameList,
                            CreatePopupCaption("Section"),
                            SelectSectionEntry,
                            errorSelectionSelectEntry,
                            SectionNameList,
                            new StackLayout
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
                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                Children =
                                {
                                    CreatePopupCaption("Discount Required"),
                                    xDiscount,
                                    errorDiscountLabel
                                }
                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Children = { btnokayAddtoCart, btnCancel }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            var popupShade = new BoxView
            {
                Color = Color.Black,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(popupShade, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupShade, AbsoluteLayoutFlags.All);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLay.Children.Add(popupShade);
            AbsoluteLay.Children.Add(new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Content = FramePopup
            });

            Gridmain = new Grid();
            Gridmain.Children.Add(new Grid
            {
                Children =
                {
                    new StackLayout
                    {
                        Children = { mainStack, StackSubmit }
                    }
                }
            });
            Gridmain.Children.Add(AbsoluteLay);

            // Count badge is wired last so its change handler sees every control
            lstCount = new Label
            {
                TextColor = Color.Black,
                BackgroundColor = countColor
            };
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            lstCount.FontAttributes = FontAttributes.Bold;
            lstCount.FontSize = mediumSize;
            lstCount.VerticalTextAlignment = TextAlignment.Center;
            lstCount.HorizontalTextAlignment = TextAlignment.Center;
            lstCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            lstCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lstCount.FontFamily = "Regular";
            exploreCounts.Content = lstCount;

            Content = Gridmain;
        }

        /// <summary>
        /// Bold black heading placed above each option picker.
        /// </summary>
        private static Label CreateCaption(string text)
        {
            return new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
        }

        /// <summary>
        /// Bold caption for a field in the recommended product details, sized by the caller.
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
        /// Bold heading with a fixed size of 15, used in the add-to-cart popup.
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
        /// Wires the given handler before returning, so the picker reacts to its first selection
        /// even when that selection is set in code.
        /// </summary>
        private static Picker CreateOptionPicker(string title, EventHandler selectedIndexChanged)
        {
            var picker = new Picker
            {
                TextColor = Color.Black,
                Title = title
            };
            picker.SelectedIndexChanged += selectedIndexChanged;
            return picker;
        }

        /// <summary>
        /// Frames start hidden; the handler for the step before makes each one visible once it has
        /// options.
        /// </summary>
        private static Frame CreateOptionFrame(string caption, Picker picker)
        {
            return new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children = { CreateCaption(caption), picker }
                }
            };
        }

        /// <summary>
        /// Lists start hidden and without a template; the constructor attaches
        /// CreateNameItemTemplate.
        /// </summary>
        private static ListView CreateNameList()
        {
            return new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5)
            };
        }
        #endregion

        /// <summary>
        /// Each call to the template factory builds a fresh cell, so every row gets its own label.
        /// </summary>
        private static DataTemplate CreateNameItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var nameLabel = new Label
                {
                    TextColor = Color.Black,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                // Binding to "." shows the item itself, which works here because the list items
                // are plain strings.
                nameLabel.SetBinding(Label.TextProperty, new Binding("."));

                var itemStack = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(5),
                    Padding = new Thickness(10)
                };
                itemStack.Children.Add(nameLabel);

                return new ViewCell { View = itemStack };
            });
        }
    }
}
