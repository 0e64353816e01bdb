/*
 * Builds the Power Contactors page entirely in code. It lays out a column of filter pickers inside
 * white frames, a hidden recommended product card, an Explore bar at the bottom, and a hidden add
 * to cart popup. The popup's AbsoluteLayout is added to Gridmain after the page content, so it
 * draws above it once shown. The fields below stay null until InitializeComponent assigns them, so
 * it must run before any event handler touches them.
 */
using System;
using Xamarin.Forms;

namespace CyleRa.View.Selection.ControlGear.Contactors
{
    public partial class PowerContactorsView : ContentPage
    {
        /// <summary>
        /// The only picker given bindings, to lststrGroups and SingleItem on the BindingContext;
        /// the other pickers get no ItemsSource here.
        /// </summary>
        Picker xGroups;
        Picker xPole;
        Picker xAmpere_Rating;
        Picker xAC_DC;
        Picker xCoilVoltage;
        Picker xSubFamily;
        Picker xAuxContacts;
        /// <summary>
        /// Created visible, while every other filter frame comes hidden from CreateFilterFrame.
        /// </summary>
        Frame FrameGroups;
        Frame FramePole;
        Frame FrameAmpere_Rating;
        Frame FrameAC_DC;
        Frame FrameCoilVoltage;
        Frame FrameSubFamily;
        Frame FrameAuxContacts;
        Frame xRecommedProduct;
        Frame FrameMCD;
        Frame exploreCounts;
        Frame FramePopup;
        Label xCATNO;
        Label xDescription;
        Label xMRP;
        Label xFeatures;
        Label lstCount;
        Label LabelText;
        Label QuantityLabel;
        Label errorProjectSelectEntry;
        Label errorSelectionSelectEntry;
        Label errorDiscountLabel;
        StackLayout mainStack;
        StackLayout StackSubmit;
        Entry ProjectSelectEntry;
        Entry SelectSectionEntry;
        Entry xDiscount;
        ListView ProjectNameList;
        ListView SectionNameList;
        /// <summary>
        /// Limited to 1 through 199 in steps of 1, starting at 1 to match QuantityLabel's initial
        /// text.
        /// </summary>
        Stepper StepperQty;
        Button btnokayAddtoCart;
        Button btnCancel;
        /// <summary>
        /// Popup overlay, created hidden; setting IsVisible shows the dim box and the centred popup
        /// frame together.
        /// </summary>
        AbsoluteLayout AbsoluteLay;
        Grid Gridmain;

