// The code layout of ControlGear_AccView: fields and InitializeComponent copied from
// ControlGear_AccView.CadTabsRepeat.cs (lines 19-61, 67-534), which stays out of the build with another app's page.
using System;
using Xamarin.Forms;

namespace CyleRa.View.Selection.ControlGear
{
    public partial class ControlGear_AccView : ContentPage
    {

        /// <summary>
        /// Builds the accessory selection page in code: a column of picker cards, a product details
        /// card, an Explore bar and a hidden add-to-cart popup. Only the Groups card starts
        /// visible, and its picker binds to lststrGroups and SingleItem on the binding context. The
        /// other cards and the details start hidden, and every picker reports changes to this
        /// class's handlers. The fields keep the controls that those handlers read and show.
        /// </summary>
        private Grid Gridmain;
        private StackLayout mainStack;
        private Frame FrameGroups;
        private Picker xGroups;
        private Frame FrameSubFamily;
        private Picker xSubFamily;
        private Frame FrameProduct;
        private Picker xProduct;
        private Frame FrameTypeOfAcc;
        private Picker xTypeOfAcc;
        private Frame FrameTypeOfMounting;
        private Picker xTypeOfMonting;
        private Frame FrameControlGearFrame;
        private Picker xFrame;
        private Frame FrameCoilVoltage;
        private Picker xCoilVoltage;
        private Frame FrameADDOnCombinations;
        private Picker xADDOnCombinations;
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
        /// Creates every control that the fields refer to, so it must run before any handler uses
        /// them. AbsoluteLay is added to Gridmain after the page grid, so the popup draws on top
        /// once it is made visible. The stepper starts at 1 to match QuantityLabel's text and stays
        /// between 1 and 199.
        /// </summary>
        private void InitializeComponent()
        {
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            Color darkBlue = Color.FromHex("#003F72");
            Color lightBlue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");

            Title = "Controlgear Accessories";

            var cartToolbarItem = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                IconImageSource = "CartTab",
                Text = "Cart",
                Priority = 0
            };
            cartToolbarItem.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartToolbarItem);

            // Groups
            xGroups = new Picker { TextColor = Color.Black, Title = "Select Groups" };
            xGroups.SetBinding(Picker.ItemsSourceProperty, "lststrGroups");
            xGroups.SetBinding(Picker.SelectedItemProperty, "SingleItem");
            xGroups.SelectedIndexChanged += xGroups_SelectedIndexChanged;
            var groupsStack = new StackLayout { Orientation = StackOrientation.Vertical };
            groupsStack.Children.Add(new Label { TextColor = Color.Black, Text = "Groups", FontAttributes = FontAttributes.Bold });
            groupsStack.Children.Add(xGroups);
            FrameGroups = new Frame
            {
                IsVisible = true,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = groupsStack
            };

