using System.Linq;
using CyleRa.Helpers;
using CyleRa.Model;
using CyleRa.View.Products;
using CyleRa.ViewModel;
using CyleRa.ViewModels;
using CyleRa.ViewModels.Selection.Panel_ACC.SupplyMonitoringViewModel;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    public partial class VoltageMonitoringView : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Layout must exist before any handler runs, since every field is assigned in
        /// InitializeComponent.
        /// </summary>
        public VoltageMonitoringView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole page in code; only the product picker starts visible and bound to the
        /// view model, the later dropdown frames and the recommendation start hidden.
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
            lstCount.PropertyChanged += lstCount_PropertyChanged;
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
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(FramePopup, new Xamarin.Forms.Rectangle(0.5, 0.5, -1, -1));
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
            ProjectNameList.ItemTemplate = new Xamarin.Forms.DataTemplate(CreateProjectNameCell);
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
            SectionNameList.ItemTemplate = new Xamarin.Forms.DataTemplate(CreateSectionNameCell);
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
    }
}