        #region InitializeComponent
        /// <summary>
        /// Builds the page layout: the filter pickers, the recommended product card, the explore bar and the add to cart popup.
        /// </summary>
        private void InitializeComponent()
        {
            Color darkBlue = Color.FromHex("#003F72");
            Color lightBlue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            Title = "Power Contactors";

            #region Toolbar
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
            #endregion

            #region Filters
            var filterStack = new StackLayout { Orientation = StackOrientation.Vertical };

            var groupsStack = new StackLayout { Orientation = StackOrientation.Vertical };
            groupsStack.Children.Add(new Label
            {
                TextColor = Color.Black,
                Text = "Groups",
                FontAttributes = FontAttributes.Bold
            });
            xGroups = new Picker();
            xGroups.SetBinding(Picker.ItemsSourceProperty, "lststrGroups");
            xGroups.SetBinding(Picker.SelectedItemProperty, "SingleItem");
            xGroups.SelectedIndexChanged += xGroups_SelectedIndexChanged;
            xGroups.TextColor = Color.Black;
            xGroups.Title = "Select Groups";
            groupsStack.Children.Add(xGroups);
            FrameGroups = new Frame
            {
                IsVisible = true,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = groupsStack
            };
            filterStack.Children.Add(FrameGroups);

            xPole = new Picker { TextColor = Color.Black, Title = "Select Pole" };
            xPole.SelectedIndexChanged += xPole_SelectedIndexChanged;
            FramePole = CreateFilterFrame("Pole", xPole);
            filterStack.Children.Add(FramePole);

            xAmpere_Rating = new Picker { TextColor = Color.Black, Title = "Select Ampere Rating" };
            xAmpere_Rating.SelectedIndexChanged += xAmpere_Rating_SelectedIndexChanged;
            FrameAmpere_Rating = CreateFilterFrame("Ampere Rating", xAmpere_Rating);
            filterStack.Children.Add(FrameAmpere_Rating);

            xAC_DC = new Picker { TextColor = Color.Black, Title = "Select AC/DC" };
            xAC_DC.SelectedIndexChanged += xAC_DC_SelectedIndexChanged;
            FrameAC_DC = CreateFilterFrame("Relay AC/DC", xAC_DC);
            filterStack.Children.Add(FrameAC_DC);

            xCoilVoltage = new Picker { TextColor = Color.Black, Title = "Select Type" };
            xCoilVoltage.SelectedIndexChanged += xCoilVoltage_SelectedIndexChanged;
            FrameCoilVoltage = CreateFilterFrame("Coil Voltage", xCoilVoltage);
            filterStack.Children.Add(FrameCoilVoltage);

            xSubFamily = new Picker { TextColor = Color.Black, Title = "Select Sub Family" };
            xSubFamily.SelectedIndexChanged += xSubFamily_SelectedIndexChanged;
            FrameSubFamily = CreateFilterFrame("Sub Family", xSubFamily);
            filterStack.Children.Add(FrameSubFamily);

            xAuxContacts = new Picker { TextColor = Color.Black, Title = "Select Auxiliary Contacts" };
            xAuxContacts.SelectedIndexChanged += xAuxContacts_SelectedIndexChanged;
            FrameAuxContacts = CreateFilterFrame("Auxiliary Contacts", xAuxContacts);
            filterStack.Children.Add(FrameAuxContacts);
            #endregion

            #region Recommended Product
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
            filterStack.Children.Add(xRecommedProduct);

            var catnoStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start
            };
            catnoStack.Children.Add(new Label { Text = "CATNO: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xCATNO = new Label { FontSize = smallSize, TextColor = Color.Black };
            catnoStack.Children.Add(xCATNO);

            var descriptionStack = new StackLayout();
            descriptionStack.Children.Add(new Label { Text = "Description: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xDescription = new Label { TextColor = Color.Black, FontSize = smallSize };
            descriptionStack.Children.Add(xDescription);

            var mrpStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start
            };
            mrpStack.Children.Add(new Label { Text = "MRP: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xMRP = new Label { TextColor = Color.Black, FontSize = smallSize };
            mrpStack.Children.Add(xMRP);

            var featuresStack = new StackLayout();
            featuresStack.Children.Add(new Label { Text = "Features: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xFeatures = new Label { TextColor = Color.Black, FontSize = smallSize };
            featuresStack.Children.Add(xFeatures);

            var productDetailsStack = new StackLayout { Orientation = StackOrientation.Vertical };
            productDetailsStack.Children.Add(catnoStack);
            productDetailsStack.Children.Add(descriptionStack);
            productDetailsStack.Children.Add(mrpStack);
            productDetailsStack.Children.Add(featuresStack);

            var productStack = new StackLayout { Orientation = StackOrientation.Vertical };
            productStack.Children.Add(productDetailsStack);

            FrameMCD = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 20),
                Content = productStack
            };
            filterStack.Children.Add(FrameMCD);
            #endregion

            var filterFrame = new Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 15,
                Padding = new Thickness(10),
                Content = filterStack
            };

            mainStack = new StackLayout { Margin = new Thickness(10, 10, 10, 5) };
            mainStack.Children.Add(new ScrollView { Content = filterFrame });

            #region Explore
            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = lightBlue,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exploreTap.Tapped += OnStackGestureExploreTapped;
            StackSubmit.GestureRecognizers.Add(exploreTap);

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
            StackSubmit.Children.Add(exploreCounts);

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
            StackSubmit.Children.Add(LabelText);
            lstCount.PropertyChanged += lstCount_PropertyChanged;

            StackSubmit.Children.Add(new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = lightGray
            });
            #endregion

            var pageStack = new StackLayout();
            pageStack.Children.Add(mainStack);
            pageStack.Children.Add(StackSubmit);

            var pageGrid = new Grid();
            pageGrid.Children.Add(pageStack);

            #region Add to Cart Popup
            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var overlayBox = new BoxView
            {
                Color = Color.Black,
                HeightRequest = 10,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(overlayBox, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(overlayBox, AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(overlayBox);

            var popupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            popupStack.Children.Add(new Label { TextColor = Color.Black, Text = "Project Name", FontAttributes = FontAttributes.Bold, FontSize = 15 });
            ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            popupStack.Children.Add(ProjectSelectEntry);
            errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            popupStack.Children.Add(errorProjectSelectEntry);
            ProjectNameList = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5)
            };
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            ProjectNameList.ItemTemplate = ProjectNameItemTemplate;
            popupStack.Children.Add(ProjectNameList);

            popupStack.Children.Add(new Label { TextColor = Color.Black, Text = "Section Name", FontAttributes = FontAttributes.Bold, FontSize = 15 });
            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            popupStack.Children.Add(SelectSectionEntry);
            errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            popupStack.Children.Add(errorSelectionSelectEntry);
            SectionNameList = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5)
            };
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            SectionNameList.ItemTemplate = SectionNameItemTemplate;
            popupStack.Children.Add(SectionNameList);

            var quantityStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10),
                Padding = new Thickness(5)
            };
            var quantityLabelStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start
            };
            quantityLabelStack.Children.Add(new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "Qty: ",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize
            });
            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize
            };
            quantityLabelStack.Children.Add(QuantityLabel);
            quantityStack.Children.Add(quantityLabelStack);

            var stepperStack = new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand };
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
            stepperStack.Children.Add(StepperQty);
            quantityStack.Children.Add(stepperStack);
            popupStack.Children.Add(quantityStack);

            var discountStack = new StackLayout { Orientation = StackOrientation.Vertical };
            discountStack.Children.Add(new Label
            {
                Text = "Discount Requested :",
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = 15
            });
            xDiscount = new Entry { Placeholder = "Enter Discount(%)", Keyboard = Keyboard.Numeric };
            xDiscount.TextChanged += xDiscount_TextChanged;
            discountStack.Children.Add(xDiscount);
            errorDiscountLabel = new Label
            {
                Text = "Discount should be in between 0-100%",
                IsVisible = false,
                BackgroundColor = Color.Red,
                FontAttributes = FontAttributes.Bold
            };
            discountStack.Children.Add(errorDiscountLabel);
            popupStack.Children.Add(discountStack);

            var buttonStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            btnokayAddtoCart = new Button
            {
                Text = "Ok",
                BackgroundColor = lightBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            buttonStack.Children.Add(btnokayAddtoCart);
            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = lightBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnCancel.Clicked += btnCancel_Clicked;
            buttonStack.Children.Add(btnCancel);
            popupStack.Children.Add(buttonStack);

            FramePopup = new Frame
            {
                Padding = new Thickness(6),
                OutlineColor = Color.Black,
                BackgroundColor = Color.White,
                Content = new ScrollView { Content = popupStack }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLay.Children.Add(FramePopup);
            #endregion

            Gridmain = new Grid();
            Gridmain.Children.Add(pageGrid);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }
        #endregion

        #region CreateFilterFrame
        /// <summary>
        /// Creates a hidden white frame holding a bold caption and its filter picker.
        /// </summary>
        private static Frame CreateFilterFrame(string caption, Picker picker)
        {
            // Each call builds a new label, stack and frame, so the six filter pickers end up in
            // six separate frames.
            var stack = new StackLayout { Orientation = StackOrientation.Vertical };
            // Added first so the caption sits above the picker.
            stack.Children.Add(new Label
            {
                Text = caption,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            });
            // The picker becomes a child of this stack, so pass one not already placed in another
            // layout.
            stack.Children.Add(picker);

            // Starts hidden, unlike the Groups frame built visible in InitializeComponent, so each
            // filter stays out of view until something sets IsVisible.
            return new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = stack
            };
        }
        #endregion
    }
}
