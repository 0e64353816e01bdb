/*
 * Lets the user narrow a catalogue of spares through a chain of pickers: product, family, sub
 * family, spare, then relay range. The constructor loads every spare once into lstSparesModel,
 * fills the product picker and, when the cart already has entries, fills the popup's project and
 * section lists. Each picker handler filters the full list again using its own choice and the
 * choices above it. It then stores the result in filteredSparesModel, shows the count, fills the
 * next picker and hides the frames further down. When a level has only one option, it is selected
 * in code, which fires the next handler, so single-option levels cascade without a tap. The whole
 * layout is built in code by InitializeComponent, which must run before anything touches the
 * controls.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SparesView : ContentPage
    {

        /// <summary>
        /// Master list, loaded once in the constructor; every handler filters from this rather than
        /// from filteredSparesModel, so changing an upper picker starts again from the whole set.
        /// </summary>
        public List<SparesModel> lstSparesModel = new List<SparesModel>();

        public List<string> lstProduct { get; set; }
        /// <summary>
        /// Bound to the product picker's SelectedItem and set only when exactly one product exists;
        /// the picker then preselects it, which raises SelectedIndexChanged and starts the cascade.
        /// </summary>
        public string FirstItem { get; set; }

        /// <summary>
        /// Options for the lower pickers, rebuilt by the handler one level above each time its
        /// selection changes.
        /// </summary>
        public List<string> lstFamily { get; set; }
        public List<string> lstSubFamily { get; set; }
        public List<string> lstSpare { get; set; }
        public List<string> lstRelayRange { get; set; }
        public List<string> lstContact { get; set; }
        public List<string> lstVoltage { get; set; }
        /// <summary>
        /// Distinct project and section ids from the price-list selections, merged into the popup
        /// lists below.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        public List<string> lstRange { get; set; }
        /// <summary>
        /// Project and section names shown in the popup lists: cart names first, then price-list
        /// ids, with duplicates removed.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Current subset for the count label; at first it is the same list object as
        /// lstSparesModel, and the handlers replace it with new lists rather than changing it.
        /// </summary>
        public List<SparesModel> filteredSparesModel = new List<SparesModel>();
        public SparesDB objSparesDB = new SparesDB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        public decimal discountValue;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        public SparesView()
        {
            // Must come first: every sizing line below dereferences controls that this call
            // creates.
            InitializeComponent();
            try
            {
                // Sizes are screen fractions; on an 800-unit-high screen the bottom bar gets 56
                // and the popup 400.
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
                lstSparesModel = objSparesDB.GetSparesList().ToList();
                // PadNumbers is only the sort key, so the picker still shows the original strings.
                lstProduct = lstSparesModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstProduct.Count == 1)
                {
                    FirstItem = lstProduct.FirstOrDefault();
                }
                filteredSparesModel = lstSparesModel;
                lstCount.Text = lstSparesModel.Count.ToString();
                // The popup lists get an ItemsSource only when the cart has at least one entry.
                lstcart = objCartDB.GetCartlist().ToList();
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // For example, cart projects A and B plus price-list projects B and C give A,
                    // B and C.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Set last so the bindings read the filled lstProduct and FirstItem; these
                // properties raise no change notification, so later assignments would not reach
                // the picker.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // DeclaringType is used because the current method here is the constructor, so the
                // logged method name is the class name.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Failures are logged and swallowed, so the page still opens with whatever was
                // loaded before the exception.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        // Method to pad numbers with leading zeros
        public static string PadNumbers(string input)
        {
            // Left-pads each run of digits to 10 characters so text order matches numeric order:
            // "R5" becomes "R0000000005" and sorts before "R0000000012". Runs longer than 10
            // digits are left as they are, and a null input makes Regex.Replace throw.
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Each tap pushes a new CartWindow onto the navigation stack.
            Navigation.PushAsync(new CartWindow());
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker has no selection; the handler then does
                // nothing.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters only by product, since this is the top level.
                    filteredSparesModel = lstSparesModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstFamily = filteredSparesModel.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lstFamily;
                        FrameFamily.IsVisible = true;
                    }
                    // Hides every frame below Family so that views from an earlier product choice
                    // do not stay on screen.
                    FrameVoltage.IsVisible = false;
                    FrameRelayRange.IsVisible = false;
                    FrameSubFamily.IsVisible = false;
                    FrameRange.IsVisible = false;
                    FrameContact.IsVisible = false;
                    FrameSpare.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // Selecting in code raises xFamily's SelectedIndexChanged, so a product with
                    // one family moves straight on to sub families.
                    if (lstFamily.Count == 1)
                    {
                        xFamily.SelectedItem = lstFamily.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Product is matched as well, so a family of the same name under another
                    // product is left out.
                    filteredSparesModel = lstSparesModel.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstSubFamily = filteredSparesModel.Select(s => s.Sub_Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstSubFamily != null && lstSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lstSubFamily;
                        FrameSubFamily.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameRelayRange.IsVisible = false;
                        FrameRange.IsVisible = false;
                        FrameContact.IsVisible = false;
                        FrameSpare.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // As above, a single sub family is picked in code and its handler runs
                        // next.
                        if (lstSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lstSubFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Matches all three levels above, again reading the upper choices from the
                    // pickers themselves.
                    filteredSparesModel = lstSparesModel.Where(s => s.Sub_Family.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstSpare = filteredSparesModel.Select(s => s.Spare).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstSpare != null && lstSpare.Count > 0)
                    {
                        xSpare.ItemsSource = lstSpare;
                        FrameSpare.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameRelayRange.IsVisible = false;
                        FrameRange.IsVisible = false;
                        FrameContact.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstSpare.Count == 1)
                        {
                            // A single spare is chosen in code, continuing the cascade into relay
                            // ranges.
                            xSpare.SelectedItem = lstSpare.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xSpare_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // This is the narrowest filter here; all four picker choices must match.
                    filteredSparesModel = lstSparesModel.Where(s => s.Spare.Equals(selectedOption) && s.Sub_Family.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstRelayRange = filteredSparesModel.Select(s => s.Relay_Range).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstRelayRange != null && lstRelayRange.Count > 0)
                    {
                        xRelayRange.ItemsSource = lstRelayRange;
                        FrameRelayRange.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameRange.IsVisible = false;
                        FrameContact.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single relay range is picked in code, which fires the relay-range
                        // handler wired up in InitializeComponent.
                        if (lstRelayRange.Count == 1)
                        {
                            xRelayRange.SelectedItem = lstRelayRange.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        // The layout, from SparesView.PrescriptionRepeat.cs (the rest of that piece is another app's page).
        #region Declaration

        private Grid Gridmain;
        /// <summary>
        /// These fields hold the controls InitializeComponent creates; the constructor and handlers
        /// reach them only through these references.
        /// </summary>
        private StackLayout mainStack;
        private Frame FrameProduct;
        private Picker xProduct;
        private Frame FrameFamily;
        private Picker xFamily;
        private Frame FrameSubFamily;
        private Picker xSubFamily;
        private Frame FrameSpare;
        private Picker xSpare;
        private Frame FrameRelayRange;
        private Picker xRelayRange;
        private Frame FrameContact;
        private Picker xContact;
        private Frame FrameVoltage;
        private Picker xVoltage;
        private Frame FrameRange;
        private Picker xRange;
        /// <summary>
        /// Starts hidden, and the handlers hide it again whenever an upper picker changes.
        /// </summary>
        private Frame xRecommedProduct;
        private Frame FrameMCD;
        private Label xCATNO;
        private Label xDescription;
        private Label xMRP;
        private Label xFeatures;
        private StackLayout StackSubmit;
        private Frame exploreCounts;
        /// <summary>
        /// Shows the number of spares matching the current filter, as text.
        /// </summary>
        private Label lstCount;
        private Label LabelText;
        private AbsoluteLayout AbsoluteLay;
        private Frame FramePopup;
        /// <summary>
        /// The project and section entries and their lookup lists belong to the popup inside
        /// AbsoluteLay, which starts hidden.
        /// </summary>
        private Entry ProjectSelectEntry;
        private Label errorProjectSelectEntry;
        private ListView ProjectNameList;
        private Entry SelectSectionEntry;
        private Label errorSelectionSelectEntry;
        private ListView SectionNameList;
        private Label QuantityLabel;
        /// <summary>
        /// Quantity runs from 1 to 199 in steps of 1, starting at 1, matching QuantityLabel's
        /// initial "1".
        /// </summary>
        private Stepper StepperQty;
        /// <summary>
        /// Numeric keyboard for the discount; the error label beneath states the 0 to 100 percent
        /// range.
        /// </summary>
        private Entry xDiscount;
        private Label errorDiscountLabel;
        private Button btnokayAddtoCart;
        private Button btnCancel;

        #endregion

        #region Layout

        /// <summary>
        /// Builds the page layout.
        /// </summary>
        private void InitializeComponent()
        {
            Color darkBlue = Color.FromHex("#003F72");
            Color lightBlue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");
            double smallFont = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumFont = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            Gridmain = new Grid();
            AbsoluteLay = new AbsoluteLayout();
            FramePopup = new Frame();
            ScrollView popupScroll = new ScrollView();
            StackLayout popupStack = new StackLayout();

            Title = "Spares";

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

            xProduct = new Picker();
            xProduct.SetBinding(Picker.ItemsSourceProperty, "lstProduct");
            xProduct.SetBinding(Picker.SelectedItemProperty, "FirstItem");
            xProduct.SelectedIndexChanged += xProduct_SelectedIndexChanged;
            xProduct.TextColor = Color.Black;
            xProduct.Title = "Select Contact";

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

            xFamily = new Picker();
            FrameFamily = CreateFilterFrame("Family", xFamily, "Select Family", xFamily_SelectedIndexChanged);

            xSubFamily = new Picker();
            FrameSubFamily = CreateFilterFrame("Sub Family", xSubFamily, "Select Sub Family", xSubFamily_SelectedIndexChanged);

            xSpare = new Picker();
            FrameSpare = CreateFilterFrame(" Spare", xSpare, "Select Spare", xSpare_SelectedIndexChanged);

            xRelayRange = new Picker();
            FrameRelayRange = CreateFilterFrame("Relay Range", xRelayRange, "Select Relay Range", xRelayRange_SelectedIndexChanged);

            xContact = new Picker();
            FrameContact = CreateFilterFrame("Contact", xContact, "Select Contact", xContact_SelectedIndexChanged);

            xVoltage = new Picker();
            FrameVoltage = CreateFilterFrame("Voltage", xVoltage, "Select Voltage", xVoltage_SelectedIndexChanged);

            xRange = new Picker();
            FrameRange = CreateFilterFrame("Range", xRange, "Select Range", xRange_SelectedIndexChanged);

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
                    FontSize = mediumFont,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                }
            };

            xCATNO = new Label { FontSize = smallFont, TextColor = Color.Black };
            xDescription = new Label { TextColor = Color.Black, FontSize = smallFont };
            xMRP = new Label { TextColor = Color.Black, FontSize = smallFont };
            xFeatures = new Label { TextColor = Color.Black, FontSize = smallFont };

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
                                    Children = { CreateDetailCaption("CATNO: ", smallFont), xCATNO }
                                },
                                new StackLayout
                                {
                                    Children = { CreateDetailCaption("Description: ", smallFont), xDescription }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    HorizontalOptions = LayoutOptions.Start,
                                    Children = { CreateDetailCaption("MRP: ", smallFont), xMRP }
                                },
                                new StackLayout
                                {
                                    Children = { CreateDetailCaption("Features: ", smallFont), xFeatures }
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
                                    FrameFamily,
                                    FrameSubFamily,
                                    FrameSpare,
                                    FrameRelayRange,
                                    FrameContact,
                                    FrameVoltage,
                                    FrameRange,
                                    xRecommedProduct,
                                    FrameMCD
                                }
                            }
                        }
                    }
                }
            };

            exploreCounts = new Frame
            {
                CornerRadius = 5,
                Padding = new Thickness(0),
                BackgroundColor = lightGray
            };

            lstCount = new Label { TextColor = Color.Black, BackgroundColor = lightGray };
            lstCount.FontAttributes = FontAttributes.Bold;
            lstCount.FontSize = mediumFont;
            lstCount.VerticalTextAlignment = TextAlignment.Center;
            lstCount.HorizontalTextAlignment = TextAlignment.Center;
            lstCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            lstCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lstCount.FontFamily = "Regular";
            exploreCounts.Content = lstCount;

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
            TapGestureRecognizer exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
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

            Grid contentGrid = new Grid
            {
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Children = { mainStack, StackSubmit }
                    }
                }
            };
            Gridmain.Children.Add(contentGrid);

            AbsoluteLay.IsVisible = false;
            AbsoluteLay.Margin = new Thickness(20);
            AbsoluteLay.Padding = new Thickness(0);
            AbsoluteLay.HorizontalOptions = LayoutOptions.CenterAndExpand;
            AbsoluteLay.VerticalOptions = LayoutOptions.CenterAndExpand;

            BoxView popupShade = new BoxView
            {
                Color = Color.Black,
                HeightRequest = 10,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(popupShade, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupShade, AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(popupShade);

            FramePopup.Padding = new Thickness(6);
            FramePopup.OutlineColor = Color.Black;
            FramePopup.BackgroundColor = Color.White;
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            popupStack.Orientation = StackOrientation.Vertical;
            popupStack.VerticalOptions = LayoutOptions.CenterAndExpand;
            popupStack.HorizontalOptions = LayoutOptions.FillAndExpand;

            popupStack.Children.Add(new Label
            {
                TextColor = Color.Black,
                Text = "Project Name",
                FontAttributes = FontAttributes.Bold,
                FontSize = 15
            });

            ProjectSelectEntry = new Entry
            {
                Placeholder = "Select Project",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            popupStack.Children.Add(ProjectSelectEntry);

            errorProjectSelectEntry = new Label
            {
                TextColor = Color.Red,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            popupStack.Children.Add(errorProjectSelectEntry);

            ProjectNameList = CreateLookupList();
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            ProjectNameList.ItemTemplate = CreateProjectNameTemplate();
            popupStack.Children.Add(ProjectNameList);

            popupStack.Children.Add(new Label
            {
                TextColor = Color.Black,
                Text = "Section Name",
                FontAttributes = FontAttributes.Bold,
                FontSize = 15
            });

            SelectSectionEntry = new Entry
            {
                Placeholder = "Select Section",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            popupStack.Children.Add(SelectSectionEntry);

            errorSelectionSelectEntry = new Label
            {
                TextColor = Color.Red,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            popupStack.Children.Add(errorSelectionSelectEntry);

            SectionNameList = CreateLookupList();
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            SectionNameList.ItemTemplate = CreateSectionNameTemplate();
            popupStack.Children.Add(SectionNameList);

            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumFont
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
                                FontSize = mediumFont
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

            popupStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new Label
                    {
                        Text = "Discount Requested :",
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.Black,
                        FontSize = 15
                    },
                    xDiscount,
                    errorDiscountLabel
                }
            });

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

            popupStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { btnokayAddtoCart, btnCancel }
            });

            popupScroll.Content = popupStack;
            FramePopup.Content = popupScroll;
            AbsoluteLay.Children.Add(FramePopup);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Creates a hidden frame holding a caption and a filter picker.
        /// </summary>
        private static Frame CreateFilterFrame(string caption, Picker picker, string pickerTitle, EventHandler selectedIndexChanged)
        {
            // Configures the picker that is passed in; each call adds the handler once, so calling
            // again with the same picker would subscribe it twice.
            picker.TextColor = Color.Black;
            picker.Title = pickerTitle;
            picker.SelectedIndexChanged += selectedIndexChanged;

            // Frames start hidden; the handler one level above reveals each frame once its picker
            // has options.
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

        /// <summary>
        /// Creates a bold caption label for the product details.
        /// </summary>
        private static Label CreateDetailCaption(string text, double fontSize)
        {
            // Used for the bold captions beside the detail labels in FrameMCD.
            return new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = fontSize,
                FontAttributes = FontAttributes.Bold
            };
        }

        /// <summary>
        /// Creates a hidden lookup list for the popup.
        /// </summary>
        private static ListView CreateLookupList()
        {
            // Lists start hidden, and the constructor later sets their height to half the screen.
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
    }
}
