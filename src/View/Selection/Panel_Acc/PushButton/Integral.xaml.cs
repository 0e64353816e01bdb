/*
 * Runs a catalogue picker for one push-button range as a cascade of seven pickers: Product,
 * Family, Illumination, Head, Handle, Color and Contact Arrangement. Each pick filters every row
 * loaded from IngegralDB again, on that pick and the earlier ones, and stores the result in
 * filteredIntegralModel. The handler then fills the next picker and hides the later frames. Its
 * match count is written to lstCount, and lstCount_PropertyChanged turns the bottom bar into Add
 * to Cart when exactly one row matches and Explore otherwise. Explore passes the matches to
 * SharedExploreItems. Add to Cart opens an overlay popup that collects project, section, quantity
 * and discount, then writes a Cart row through CartDB and refreshes the toolbar badge. The layout
 * is built in code by InitializeComponent, which has to run before the constructor sizes and loads
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.PushButton
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Integral : ContentPage
    {
        /// <summary>
        /// Distinct product names from every loaded row. It is bound as the product picker's
        /// ItemsSource once BindingContext is set at the end of the constructor.
        /// </summary>
        public List<string> lstProduct { get; set; }

        public List<string> lstFamily { get; set; }
        public List<string> lstIllminated_NonIlluminated { get; set; }
        public List<string> lstHead { get; set; }
        public List<string> lstHandle { get; set; }
        public List<string> lstColor { get; set; }

        /// <summary>
        /// Set only when there is exactly one product. It is bound to the product picker's
        /// SelectedItem, so applying the binding selects that product and starts the cascade
        /// without a tap.
        /// </summary>
        public string SingleItem { get; set; }

        public List<string> lstContactArragement { get; set; }
        /// <summary>
        /// Every row returned by IngegralDB, loaded once in the constructor. Each picker handler
        /// filters this full list again rather than narrowing the previous result.
        /// </summary>
        public List<IntegralModel> lstIntegralModel = new List<IntegralModel>();
        /// <summary>
        /// Rows that match the current picker selections. Its count drives lstCount and, through
        /// it, whether the bar offers Explore or Add to Cart. It starts as the same list object as
        /// lstIntegralModel, and each handler replaces it rather than editing it.
        /// </summary>
        public List<IntegralModel> filteredIntegralModel = new List<IntegralModel>();
        public IngegralDB objIngegralDB = new IngegralDB();
        /// <summary>
        /// Parsed discount, kept in step with xDiscount by xDiscount_TextChanged. It is 0 when the
        /// entry is empty and -1 when the text is not a number, so ValidateFieldsInput then rejects
        /// it.
        /// </summary>
        public decimal discountValue;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Suggestions for the project entry: project names from cart rows merged with those from
        /// the price-list selections, without duplicates. It stays null when the cart is empty, and
        /// that turns off the entry's filtering.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        public Integral()
        {
            // Creates every control in code. This must run first because the sizing lines below
            // dereference those controls.
            InitializeComponent();
            try
            {

                // Sizes are fractions of the screen. On an 800-unit-tall screen, for example, the
                // bottom bar asks for 56 units and the popup for 400.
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

            lstIntegralModel = objIngegralDB.GetIntegralList().ToList();
            // Sorted by PadNumbers so that numbers inside names compare by value, then
            // deduplicated.
            lstProduct = lstIntegralModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            if (lstProduct.Count == 1)
            {
                SingleItem = lstProduct.FirstOrDefault();
            }

            // Before any selection the whole catalogue counts, so the bar first shows the total
            // number of rows together with Explore.
            filteredIntegralModel = lstIntegralModel;
            lstCount.Text = lstIntegralModel.Count.ToString();


            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestion lists are built only when the cart already has rows. Project and section
            // names from the cart are combined with those from the price-list selections, and each
            // combined list is deduplicated.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);

                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Setting the binding context resolves the product picker's bindings to lstProduct and
            // SingleItem.
            BindingContext = this;
            }
            catch (Exception ex)
            {
                // The error is logged with the page's type name and the exception details. The
                // page stays open, possibly only partly set up.
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        /// <summary>
        /// Left-pads each run of digits to ten characters so that plain string ordering follows
        /// numeric order. "Type 2" becomes "Type 0000000002" and "Type 10" becomes "Type
        /// 0000000010", so 2 sorts before 10. Runs longer than ten digits are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// Opens the cart page on top of this one.
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }

        /// <summary>
        /// First cascade step. It filters by product alone, rebuilds the family options, and hides
        /// every later frame and the product details, so choices left over from an earlier path are
        /// not shown.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();

                    lstFamily = filteredIntegralModel.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        Framefamily.IsVisible = true;
                        xFamily.ItemsSource = lstFamily;
                        Frameilluminated.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With a single product there is nothing to choose, so the product frame
                        // is hidden once families are shown.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }

                        // A lone option is selected automatically. Setting SelectedItem raises
                        // SelectedIndexChanged, so xFamily_SelectedIndexChanged runs next, and the
                        // cascade can advance several steps without user input.
                        if (lstFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lstFamily.FirstOrDefault();
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Filters by the chosen family together with the current product, then offers illumination
        /// options and hides the later frames. The product condition keeps apart families that
        /// share a name across products.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstIllminated_NonIlluminated = filteredIntegralModel.Select(s => s.Illuminated_NonIlluminated).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstIllminated_NonIlluminated != null && lstIllminated_NonIlluminated.Count > 0)
                    {
                        xIlluminated.ItemsSource = lstIllminated_NonIlluminated;
                        Frameilluminated.IsVisible = true;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstIllminated_NonIlluminated.Count == 1)
                        {
                            xIlluminated.SelectedItem = lstIllminated_NonIlluminated.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Same pattern one step deeper: filters on product, family and illumination, then fills
        /// the head picker and auto-selects a lone head.
        /// </summary>
        private void xIlluminated_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Illuminated_NonIlluminated.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstHead = filteredIntegralModel.Select(s => s.Head).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHead != null && lstHead.Count > 0)
                    {
                        xHead.ItemsSource = lstHead;
                        FrameHead.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;

                        if (lstHead.Count == 1)
                        {
                            xHead.SelectedItem = lstHead.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Adds the head to the filter and fills the handle picker. Frames before the handle step
        /// are left as they are.
        /// </summary>
        private void xHead_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Illuminated_NonIlluminated.Equals(xIlluminated.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Head.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstHandle = filteredIntegralModel.Select(s => s.Handle).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHandle != null && lstHandle.Count > 0)
                    {
                        xHandle.ItemsSource = lstHandle;
                        FrameHandle.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;
                        if (lstHandle.Count == 1)
                        {
                            xHandle.SelectedItem = lstHandle.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }






        /// <summary>
        /// Controls created by InitializeComponent and read by the handlers. Each x-prefixed picker
        /// sits inside the Frame declared just before it.
        /// </summary>
        Grid Gridmain;
        StackLayout mainStack;
        Frame FrameProduct;
        Picker xProduct;
        Frame Framefamily;
        Picker xFamily;
        Frame Frameilluminated;
        Picker xIlluminated;
        Frame FrameHead;
        Picker xHead;
        Frame FrameHandle;
        Picker xHandle;
        Frame FrameColor;
        Picker xColor;
        Frame FrameContactArrangement;
        Picker xContactArrangement;
        Frame xRecommedProduct;
        Frame FrameMCD;
        Label xCATNO;
        Label xDescription;
        Label xMRP;
        Label xFeatures;
        StackLayout StackSubmit;
        Frame exploreCounts;
        Label lstCount;
        Label LabelText;
        AbsoluteLayout AbsoluteLay;
        Frame FramePopup;
        Entry ProjectSelectEntry;
        Label errorProjectSelectEntry;
        ListView ProjectNameList;
        Entry SelectSectionEntry;
        Label errorSelectionSelectEntry;
        ListView SectionNameList;
        Label QuantityLabel;
        Stepper StepperQty;
        Entry xDiscount;
        Label errorDiscountLabel;
        Button btnokayAddtoCart;
        Button btnCancel;

        #region Layout
        /// <summary>
        /// Builds the whole page in code. It creates a scrollable stack of picker frames ending
        /// with the banner and details frame, and the bottom count/Explore bar. Gridmain layers the
        /// hidden add-to-cart popup over them. Only the product frame is visible at first. The cart
        /// toolbar item is the only one added, so UpdatSelectionView's ToolbarItems.First() badges
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Entegral";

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

            // selection frames
            xProduct = new Picker();
            xProduct.SetBinding(Picker.ItemsSourceProperty, "lstProduct");
            xProduct.SetBinding(Picker.SelectedItemProperty, "SingleItem");
            FrameProduct = BuildPickerFrame("Product", xProduct, "Select Product", xProduct_SelectedIndexChanged, true);

            xFamily = new Picker();
            Framefamily = BuildPickerFrame("Family", xFamily, "Select Family", xFamily_SelectedIndexChanged, false);
            Framefamily.BackgroundColor = Color.White;

            xIlluminated = new Picker();
            Frameilluminated = BuildPickerFrame("Illumination/Non-Illumination", xIlluminated, "Select Illumination/Non-Illumination", xIlluminated_SelectedIndexChanged, false);
            Frameilluminated.BackgroundColor = Color.White;

            xHead = new Picker();
            FrameHead = BuildPickerFrame("Head", xHead, "Select Head", xHead_SelectedIndexChanged, false);
            FrameHead.BackgroundColor = Color.White;

            xHandle = new Picker();
            FrameHandle = BuildPickerFrame("Handle", xHandle, "Select Handle", xHandle_SelectedIndexChanged, false);
            FrameHandle.BackgroundColor = Color.White;

            xColor = new Picker();
            FrameColor = BuildPickerFrame("Color", xColor, "Select Color", xColor_SelectedIndexChanged, false);
            FrameColor.BackgroundColor = Color.White;

            xContactArrangement = new Picker();
            FrameContactArrangement = BuildPickerFrame("Contact Arrangement", xContactArrangement, "Select Contact Arrangement", xContactArrangement_SelectedIndexChanged, false);
            FrameContactArrangement.BackgroundColor = Color.White;

            xRecommedProduct = new Frame
            {
                BackgroundColor = Color.FromHex("#003F72"),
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

            // product details
            xCATNO = BuildDetailLabel(null, false);
            xDescription = BuildDetailLabel(null, false);
            xMRP = BuildDetailLabel(null, false);
            xFeatures = BuildDetailLabel(null, false);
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
                                    Children = { BuildDetailLabel("CATNO: ", true), xCATNO }
                                },
                                new StackLayout
                                {
                                    Children = { BuildDetailLabel("Description: ", true), xDescription }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    HorizontalOptions = LayoutOptions.Start,
                                    Children = { BuildDetailLabel("MRP: ", true), xMRP }
                                },
                                new StackLayout
                                {
                                    Children = { BuildDetailLabel("Features: ", true), xFeatures }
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
                            BackgroundColor = Color.FromHex("#003F72"),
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
                                    FrameContactArrangement,
                                    xRecommedProduct,
                                    FrameMCD
                                }
                            }
                        }
                    }
                }
            };

            // explore bar
            lstCount = new Label
            {
                TextColor = Color.Black,
                BackgroundColor = Color.FromHex("#EEEEEE"),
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
                BackgroundColor = Color.FromHex("#EEEEEE"),
                Content = lstCount
            };

            LabelText = new Label
            {
                TextColor = Color.White,
                BackgroundColor = Color.FromHex("#0077BD"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Explore",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };

            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.FromHex("#0077BD"),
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
                        BackgroundColor = Color.FromHex("#EEEEEE")
                    }
                }
            };
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            var exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exploreTap.Tapped += OnStackGestureExploreTapped;
            StackSubmit.GestureRecognizers.Add(exploreTap);

            var pageGrid = new Grid();
            pageGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { mainStack, StackSubmit }
            });

            // popup
            ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            errorProjectSelectEntry = BuildErrorLabel();
            ProjectNameList = BuildSearchList(Actuators.CreateNameItemTemplate());
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            errorSelectionSelectEntry = BuildErrorLabel();
            SectionNameList = BuildSearchList(Actuators.CreateNameItemTemplate());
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
                Minimum = 1,
                Maximum = 199,
                Value = 1,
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

            btnokayAddtoCart = BuildPopupButton("Ok");
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            btnCancel = BuildPopupButton("Cancel");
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
                            BuildPopupCaption("Project"),
                            ProjectSelectEntry,
                            errorProjectSelectEntry,
                            ProjectNameList,
                            BuildPopupCaption("Section"),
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
                                Children = { BuildPopupCaption("Discount Required"), xDiscount, errorDiscountLabel }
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

            var popupBackground = new BoxView { Color = Color.Black, BackgroundColor = Color.Red };
            AbsoluteLayout.SetLayoutBounds(popupBackground, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupBackground, AbsoluteLayoutFlags.All);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLay.Children.Add(popupBackground);
            AbsoluteLay.Children.Add(new ScrollView { Orientation = ScrollOrientation.Vertical, Content = FramePopup });

            Gridmain = new Grid();
            Gridmain.Children.Add(pageGrid);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Sets up the picker and hooks selectionChanged before wrapping it in a captioned frame,
        /// so every cascade picker is wired during construction.
        /// </summary>
        Frame BuildPickerFrame(string caption, Picker picker, string title, EventHandler selectionChanged, bool visible)
        {
            picker.TextColor = Color.Black;
            picker.Title = title;
            picker.SelectedIndexChanged += selectionChanged;
            return new Frame
            {
                IsVisible = visible,
                Padding = new Thickness(10, 10, 10, 5),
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

        /// <summary>
        /// With null text it makes an empty value label that
        /// xContactArrangement_SelectedIndexChanged fills later. With text and bold it makes the
        /// fixed caption shown beside that value.
        /// </summary>
        Label BuildDetailLabel(string text, bool bold)
        {
            return new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = bold ? FontAttributes.Bold : FontAttributes.None
            };
        }

        Label BuildPopupCaption(string text)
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
        /// Starts hidden. ValidateFieldsInput sets its message and shows it.
        /// </summary>
        Label BuildErrorLabel()
        {
            return new Label
            {
                TextColor = Color.Red,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
        }

        /// <summary>
        /// Starts hidden. The matching entry's TextChanged handler sets ItemsSource and shows the
        /// list only while there are matches.
        /// </summary>
        ListView BuildSearchList(DataTemplate template)
        {
            return new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5),
                ItemTemplate = template
            };
        }

        Button BuildPopupButton(string text)
        {
            return new Button
            {
                Text = text,
                BackgroundColor = Color.FromHex("#0077BD"),
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }
        #endregion

        /// <summary>
        /// Adds the handle to the filter and fills the color picker, hiding contact arrangement and
        /// the details.
        /// </summary>
        private void xHandle_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Illuminated_NonIlluminated.Equals(xIlluminated.SelectedItem)
                     && s.Head.Equals(xHead.SelectedItem) && s.Handle.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstColor = filteredIntegralModel.Select(s => s.Color).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstColor != null && lstColor.Count > 0)
                    {
                        xColor.ItemsSource = lstColor;
                        FrameColor.IsVisible = true;
                        FrameContactArrangement.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the color to the filter and fills the contact-arrangement picker, the last choice
        /// before a single product can be shown.
        /// </summary>
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Illuminated_NonIlluminated.Equals(xIlluminated.SelectedItem)
                     && s.Head.Equals(xHead.SelectedItem) && s.Handle.Equals(xHandle.SelectedItem) && s.Color.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstContactArragement = filteredIntegralModel.Select(s => s.ContactArrangement).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstContactArragement != null && lstContactArragement.Count > 0)
                    {
                        xContactArrangement.ItemsSource = lstContactArragement;
                        FrameContactArrangement.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstContactArragement.Count == 1)
                        {
                            xContactArrangement.SelectedItem = lstContactArragement.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final step, filtering on all seven selections. When exactly one row matches, it shows
        /// that row's CATNO, description, MRP and features, reveals the recommended banner and
        /// records the view through UserBrowsingData. Any other count hides the details.
        /// </summary>
        private void xContactArrangement_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Illuminated_NonIlluminated.Equals(xIlluminated.SelectedItem)
                     && s.Head.Equals(xHead.SelectedItem) && s.Handle.Equals(xHandle.SelectedItem) && s.Color.Equals(xColor.SelectedItem) && s.ContactArrangement.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    if (filteredIntegralModel.Count == 1)
                    {
                        var item = filteredIntegralModel.FirstOrDefault();
                        xDescription.Text = item.Description;
                        xMRP.Text = item.MRP.ToString();
                        xCATNO.Text = item.CATNO;
                        xFeatures.Text = item.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        UserBrowsingData.FillData(item.CATNO, "Panel Accessories", "Push Buttons", "Entegral");
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The bar's action depends on LabelText, which lstCount_PropertyChanged keeps in step with
        /// the count. Explore sends every filtered row as a Cart object to SharedExploreItems. Add
        /// to Cart opens the popup instead.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstServerCart = new List<Cart>();
                    foreach (var item in filteredIntegralModel)
                    {
                        // Quantity comes from QuantityLabel, which reads "1" unless the stepper
                        // has been changed.
                        lstServerCart.Add(new Cart { CATNO = item.CATNO, Description = item.Description, MRP = item.MRP, Features = item.Features, SubFamily = "Push Buttons", Family = "Panel Accessories", Quantity = Convert.ToInt32(QuantityLabel.Text) });
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstServerCart, "Entegral"));
                }
                else
                {
                    // Shows the overlay, then dims and disables the picker stack so the selection
                    // cannot change while the popup is open.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs on every property change of the count label, not only Text. Only a count of exactly
        /// "1" turns the bar into Add to Cart: "3" gives Explore, "1" gives Add to Cart, "0" gives
        /// Explore.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                LabelText.Text = lstCount.Text == "1" ? "Add to Cart" : "Explore";
            }
        }

        /// <summary>
        /// Case-insensitive substring filter: typing "tow" matches "North Tower". The list shows
        /// only while the entry is not empty and something matches. Each keystroke also hides any
        /// earlier validation error.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                errorProjectSelectEntry.IsVisible = false;
                var lstProjectname = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                ProjectNameList.ItemsSource = lstProjectname;
                ProjectNameList.IsVisible = lstProjectname.Count > 0 && ProjectSelectEntry.Text != "";
            }
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting Text raises TextChanged, which filters again and may show the list, so
            // hiding the list has to come after it.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                errorSelectionSelectEntry.IsVisible = false;
                var lstSectionname = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                SectionNameList.ItemsSource = lstSectionname;
                SectionNameList.IsVisible = lstSectionname.Count > 0 && SelectSectionEntry.Text != "";
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // Setting Text raises TextChanged, which may show the list again, so it is hidden
            // afterwards.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Does nothing until validation passes. An unsaved cart row (status false) with the same
        /// CATNO, project and section counts as a duplicate, and only a toast is shown. Otherwise a
        /// Cart row is written for the filtered result, the popup closes and the badge is
        /// refreshed.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    // Only rows with status false count for the duplicate check, so an item can be
                    // added again once its earlier row has another status.
                    var localCartList = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is opened through Add to Cart, which appears only when the count
                    // is 1, so the filtered list holds the single chosen row here.
                    var objCatNo = filteredIntegralModel.FirstOrDefault().CATNO;
                    if (localCartList.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        Cart _cart = new Cart();
                        foreach (var item in filteredIntegralModel)
                        {
                            _cart.CATNO = item.CATNO;
                            _cart.Description = item.Description;
                            _cart.MRP = item.MRP;
                            _cart.Features = item.Features;
                            _cart.SubFamily = "Push Buttons";
                            _cart.ItemAddedDate = DateTime.Now;
                            _cart.Family = "Panel Accessories";
                            _cart.ProjectName = ProjectSelectEntry.Text;
                            _cart.SectionName = SelectSectionEntry.Text;
                            _cart.IsSavedToServer = false;
                            _cart.status = false;
                            _cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is left unset on the cart row when the entry is empty.
                            // Otherwise validation has already required the text to parse to a
                            // value from 0 up to below 100.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                _cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(_cart);
                        }
                        // Closing the overlay also hides the popup inside it. The picker stack is
                        // enabled again so the user can keep browsing.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        UpdatSelectionView();
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks project, then section, then discount, stopping at the first failure so only that
        /// error is shown. Errors from an earlier attempt are hidden first. The discount must be
        /// from 0 up to but not including 100: 99.5 passes, 100 fails, and unparseable text fails
        /// through its -1 value.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            errorDiscountLabel.IsVisible = false;
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            if (discountValue < 0 || discountValue >= 100)
            {
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Leaves the page with a warning when no rows were loaded. Otherwise it refreshes the cart
        /// badge each time the page appears, for example after returning from the cart.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstIntegralModel == null || lstIntegralModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Entegral", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The badge shows how many cart rows have status false. It is drawn on the first toolbar
        /// item, the cart icon added in InitializeComponent.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartcount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", cartcount), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Closes the popup without saving. The entries, quantity and discount keep their values
        /// for the next time it opens.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// The stepper's limits keep the quantity between 1 and 199 in whole steps. This label text
        /// is what the cart and explore code convert to the quantity.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the error label in step while the user types. The pattern
        /// accepts an optional minus sign, digits and an optional decimal part, so "12", "-5" and
        /// "7.5" parse, while "7." or "abc" set -1. A parsed value below 0 or at least 100 shows
        /// the error.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (Regex.IsMatch(xDiscount.Text, "^-?\\d+(?:\\.\\d+)?$"))
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        errorDiscountLabel.IsVisible = discountValue < 0 || discountValue >= 100;
                    }
                    else
                    {
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
