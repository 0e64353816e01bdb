/*
 * Builds the whole search page in code. A header holds a no-connection notice, a search bar with a
 * filter icon, and a count label. Below it sit a three-column product grid and a hidden plain
 * list. Over these, a root grid stacks a hidden add-to-cart popup and a visible search-options
 * popup. Events go to handlers defined elsewhere in the class.
 */
using DLToolkit.Forms.Controls;
using CyleRa.CommonUtlity;
using Xamarin.Forms;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        Grid MainGrid;
        /// <summary>
        /// Starts hidden. The sync methods show it when a table needs a download while offline.
        /// </summary>
        StackLayout xNoInterConnectionlbl;
        Label xlabelInternetConnection;
        SearchBar xSearchBarProducts;
        Image xFilterIcon;
        ActivityIndicator xIndicator;
        Label xTotalCount;
        /// <summary>
        /// Starts visible, while SearchListitems starts hidden.
        /// </summary>
        FlowListView FlowListviewList;
        ListView SearchListitems;
        /// <summary>
        /// Starts hidden and is added to the root grid after MainGrid, so when shown it covers the
        /// product list.
        /// </summary>
        AbsoluteLayout AbsoluteLayPopup;
        Frame FramePopupCart;
        Entry ProjectSelectEntry;
        Label errorProjectSelectEntry;
        ListView ProjectNameList;
        Entry SelectSectionEntry;
        Label errorSelectionSelectEntry;
        ListView SectionNameList;
        /// <summary>
        /// Starts as "1" to match the initial value of StepperQty.
        /// </summary>
        Label QuantityLabel;
        /// <summary>
        /// Bounded to whole numbers from 1 to 199.
        /// </summary>
        Stepper StepperQty;
        Entry xDiscount;
        Label errorDiscountLabel;
        Button btnokayAddtoCart;
        Button btnCancel;
        /// <summary>
        /// Starts visible and is added last, so the search options popup sits on top when the page
        /// opens.
        /// </summary>
        AbsoluteLayout AbsoluteLay;
        Frame FramePopup;
        /// <summary>
        /// Index 0 is the CATNO search and index 1 is the keyword search.
        /// </summary>
        Picker xSelectsearchType;

        /// <summary>
        /// ------------This method builds the page layout, the add to cart popup and the search options popup
        /// </summary>
        private void InitializeComponent()
        {
            var themeColor = Color.FromHex("#0077BD");

            Resources = new ResourceDictionary();
            Resources.Add("ByteArrayToImage", new ByteArrayToImageSourceConverter());
            Title = "Advance Search";

            var toolbar_cartItem = new ToolbarItem { Name = "MenuItem1", Order = ToolbarItemOrder.Primary, Icon = "CartTab.png", Text = "Cart", Priority = 0 };
            toolbar_cartItem.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(toolbar_cartItem);

            #region search area-------------------

            xlabelInternetConnection = new Label
            {
                Text = "No Internet Connection",
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            xNoInterConnectionlbl = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Black,
                Children = { xlabelInternetConnection }
            };

            xSearchBarProducts = new SearchBar
            {
                Placeholder = "Search",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            xSearchBarProducts.TextChanged += xSearchBarProducts_TextChanged;

            var filterTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            filterTap.Tapped += FilterIcon_Clicked;
            xFilterIcon = new Image
            {
                Source = "ic_filter.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            xFilterIcon.GestureRecognizers.Add(filterTap);

            var searchRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { xSearchBarProducts, xFilterIcon }
            };

            xIndicator = new ActivityIndicator
            {
                IsVisible = false,
                IsRunning = false,
                Color = Color.Black,
                BackgroundColor = Color.Red
            };
            xTotalCount = new Label
            {
                BackgroundColor = themeColor,
                Text = "Total Items:",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var countRow = new StackLayout
            {
                Children = { xIndicator, xTotalCount }
            };

            var headerStack = new StackLayout
            {
                Children = { xNoInterConnectionlbl, searchRow, countRow }
            };

            FlowListviewList = new FlowListView
            {
                BackgroundColor = Color.White,
                FlowColumnCount = 3,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                FlowColumnTemplate = CreateProductItemTemplate()
            };

            SearchListitems = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                IsVisible = false,
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(new ProductItemTemplate { root = this }.LoadDataTemplate)
            };

            var mainStack = new StackLayout
            {
                Children = { headerStack, FlowListviewList, SearchListitems }
            };

            MainGrid = new Grid
            {
                Children = { mainStack }
            };

            #endregion

            #region add to cart popup-------------------

            var projectNameLabel = new Label
            {
                TextColor = Color.Black,
                Text = "Project Name",
                FontAttributes = FontAttributes.Bold,
                FontSize = 15
            };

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

            ProjectNameList = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5),
                ItemTemplate = new DataTemplate(new ProjectNameCellTemplate { root = this }.LoadDataTemplate)
            };
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

            var sectionNameLabel = new Label
            {
                TextColor = Color.Black,
                Text = "Section Name",
                FontAttributes = FontAttributes.Bold,
                FontSize = 15
            };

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

            SectionNameList = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5),
                ItemTemplate = new DataTemplate(new SectionNameCellTemplate { root = this }.LoadDataTemplate)
            };
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;

            var qtyLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "Qty: ",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            var qtyLabelStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                Children = { qtyLabel, QuantityLabel }
            };

            StepperQty = new Stepper
            {
                Value = 1,
                Minimum = 1,
                Maximum = 199,
                Increment = 1,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            StepperQty.ValueChanged += StepperQty_ValueChanged;
            var stepperStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Children = { StepperQty }
            };

            var qtyRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10),
                Padding = new Thickness(5),
                Children = { qtyLabelStack, stepperStack }
            };

            var discountLabel = new Label
            {
                Text = "Discount Requested :",
                FontAttributes = FontAttributes.Bold
            };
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
            var discountStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { discountLabel, xDiscount, errorDiscountLabel }
            };

            btnokayAddtoCart = new Button
            {
                Text = "Ok",
                BackgroundColor = themeColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;

            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = themeColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnCancel.Clicked += btnCancel_Clicked;

            var buttonRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { btnokayAddtoCart, btnCancel }
            };

            var popupCartStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    projectNameLabel,
                    ProjectSelectEntry,
                    errorProjectSelectEntry,
                    ProjectNameList,
                    sectionNameLabel,
                    SelectSectionEntry,
                    errorSelectionSelectEntry,
                    SectionNameList,
                    qtyRow,
                    discountStack,
                    buttonRow
                }
            };

            FramePopupCart = new Frame
            {
                Padding = new Thickness(6),
                OutlineColor = Color.Black,
                BackgroundColor = Color.White,
                Content = new ScrollView { Content = popupCartStack }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopupCart, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopupCart, AbsoluteLayoutFlags.PositionProportional);

            var popupCartBackground = new BoxView
            {
                Color = Color.Black,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(popupCartBackground, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupCartBackground, AbsoluteLayoutFlags.All);

            AbsoluteLayPopup = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLayPopup.Children.Add(popupCartBackground);
            AbsoluteLayPopup.Children.Add(FramePopupCart);

            #endregion

            #region search options popup-------------------

            var searchOptionsLabel = new Label
            {
                Text = "Search Options",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            xSelectsearchType = new Picker
            {
                TextColor = Color.Black,
                Title = "Select Search Type",
                ItemsSource = new[] { "Search by CATNO", "Search by Keyword" }
            };
            xSelectsearchType.SelectedIndexChanged += xSelectsearchType_SelectedIndexChanged;

            FramePopup = new Frame
            {
                Padding = new Thickness(6),
                CornerRadius = 20f,
                OutlineColor = Color.Black,
                HasShadow = true,
                BackgroundColor = Color.White,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children = { searchOptionsLabel, xSelectsearchType }
                }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            var popupBackground = new BoxView
            {
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(popupBackground, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupBackground, AbsoluteLayoutFlags.All);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = true,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLay.Children.Add(popupBackground);
            AbsoluteLay.Children.Add(FramePopup);

            #endregion

            var rootGrid = new Grid();
            rootGrid.Children.Add(MainGrid);
            rootGrid.Children.Add(AbsoluteLayPopup);
            rootGrid.Children.Add(AbsoluteLay);

            Content = rootGrid;
        }
    }
}