            // Sub Family
            xSubFamily = new Picker { TextColor = Color.Black, Title = "Select Sub Family" };
            xSubFamily.SelectedIndexChanged += xSubFamily_SelectedIndexChanged;
            var subFamilyStack = new StackLayout { Orientation = StackOrientation.Vertical };
            subFamilyStack.Children.Add(new Label { Text = "Sub Family", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            subFamilyStack.Children.Add(xSubFamily);
            FrameSubFamily = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = subFamilyStack
            };

            // Product
            xProduct = new Picker { TextColor = Color.Black, Title = "Select Product" };
            xProduct.SelectedIndexChanged += xProduct_SelectedIndexChanged;
            var productStack = new StackLayout { Orientation = StackOrientation.Vertical };
            productStack.Children.Add(new Label { Text = "Product", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            productStack.Children.Add(xProduct);
            FrameProduct = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = productStack
            };

            // Type Of Acc
            xTypeOfAcc = new Picker { TextColor = Color.Black, Title = "Select Type Of Acc" };
            xTypeOfAcc.SelectedIndexChanged += xTypeOfAcc_SelectedIndexChanged;
            var typeOfAccStack = new StackLayout { Orientation = StackOrientation.Vertical };
            typeOfAccStack.Children.Add(new Label { Text = "Type Of Acc", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            typeOfAccStack.Children.Add(xTypeOfAcc);
            FrameTypeOfAcc = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = typeOfAccStack
            };

            // Type Of Mounting
            xTypeOfMonting = new Picker { TextColor = Color.Black, Title = "Select Type Of Monting" };
            xTypeOfMonting.SelectedIndexChanged += xTypeOfMonting_SelectedIndexChanged;
            var typeOfMountingStack = new StackLayout { Orientation = StackOrientation.Vertical };
            typeOfMountingStack.Children.Add(new Label { Text = "Type Of Monting", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            typeOfMountingStack.Children.Add(xTypeOfMonting);
            FrameTypeOfMounting = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = typeOfMountingStack
            };

            // Frame
            xFrame = new Picker { TextColor = Color.Black, Title = "Select Frame" };
            xFrame.SelectedIndexChanged += xFrame_SelectedIndexChanged;
            var frameStack = new StackLayout { Orientation = StackOrientation.Vertical };
            frameStack.Children.Add(new Label { Text = "Frame", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            frameStack.Children.Add(xFrame);
            FrameControlGearFrame = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = frameStack
            };

            // Coil Voltage
            xCoilVoltage = new Picker { TextColor = Color.Black, Title = "Select Coil Voltage" };
            xCoilVoltage.SelectedIndexChanged += xCoilVoltage_SelectedIndexChanged;
            var coilVoltageStack = new StackLayout { Orientation = StackOrientation.Vertical };
            coilVoltageStack.Children.Add(new Label { Text = "Coil Voltage", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            coilVoltageStack.Children.Add(xCoilVoltage);
            FrameCoilVoltage = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = coilVoltageStack
            };

            // ADD On Combinations
            xADDOnCombinations = new Picker { TextColor = Color.Black, Title = "Select ADD On Combinations" };
            xADDOnCombinations.SelectedIndexChanged += xADDOnCombinations_SelectedIndexChanged;
            var addOnStack = new StackLayout { Orientation = StackOrientation.Vertical };
            addOnStack.Children.Add(new Label { Text = "ADD On Combinations", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            addOnStack.Children.Add(xADDOnCombinations);
            FrameADDOnCombinations = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = addOnStack
            };

            // Recommended product
            xRecommedProduct = new Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 5,
                IsVisible = false,
                BorderColor = Color.White,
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

            // Product details
            xCATNO = new Label { FontSize = smallSize, TextColor = Color.Black };
            var catNoStack = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start };
            catNoStack.Children.Add(new Label { Text = "CATNO: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            catNoStack.Children.Add(xCATNO);

            xDescription = new Label { TextColor = Color.Black, FontSize = smallSize };
            var descriptionStack = new StackLayout();
            descriptionStack.Children.Add(new Label { Text = "Description: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            descriptionStack.Children.Add(xDescription);

            xMRP = new Label { TextColor = Color.Black, FontSize = smallSize };
            var mrpStack = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start };
            mrpStack.Children.Add(new Label { Text = "MRP: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            mrpStack.Children.Add(xMRP);

            xFeatures = new Label { TextColor = Color.Black, FontSize = smallSize };
            var featuresStack = new StackLayout();
            featuresStack.Children.Add(new Label { Text = "Features: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            featuresStack.Children.Add(xFeatures);

            var detailsStack = new StackLayout { Orientation = StackOrientation.Vertical };
            detailsStack.Children.Add(catNoStack);
            detailsStack.Children.Add(descriptionStack);
            detailsStack.Children.Add(mrpStack);
            detailsStack.Children.Add(featuresStack);

            var detailsOuterStack = new StackLayout { Orientation = StackOrientation.Vertical };
            detailsOuterStack.Children.Add(detailsStack);

            FrameMCD = new Frame
            {
                IsVisible = false,
                Padding = 5,
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 20),
                Content = detailsOuterStack
            };

            var selectionStack = new StackLayout { Orientation = StackOrientation.Vertical };
            selectionStack.Children.Add(FrameGroups);
            selectionStack.Children.Add(FrameSubFamily);
            selectionStack.Children.Add(FrameProduct);
            selectionStack.Children.Add(FrameTypeOfAcc);
            selectionStack.Children.Add(FrameTypeOfMounting);
            selectionStack.Children.Add(FrameControlGearFrame);
            selectionStack.Children.Add(FrameCoilVoltage);
            selectionStack.Children.Add(FrameADDOnCombinations);
            selectionStack.Children.Add(xRecommedProduct);
            selectionStack.Children.Add(FrameMCD);

            var selectionFrame = new Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 15,
                Padding = 10,
                Content = selectionStack
            };

            mainStack = new StackLayout { Margin = new Thickness(10, 10, 10, 5) };
            mainStack.Children.Add(new ScrollView { Content = selectionFrame });

            // Explore bar
            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = 0,
                Margin = 0,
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
                Padding = 0,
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

            var pageStack = new StackLayout();
            pageStack.Children.Add(mainStack);
            pageStack.Children.Add(StackSubmit);

            var pageGrid = new Grid();
            pageGrid.Children.Add(pageStack);

            // Add to cart popup
            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = 20,
                Padding = 0,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var popupShade = new BoxView
            {
                Color = Color.Black,
                HeightRequest = 10,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(popupShade, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupShade, AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(popupShade);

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
                Margin = 5
            };
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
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
                Margin = 5
            };
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            popupStack.Children.Add(SectionNameList);

            var quantityStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = 10,
                Padding = 5
            };
            var quantityLabelStack = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start };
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
            discountStack.Children.Add(new Label { Text = "Discount Requested :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 15 });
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
                Padding = 6,
                BorderColor = Color.Black,
                BackgroundColor = Color.White,
                Content = new ScrollView { Content = popupStack }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLay.Children.Add(FramePopup);

            Gridmain = new Grid();
            Gridmain.Children.Add(pageGrid);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }
    }
}
