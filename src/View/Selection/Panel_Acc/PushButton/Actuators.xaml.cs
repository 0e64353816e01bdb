/*
 * Drives a cascading actuator selection page. All actuator records are loaded once into
 * lstActuators. The product, family, illumination and head handlers each refilter that full list
 * by every choice made so far, show the match count, fill the next picker with sorted distinct
 * values and hide the frames further down. When a level has only one value it is selected
 * automatically, which fires the next handler, so single-option levels chain through. The
 * constructor also prepares project and section names for the add-to-cart popup, and
 * InitializeComponent builds the whole view in code.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.PushButton
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Actuators : ContentPage
    {
        /// <summary>
        /// lstProduct and SingleItem are bound to the product picker. The other option lists are
        /// filled by the handlers and assigned straight to their pickers.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstFamily { get; set; }
        public List<string> lstIllminated_NonIlluminated { get; set; }
        public List<string> lstHead { get; set; }
        public List<string> lstHandle { get; set; }
        public List<string> lstColor { get; set; }
        /// <summary>
        /// Set only when exactly one product exists, so the bound picker starts with that product
        /// selected.
        /// </summary>
        public string SingleItem { get; set; }

  


        /// <summary>
        /// Full, unfiltered record set; every handler filters from this list again rather than from
        /// the previous result.
        /// </summary>
        public List<ActuatorsModel> lstActuators = new List<ActuatorsModel>();
        /// <summary>
        /// Records matching the current picker choices; its Count is what lstCount displays.
        /// </summary>
        public List<ActuatorsModel> filteredActuatorsModel = new List<ActuatorsModel>();
        public ActuatorDB objActuatorDB = new ActuatorDB();

        public decimal discountValue;
        /// <summary>
        /// Project and section names offered in the popup's lookup lists; they stay null when the
        /// cart is empty.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Source of the project and section names merged with the cart's names in the constructor.
        /// </summary>
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Builds the view first, then loads data and finally sets BindingContext so the two
        /// product bindings read values that are already assigned.
        /// </summary>
        public Actuators()
        {



            
            // Must run first: every control field used below is null until this creates it.
            InitializeComponent();
            ProjectNameList.ItemTemplate = ProjectNameItemTemplate;
            SectionNameList.ItemTemplate = SectionNameItemTemplate;
            try
            {


                // Popup, buttons and bottom bar are sized as fractions of the screen, e.g. the
                // popup frame at 80% of the width and 50% of the height.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                // Loads every actuator once; later filtering works only on this in-memory copy.
                lstActuators = objActuatorDB.GetActuatorsList().ToList();

                // Sorting on the padded key orders embedded numbers numerically before duplicates
                // are removed.
                lstProduct = lstActuators.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // With a single product, SingleItem preselects it through the binding, which in
                // turn starts the family handler.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }
            

                // Shares the same list instance, so before any choice the count shows every
                // record.
                filteredActuatorsModel = lstActuators;
                lstCount.Text = lstActuators.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section lookups are built only when the cart already holds items.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d=>d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d=>d.IdSectionName).Distinct().ToList();

                    // Names from cart rows are combined with names from the price-list selections
                    // and deduplicated, so each appears once in the popup lists.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;



                }
                // Applied last because the bound properties raise no change notification; values
                // assigned after this would not reach the product picker.
                BindingContext = this;



            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the page still opens with whatever was set
                // up before the exception.
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
       
      
        /// <summary>
        /// Left-pads every run of digits to 10 characters so text comparison follows numeric order.
        /// For example, "Type 9" becomes "Type 0000000009" and "Type 10" becomes "Type 0000000010",
        /// so 9 sorts before 10. Runs longer than 10 digits are not padded further.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// First level of the cascade: it filters by product only and prepares the family picker.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Matches on the selected object with Equals, which works because the picker
                    // items come from these same Product strings.
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    lstFamily = filteredActuatorsModel.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null & lstFamily.Count > 0)
                    {
                        // Shows the family level and hides every deeper frame, so frames left open
                        // by an earlier path disappear.
                        Framefamily.IsVisible = true;
                        xFamily.ItemsSource = lstFamily;
                        Frameilluminated.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // The product frame is hidden when there is nothing to choose between.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        if (lstFamily.Count == 1)
                        {
                            // Setting SelectedItem raises SelectedIndexChanged on xFamily, so a
                            // lone family moves straight on to the illumination level.
                            xFamily.SelectedItem = lstFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Second level: it filters by both the family and the current product, so the result does
        /// not depend on filteredActuatorsModel from an earlier call.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredActuatorsModel = lstActuators.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    lstIllminated_NonIlluminated = filteredActuatorsModel.Select(s => s.IlluminatedOrNonIlluminated).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstIllminated_NonIlluminated != null && lstIllminated_NonIlluminated.Count > 0)
                    {
                        xIlluminated.ItemsSource = lstIllminated_NonIlluminated;
                        Frameilluminated.IsVisible = true;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single illumination value is selected automatically, which fires
                        // xIlluminated_SelectedIndexChanged next.
                        if (lstIllminated_NonIlluminated.Count == 1)
                        {
                            xIlluminated.SelectedItem = lstIllminated_NonIlluminated.FirstOrDefault();
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Third level: it reapplies the product and family choices together with the illumination
        /// choice against the full list.
        /// </summary>
        private void xIlluminated_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.IlluminatedOrNonIlluminated.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    // Head values are taken only from records that match all three choices, which
                    // keeps the next picker consistent with the earlier ones.
                    lstHead = filteredActuatorsModel.Select(s => s.Head).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHead != null && lstHead.Count > 0)
                    {
                        xHead.ItemsSource = lstHead;
                        FrameHead.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameColor.IsVisible = false;
                        // With only one head, selecting it triggers xHead_SelectedIndexChanged and
                        // opens the handle level.
                        if (lstHead.Count == 1)
                        {
                            xHead.SelectedItem = lstHead.FirstOrDefault();
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Fourth level: it filters on all four choices and fills the handle picker, hiding the
        /// color, recommendation and detail frames.
        /// </summary>
        private void xHead_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem) && s.Head.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    lstHandle = filteredActuatorsModel.Select(s => s.Handle).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHandle != null && lstHandle.Count > 0)
                    {
                        xHandle.ItemsSource = lstHandle;
                        FrameHandle.IsVisible = true;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone handle is selected automatically, which raises xHandle's
                        // SelectedIndexChanged in turn.
                        if (lstHandle.Count == 1)
                        {
                            xHandle.SelectedItem = lstHandle.FirstOrDefault();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }




        /// <summary>
        /// Control fields are assigned by InitializeComponent; the constructor and handlers use
        /// them directly by name.
        /// </summary>
        private Grid Gridmain;
        private StackLayout mainStack;
        private Frame FrameProduct;
        private Picker xProduct;
        private Frame Framefamily;
        private Picker xFamily;
        private Frame Frameilluminated;
        private Picker xIlluminated;
        private Frame FrameHead;
        private Picker xHead;
        private Frame FrameHandle;
        private Picker xHandle;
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
        /// Builds the page in code. It adds a cart toolbar item, a visible product frame and hidden
        /// option frames, hidden recommendation and detail frames, and an Explore bar showing
        /// lstCount. A hidden AbsoluteLayout popup is added to Gridmain after the content, so it is
        /// drawn on top when shown. The popup holds project and section entries with lookup lists,
        /// a quantity stepper limited to 1–199 and a numeric discount entry. Only the product
        /// picker is data-bound; the others receive ItemsSource from the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Actuators & Push Buttons";

            var CartIcon = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0
            };
            CartIcon.Clicked += CartIcon_Clicked;
            this.ToolbarItems.Add(CartIcon);

            var darkBlue = Color.FromHex("#003F72");
            var lightBlue = Color.FromHex("#0077BD");
            var lightGray = Color.FromHex("#EEEEEE");

            xProduct = new Picker
            {
                TextColor = Color.Black,
                Title = "Select Product"
            };
            xProduct.SetBinding(Picker.ItemsSourceProperty, "lstProduct");
            xProduct.SetBinding(Picker.SelectedItemProperty, "SingleItem");
            xProduct.SelectedIndexChanged += xProduct_SelectedIndexChanged;

            FrameProduct = new Frame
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
                        new Label { TextColor = Color.Black, Text = "Product", FontAttributes = FontAttributes.Bold },
                        xProduct
                    }
                }
            };

            xFamily = new Picker { TextColor = Color.Black, Title = "Select Family" };
            xFamily.SelectedIndexChanged += xFamily_SelectedIndexChanged;
            Framefamily = CreateOptionFrame("Family", xFamily);

            xIlluminated = new Picker { TextColor = Color.Black, Title = "Select Illumination/Non-Illumination" };
            xIlluminated.SelectedIndexChanged += xIlluminated_SelectedIndexChanged;
            Frameilluminated = CreateOptionFrame("Illumination/Non-Illumination", xIlluminated);

            xHead = new Picker { TextColor = Color.Black, Title = "Select Head" };
            xHead.SelectedIndexChanged += xHead_SelectedIndexChanged;
            FrameHead = CreateOptionFrame("Head", xHead);

            xHandle = new Picker { TextColor = Color.Black, Title = "Select Handle" };
            xHandle.SelectedIndexChanged += xHandle_SelectedIndexChanged;
            FrameHandle = CreateOptionFrame("Handle", xHandle);

            xColor = new Picker { TextColor = Color.Black, Title = "Select Color" };
            xColor.SelectedIndexChanged += xColor_SelectedIndexChanged;
            FrameColor = CreateOptionFrame("Color", xColor);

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
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                }
            };

            xCATNO = CreateValueLabel();
            xDescription = CreateValueLabel();
            xMRP = CreateValueLabel();
            xFeatures = CreateValueLabel();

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
                                    Children = { CreateCaptionLabel("CATNO: "), xCATNO }
                                },
                                new StackLayout
                                {
                                    Children = { CreateCaptionLabel("Description: "), xDescription }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    HorizontalOptions = LayoutOptions.Start,
                                    Children = { CreateCaptionLabel("MRP: "), xMRP }
                                },
                                new StackLayout
                                {
                                    Children = { CreateCaptionLabel("Features: "), xFeatures }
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
                            BackgroundColor = darkBlue,
                            CornerRadius = 15,
                            Padding = new Thickness(10),
                            Content = new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                Children =
                                {
                                    FrameProduct,
                                    Framefamily,
                                    Frameilluminated,
                                    FrameHead,
                                    FrameHandle,
                                    FrameColor,
                                    xRecommedProduct,
                                    FrameMCD
                                }
                            }
                        }
                    }
                }
            };

            lstCount = new Label
            {
                TextColor = Color.Black,
                BackgroundColor = lightGray,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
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
                BackgroundColor = lightBlue,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Explore",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };
            lstCount.PropertyChanged += lstCount_PropertyChanged;

            var exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exploreTap.Tapped += OnStackGestureExploreTapped;

            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = lightBlue,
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
            StackSubmit.GestureRecognizers.Add(exploreTap);

            var contentGrid = new Grid
            {
                Children =
                {
                    new StackLayout
                    {
                        Children = { mainStack, StackSubmit }
                    }
                }
            };

            ProjectSelectEntry = new Entry
            {
                Placeholder = "Select Project",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;

            errorProjectSelectEntry = CreateErrorLabel();

            ProjectNameList = CreateLookupList();
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

            SelectSectionEntry = new Entry
            {
                Placeholder = "Select Section",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;

            errorSelectionSelectEntry = CreateErrorLabel();

            SectionNameList = CreateLookupList();
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;

            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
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
                BackgroundColor = lightBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;

            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = lightBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnCancel.Clicked += btnCancel_Clicked;

            var popupStack = new StackLayout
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
                                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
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
            };

            FramePopup = new Frame
            {
                Padding = new Thickness(6),
                OutlineColor = Color.Black,
                BackgroundColor = Color.White,
                Content = new ScrollView { Content = popupStack }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            var overlay = new BoxView
            {
                Color = Color.Black,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLay.Children.Add(overlay);
            AbsoluteLay.Children.Add(new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Content = FramePopup
            });

            Gridmain = new Grid();
            Gridmain.Children.Add(contentGrid);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Each option level starts hidden; a handler reveals it once the level above has values.
        /// </summary>
        private static Frame CreateOptionFrame(string header, Picker picker)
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
                        new Label { Text = header, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
                        picker
                    }
                }
            };
        }

        /// <summary>
        /// Bold small caption placed before each product detail value.
        /// </summary>
        private static Label CreateCaptionLabel(string text)
        {
            return new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            };
        }

        /// <summary>
        /// Value label for a product detail field; it starts with no text.
        /// </summary>
        private static Label CreateValueLabel()
        {
            return new Label
            {
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
        }

        /// <summary>
        /// Red validation label that starts hidden.
        /// </summary>
        private static Label CreateErrorLabel()
        {
            return new Label
            {
                TextColor = Color.Red,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
        }

        /// <summary>
        /// Hidden lookup list used under the project and section entries; its ItemsSource is
        /// assigned in the constructor.
        /// </summary>
        private static ListView CreateLookupList()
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
    }
}
