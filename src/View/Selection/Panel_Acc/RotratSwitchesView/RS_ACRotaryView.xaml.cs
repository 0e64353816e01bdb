/*
 * Lets the user narrow a list of AC rotary switch records through a chain of pickers: rotary
 * switch, then function, then programme code, then current and further pickers. The constructor
 * loads every record once, fills the first picker with distinct values, and, when the cart has
 * entries, merges project and section names for the add-to-cart popup lists. Each picker handler
 * re-filters the full record list by every choice made so far, shows the count, fills the next
 * picker and hides all later frames. A level with only one value is selected automatically, which
 * runs the next handler and carries the chain forward.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.RotratSwitchesDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using Xamarin.Essentials;
using System;
using System.Collections.ObjectModel;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using System.Reflection;
using System.Text.RegularExpressions;

namespace CyleRa.View.Selection.Panel_Acc.RotratSwitchesView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RS_ACRotaryView : ContentPage
    {
        #region Get Set
        public List<string> lstRotarySwitch { get; set; }
        public List<string> lstFunction { get; set; }
        public List<string> lstProgrameeCode { get; set; }
        public List<string> lstCurrent { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstMounting { get; set; }
        public List<string> lstKnob { get; set; }
        public List<string> lstColor { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> lstStrProjectName { get; set; }
        /// <summary>
        /// Bound to the rotary switch picker's SelectedItem, and set only when exactly one rotary
        /// switch exists, so that value comes up already chosen.
        /// </summary>
        public string SingleValue { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        #endregion
        #region List Declration
        /// <summary>
        /// Every record, loaded once in the constructor; the picker handlers always filter from
        /// this list and never change it.
        /// </summary>
        public List<RS_ACRotaryModel> lstRS_ACRotaryModel = new List<RS_ACRotaryModel>();
        /// <summary>
        /// The subset matching the current picker choices, whose size is shown in the explore bar.
        /// </summary>
        public List<RS_ACRotaryModel> filteredRS_ACRotaryModel = new List<RS_ACRotaryModel>();
        #endregion
        #region Object Declration
        public RS_ACRotrayDB objRS_ACRotrayDB = new RS_ACRotrayDB();

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        public decimal discountValue;
        public bool isSelectedfromProjectList=false ;
        public bool isSelectedfromSectionList=false;
        #endregion

        #region Constructor

        public RS_ACRotaryView()
        {
            // Must run first, because it creates every control that the following lines size;
            // without it those fields are null.
            InitializeComponent();

            try
            {
                // Sizes are fractions of the screen: the bottom bar takes 7% of the height, and
                // the popup takes 80% of the width and half the height.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;

                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;

                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest= ScreenheightWidth.Instance.GetScreenWidth() * 0.2;

                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;

                lstRS_ACRotaryModel = objRS_ACRotrayDB.GetRS_ACRotaryList().ToList();

                // Sorting on the padded key orders embedded numbers by value rather than character
                // by character (see PadNumbers).
                lstRotarySwitch = lstRS_ACRotaryModel.Select(s => s.RotarySwitch).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // With only one rotary switch there is nothing to choose, so SingleValue
                // preselects it through the binding set up in InitializeComponent.
                if (lstRotarySwitch.Count == 1)
                {
                    SingleValue = lstRotarySwitch.FirstOrDefault();
                }
                // Both fields now refer to the same list object; the handlers later assign new
                // lists here, so the full list stays intact.
                filteredRS_ACRotaryModel = lstRS_ACRotaryModel;

                lstCount.Text = lstRS_ACRotaryModel.Count.ToString();

                #region If Cart  not empty filter the ProjectName and SectionName from Cart 
                lstcart = objCartDB.GetCartlist().ToList();
                // With an empty cart, the two name lists stay null and the popup ListViews get no
                // ItemsSource.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Cart names come first, then price-list names, with duplicates removed: for
                    // example, cart projects {A, B} and price-list projects {B, C} give {A, B, C}.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                #endregion

                // Set last because the picker bindings read lstRotarySwitch and SingleValue. These
                // plain auto-properties raise no change notification, so values assigned after
                // this line would not reach the picker.
                BindingContext = this;

            }
            catch (Exception ex)
            {
                // An exception is logged rather than rethrown, so the steps after the failing one,
                // including BindingContext, are skipped and the page still opens.
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Left-pads each run of digits to ten characters so that an ordinal sort follows numeric
        /// order. "2A" becomes "0000000002A" and "10A" becomes "0000000010A", so 2A sorts before
        /// 10A. Runs already longer than ten digits are left unchanged, and a null input makes
        /// Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }


        #endregion

        #region Cart Button
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }
        #endregion

        #region Rotary Switch
        /// <summary>
        /// First step of the chain, run by a user pick or by the preselection through SingleValue.
        /// </summary>
        private void xRotarySwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Equals compares the record's string with the picker's selected object, so
                    // only records with an identical rotary switch value remain.
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.RotarySwitch.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();

                    lstFunction = filteredRS_ACRotaryModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstFunction != null)
                    {
                        if (lstFunction.Count > 0)
                        {
                            xFunction.ItemsSource = lstFunction;
                            // Showing Function and hiding every later frame keeps choices from an
                            // earlier path off screen when the user picks a different switch.
                            FrameFunction.IsVisible = true;
                            FrameProgrammeCode.IsVisible = false;
                            FrameCurrent.IsVisible = false;
                            FrameType.IsVisible = false;
                            FrameMounting.IsVisible = false;
                            FrameKnob.IsVisible = false;
                            FrameColor.IsVisible = false;
                            xRecommedProduct.IsVisible = false;
                            FrameMCD.IsVisible = false;

                            if (lstRotarySwitch.Count == 1)
                            {
                                // Hiding this frame only when there was a single switch leaves
                                // that forced choice off screen while the chain continues.
                                FrameRotarySwitch.IsVisible = false;
                            }
                            if (lstFunction.Count == 1)
                            {
                                // Setting SelectedItem raises xFunction's SelectedIndexChanged, so
                                // single-valued levels cascade down to the first level with a real
                                // choice.
                                xFunction.SelectedItem = lstFunction.FirstOrDefault();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        #endregion

        #region Function   
        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Filters again from the full list with both choices, rather than from the
                    // previous subset. A changed function therefore always combines with the
                    // current rotary switch selection.
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.Functions.Equals(selectedOption) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();
                    // Distinct programme codes for the chosen switch and function become the next
                    // picker's options.
                    lstProgrameeCode = filteredRS_ACRotaryModel.Select(s => s.ProgrameeCode).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstProgrameeCode != null)
                    {
                        if (lstProgrameeCode.Count > 0)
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

                            // A single programme code is chosen automatically, which runs
                            // xProgrammeCode_SelectedIndexChanged.
                            if (lstProgrameeCode.Count == 1)
                            {
                                xProgrammeCode.SelectedItem = lstProgrameeCode.FirstOrDefault();
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
        #region ProgrammeCode
        private void xProgrammeCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // All three choices so far must match, so the count shown narrows with each
                    // level.
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.ProgrameeCode.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();
                    // Padding sorts currents such as "6", "16", "25" numerically; plain string
                    // order would give "16", "25", "6".
                    lstCurrent = filteredRS_ACRotaryModel.Select(s => s.CurrentInA).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstCurrent != null)
                    {
                        if (lstCurrent.Count > 0)
                        {
                            xCurrent.ItemsSource = lstCurrent;
                            FrameCurrent.IsVisible = true;
                            FrameType.IsVisible = false;
                            FrameMounting.IsVisible = false;
                            FrameKnob.IsVisible = false;
                            FrameColor.IsVisible = false;
                            xRecommedProduct.IsVisible = false;
                            FrameMCD.IsVisible = false;

                            // A single current is chosen automatically, which carries the chain on
                            // to the current picker's handler.
                            if (lstCurrent.Count == 1)
                            {
                                xCurrent.SelectedItem = lstCurrent.FirstOrDefault();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion  

        /// <summary>
        /// Controls created in InitializeComponent and used by the constructor and the handlers.
        /// </summary>
        private Grid Gridmain;
        private StackLayout mainStack;
        private Frame FrameRotarySwitch;
        private Picker xRotarySwitch;
        private Frame FrameFunction;
        private Picker xFunction;
        private Frame FrameProgrammeCode;
        private Picker xProgrammeCode;
        private Frame FrameCurrent;
        private Picker xCurrent;
        private Frame FrameType;
        private Picker xType;
        private Frame FrameMounting;
        private Picker xMounting;
        private Frame FrameKnob;
        private Picker xKnob;
        private Frame FrameColor;
        private Picker xColor;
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
        /// Builds the whole page in code. The selection frames sit in one scroll view in chain
        /// order, and only the rotary switch frame starts visible. The explore bar shows the record
        /// count. The add-to-cart popup is a hidden AbsoluteLayout placed in the same cell of the
        /// outer Grid as the main content; because it is added later, it draws on top when shown.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "AC Rotary Switches";

            ToolbarItem cartIcon = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0
            };
            cartIcon.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartIcon);

            Color darkBlue = Color.FromHex("#003F72");
            Color blue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            #region Selection frames
            xRotarySwitch = new Picker { TextColor = Color.Black, Title = "Select Rotary Switch" };
            xRotarySwitch.SetBinding(Picker.ItemsSourceProperty, "lstRotarySwitch");
            xRotarySwitch.SetBinding(Picker.SelectedItemProperty, "SingleValue");
            xRotarySwitch.SelectedIndexChanged += xRotarySwitch_SelectedIndexChanged;
            FrameRotarySwitch = new Frame
            {
                IsVisible = true,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new Label { TextColor = Color.Black, Text = "Rotary Switch", FontAttributes = FontAttributes.Bold },
                        xRotarySwitch
                    }
                }
            };

            xFunction = new Picker { TextColor = Color.Black, Title = "Select Function" };
            xFunction.SelectedIndexChanged += xFunction_SelectedIndexChanged;
            FrameFunction = CreatePickerFrame("Function", xFunction);

            xProgrammeCode = new Picker { TextColor = Color.Black, Title = "Select Programme Code" };
            xProgrammeCode.SelectedIndexChanged += xProgrammeCode_SelectedIndexChanged;
            FrameProgrammeCode = CreatePickerFrame("Programme Code", xProgrammeCode);

            xCurrent = new Picker { TextColor = Color.Black, Title = "Select Current" };
            xCurrent.SelectedIndexChanged += xCurrent_SelectedIndexChanged;
            FrameCurrent = CreatePickerFrame("Current", xCurrent);

            xType = new Picker { TextColor = Color.Black, Title = "Select Type" };
            xType.SelectedIndexChanged += xType_SelectedIndexChanged;
            FrameType = CreatePickerFrame("Type", xType);

            xMounting = new Picker { TextColor = Color.Black, Title = "Select Mounting" };
            xMounting.SelectedIndexChanged += xMounting_SelectedIndexChanged;
            FrameMounting = CreatePickerFrame("Mounting", xMounting);

            xKnob = new Picker { TextColor = Color.Black, Title = "Select Knob" };
            xKnob.SelectedIndexChanged += xKnob_SelectedIndexChanged;
            FrameKnob = CreatePickerFrame("Knob", xKnob);

            xColor = new Picker { TextColor = Color.Black, Title = "Select Color" };
            xColor.SelectedIndexChanged += xColor_SelectedIndexChanged;
            FrameColor = CreatePickerFrame("Color", xColor);
            #endregion

            #region Product details
            xRecommedProduct = new Frame
            {
                BackgroundColor = darkBlue,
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
            #endregion

            mainStack = new StackLayout
            {
                Margin = new Thickness(10, 10, 10, 30),
                Children =
                {
                    new ScrollView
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

            #region Explore bar
            lstCount = new Label
            {
                TextColor = Color.Black,
                BackgroundColor = lightGray,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };

            exploreCounts = new Frame
            {
                CornerRadius = 5,
                Padding = new Thickness(0),
                BackgroundColor = lightGray,
                Content = lstCount
            };

            LabelText = new Label
            {
                TextColor = Color.White,
                BackgroundColor = blue,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Explore",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };
            lstCount.PropertyChanged += lstCount_PropertyChanged;

            TapGestureRecognizer exploreTapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exploreTapGesture.Tapped += OnStackGestureExploreTapped;

            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = blue,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children =
                {
                    exploreCounts,
                    LabelText,
                    new Image
                    {
                        Source = "nextArrow.png",
                        HorizontalOptions = LayoutOptions.End,
                        WidthRequest = 80,
                        BackgroundColor = lightGray
                    }
                }
            };
            StackSubmit.GestureRecognizers.Add(exploreTapGesture);
            #endregion

            #region Add to cart popup
            ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            ProjectNameList = CreateNameList();
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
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

            xDiscount = new Entry { Placeholder = "Enter Discount(%)", Keyboard = Keyboard.Numeric };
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
                BackgroundColor = blue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;

            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = blue,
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
                            new Label { Text = "Project", FontSize = 15, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
                            ProjectSelectEntry,
                            errorProjectSelectEntry,
                            ProjectNameList,
                            new Label { Text = "Section", FontSize = 15, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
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
                                    new Label { Text = "Discount Required", FontSize = 15, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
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

            BoxView popupBackground = new BoxView { Color = Color.Black, BackgroundColor = Color.Red };
            AbsoluteLayout.SetLayoutBounds(popupBackground, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupBackground, AbsoluteLayoutFlags.All);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    popupBackground,
                    new ScrollView
                    {
                        Orientation = ScrollOrientation.Vertical,
                        Content = FramePopup
                    }
                }
            };
            #endregion

            Gridmain = new Grid
            {
                Children =
                {
                    new Grid
                    {
                        Children =
                        {
                            new StackLayout
                            {
                                Children = { mainStack, StackSubmit }
                            }
                        }
                    },
                    AbsoluteLay
                }
            };

            Content = Gridmain;
        }

        /// <summary>
        /// Every frame made here starts hidden; the handler of the level above reveals it once it
        /// has options.
        /// </summary>
        private static Frame CreatePickerFrame(string caption, Picker picker)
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
                    Children =
                    {
                        new Label { Text = caption, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
                        picker
                    }
                }
            };
        }

        private static Label CreateDetailCaption(string caption, double fontSize)
        {
            return new Label
            {
                Text = caption,
                TextColor = Color.Black,
                FontSize = fontSize,
                FontAttributes = FontAttributes.Bold
            };
        }

        /// <summary>
        /// Builds the hidden list used for both project and section names in the popup.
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
                Margin = new Thickness(5),
                ItemTemplate = new DataTemplate(() =>
                {
                    TextCell nameCell = new TextCell();
                    // The "." path binds the cell text to the item itself, which suits the
                    // List<string> sources the constructor assigns.
                    nameCell.SetBinding(TextCell.TextProperty, ".");
                    return nameCell;
                })
            };
        }
    }
}
