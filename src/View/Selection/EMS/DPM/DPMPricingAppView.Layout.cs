// The code layout of DPMPricingAppView: fields and InitializeComponent with its builders copied from
// DPMPricingAppView.JetPricingRepeat.cs (lines 81-129, 1708-2099), which stays out of the build with another app's page.
using System;
using Xamarin.Forms;

namespace CyleRa.View.Selection.EMS.DPM
{
    public partial class DPMPricingAppView : ContentPage
    {
        #region PAGE ELEMENTS
        /// <summary>
        /// Gridmain puts AbsoluteLay, the popup, in the same cell as the page grid and adds it
        /// last, so the popup is drawn over the page whenever AbsoluteLay is made visible.
        /// </summary>
        private Grid Gridmain;
        private StackLayout mainStack;
        /// <summary>
        /// xFamily's frame is the only picker frame that starts visible. Its SelectedItem is bound
        /// to FirstItem only after BuildPickerFrame has wired the handler, so a value applied
        /// through that binding reaches xFamily_SelectedIndexChanged.
        /// </summary>
        private Picker xFamily;
        private Frame FrameSubFamily;
        private Picker xSubFamily;
        private Frame FrameDisplay;
        private Picker xDisplay;
        private Frame FrameSeriesName;
        private Picker xSeriesName;
        private Frame FrameClass;
        private Picker xClass;
        private Frame FrameCommunicationPort;
        private Picker xCommunicationPort;
        private Frame FramePulseOutput;
        private Picker xPulseOutput;
        private Frame FrameAnalogInput;
        private Picker xAnalogInput;
        private Frame FrameAnalogOutput;
        private Picker xAnalogOutput;
        private Frame FrameDigitalInput;
        private Picker xDigitalInput;
        private Frame FrameDigitalOutput;
        private Picker xDigitalOutput;
        /// <summary>
        /// xRecommedProduct and FrameMCD both start hidden, and they sit below the pickers inside
        /// the same dark blue selection frame.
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
        /// lstCount sits in the explore bar, and lstCount_PropertyChanged is subscribed to it in
        /// InitializeComponent.
        /// </summary>
        private Label lstCount;
        private Label LabelText;
        private AbsoluteLayout AbsoluteLay;
        /// <summary>
        /// FramePopup is sized to its content and centred at proportional position 0.5, 0.5 within
        /// AbsoluteLay.
        /// </summary>
        private Frame FramePopup;
        private Entry ProjectSelectEntry;
        private Label errorProjectSelectEntry;
        private ListView ProjectNameList;
        private Entry SelectSectionEntry;
        private Label errorSelectionSelectEntry;
        private ListView SectionNameList;
        private Label QuantityLabel;
        /// <summary>
        /// StepperQty runs from 1 to 199 in steps of 1 and starts at 1, the same value as
        /// QuantityLabel's initial text.
        /// </summary>
        private Stepper StepperQty;
        private Entry xDiscount;
        private Label errorDiscountLabel;
        private Button btnokayAddtoCart;
        private Button btnCancel;
        #endregion

        #region PAGE LAYOUT
        /// <summary>
        /// Builds the selection pickers, the product details, the explore bar and the add to cart popup.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "DPM";

            var cartIcon = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0,
            };
            cartIcon.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartIcon);

            double smallFont = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumFont = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            Color darkBlue = Color.FromHex("#003F72");
            Color lightBlue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");

            //Selection pickers
            xFamily = new Picker();
            xSubFamily = new Picker();
            xDisplay = new Picker();
            xSeriesName = new Picker();
            xClass = new Picker();
            xCommunicationPort = new Picker();
            xPulseOutput = new Picker();
            xAnalogInput = new Picker();
            xAnalogOutput = new Picker();
            xDigitalInput = new Picker();
            xDigitalOutput = new Picker();

            xFamily.SetBinding(Picker.ItemsSourceProperty, "lststrFamily");
            var familyFrame = BuildPickerFrame("Family", xFamily, "Select Family", xFamily_SelectedIndexChanged, true, false);
            xFamily.SetBinding(Picker.SelectedItemProperty, "FirstItem");
            FrameSubFamily = BuildPickerFrame("Sub Family", xSubFamily, "Select Sub Family", xSubFamily_SelectedIndexChanged, false, false);
            FrameDisplay = BuildPickerFrame("Display", xDisplay, "Select Display", xDisplay_SelectedIndexChanged, false, true);
            FrameSeriesName = BuildPickerFrame("Series Name", xSeriesName, "Select Series Name", xSeriesName_SelectedIndexChanged, false, true);
            FrameClass = BuildPickerFrame("Class", xClass, "Select Class", xClass_SelectedIndexChanged, false, true);
            FrameCommunicationPort = BuildPickerFrame("Communication Port", xCommunicationPort, "Select Communication Port", xCommunicationPort_SelectedIndexChanged, false, true);
            FramePulseOutput = BuildPickerFrame("Pulse Output", xPulseOutput, "Select Pulse Output", xPulseOutput_SelectedIndexChanged, false, true);
            FrameAnalogInput = BuildPickerFrame("Analog Input", xAnalogInput, "Select Analog Input", xAnalogInput_SelectedIndexChanged, false, true);
            FrameAnalogOutput = BuildPickerFrame("Analog Output", xAnalogOutput, "Select Analog Output", xAnalogOutput_SelectedIndexChanged, false, true);
            FrameDigitalInput = BuildPickerFrame("Digital Input", xDigitalInput, "Select Digital Input", xDigitalInput_SelectedIndexChanged, false, true);
            FrameDigitalOutput = BuildPickerFrame("Digital Output", xDigitalOutput, "Select Digital Output", xDigitalOutput_SelectedIndexChanged, false, true);

            //Recommended product header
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

            //Product details
            xCATNO = new Label();
            xDescription = new Label();
            xMRP = new Label();
            xFeatures = new Label();
            var detailsStack = new StackLayout { Orientation = StackOrientation.Vertical };
            detailsStack.Children.Add(BuildDetailRow("CATNO: ", xCATNO, true, smallFont));
            detailsStack.Children.Add(BuildDetailRow("Description: ", xDescription, false, smallFont));
            detailsStack.Children.Add(BuildDetailRow("MRP: ", xMRP, true, smallFont));
            detailsStack.Children.Add(BuildDetailRow("Features: ", xFeatures, false, smallFont));
            var mcdStack = new StackLayout { Orientation = StackOrientation.Vertical };
            mcdStack.Children.Add(detailsStack);
            FrameMCD = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 20),
                Content = mcdStack
            };

            var selectionStack = new StackLayout { Orientation = StackOrientation.Vertical };
            selectionStack.Children.Add(familyFrame);
            selectionStack.Children.Add(FrameSubFamily);
            selectionStack.Children.Add(FrameDisplay);
            selectionStack.Children.Add(FrameSeriesName);
            selectionStack.Children.Add(FrameClass);
            selectionStack.Children.Add(FrameCommunicationPort);
            selectionStack.Children.Add(FramePulseOutput);
            selectionStack.Children.Add(FrameAnalogInput);
            selectionStack.Children.Add(FrameAnalogOutput);
            selectionStack.Children.Add(FrameDigitalInput);
            selectionStack.Children.Add(FrameDigitalOutput);
            selectionStack.Children.Add(xRecommedProduct);
            selectionStack.Children.Add(FrameMCD);

            var selectionFrame = new Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 15,
                Padding = new Thickness(10),
                Content = selectionStack
            };
            mainStack = new StackLayout { Margin = new Thickness(10, 10, 10, 5) };
            mainStack.Children.Add(new ScrollView { Content = selectionFrame });

            //Explore bar
            lstCount = new Label
            {
                TextColor = Color.Black,
                BackgroundColor = lightGray,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumFont,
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
            var nextArrow = new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = lightGray
            };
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
            StackSubmit.Children.Add(exploreCounts);
            StackSubmit.Children.Add(LabelText);
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            StackSubmit.Children.Add(nextArrow);

            var pageStack = new StackLayout { Orientation = StackOrientation.Vertical };
            pageStack.Children.Add(mainStack);
            pageStack.Children.Add(StackSubmit);
            var pageGrid = new Grid();
            pageGrid.Children.Add(pageStack);

            //Add to cart popup
            ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            ProjectNameList = BuildNameList(ProjectNameList_ItemTapped, ProjectNameCellTemplate());

            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            SectionNameList = BuildNameList(SectionNameList_ItemTapped, SectionNameCellTemplate());

            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumFont
            };
            var quantityCaption = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start };
            quantityCaption.Children.Add(new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "Qty: ",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumFont
            });
            quantityCaption.Children.Add(QuantityLabel);

            StepperQty = new Stepper
            {
                Maximum = 199,
                Minimum = 1,
                Value = 1,
                Increment = 1,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(StepperQty, 0);
            StepperQty.ValueChanged += StepperQty_ValueChanged;
            var stepperStack = new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand };
            stepperStack.Children.Add(StepperQty);

            var quantityStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10),
                Padding = new Thickness(5)
            };
            quantityStack.Children.Add(quantityCaption);
            quantityStack.Children.Add(stepperStack);

            xDiscount = new Entry { Placeholder = "Enter Discount(%)", Keyboard = Keyboard.Numeric };
            xDiscount.TextChanged += xDiscount_TextChanged;
            errorDiscountLabel = new Label
            {
                Text = "Discount should be in between 0-100%",
                IsVisible = false,
                BackgroundColor = Color.Red,
                FontAttributes = FontAttributes.Bold
            };
            var discountStack = new StackLayout { Orientation = StackOrientation.Vertical };
            discountStack.Children.Add(new Label
            {
                Text = "Discount Requested :",
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = 15
            });
            discountStack.Children.Add(xDiscount);
            discountStack.Children.Add(errorDiscountLabel);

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
            var buttonStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            buttonStack.Children.Add(btnokayAddtoCart);
            buttonStack.Children.Add(btnCancel);

            var popupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            popupStack.Children.Add(new Label { TextColor = Color.Black, Text = "Project Name", FontAttributes = FontAttributes.Bold, FontSize = 15 });
            popupStack.Children.Add(ProjectSelectEntry);
            popupStack.Children.Add(errorProjectSelectEntry);
            popupStack.Children.Add(ProjectNameList);
            popupStack.Children.Add(new Label { TextColor = Color.Black, Text = "Section Name", FontAttributes = FontAttributes.Bold, FontSize = 15 });
            popupStack.Children.Add(SelectSectionEntry);
            popupStack.Children.Add(errorSelectionSelectEntry);
            popupStack.Children.Add(SectionNameList);
            popupStack.Children.Add(quantityStack);
            popupStack.Children.Add(discountStack);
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

            var overlay = new BoxView
            {
                Color = Color.Black,
                HeightRequest = 10,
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
            AbsoluteLay.Children.Add(FramePopup);

            Gridmain = new Grid();
            Gridmain.Children.Add(pageGrid);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Wires the handler before the picker is returned. Any ItemsSource or SelectedIndex set
        /// afterwards fires it.
        /// </summary>
        private static Frame BuildPickerFrame(string caption, Picker picker, string title, EventHandler selectedIndexChanged, bool isVisible, bool whiteBackground)
        {
            var frame = new Frame
            {
                IsVisible = isVisible,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5)
            };
            // Only the Family and Sub Family frames pass false, so they keep the Frame's default
            // background against the dark blue selection frame.
            if (whiteBackground)
            {
                frame.BackgroundColor = Color.White;
            }
            var stack = new StackLayout { Orientation = StackOrientation.Vertical };
            stack.Children.Add(new Label { Text = caption, TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            picker.TextColor = Color.Black;
            picker.Title = title;
            // The handler is added with +=, so calling this twice for one picker would subscribe
            // the handler twice.
            picker.SelectedIndexChanged += selectedIndexChanged;
            stack.Children.Add(picker);
            frame.Content = stack;
            return frame;
        }

        private static StackLayout BuildDetailRow(string caption, Label valueLabel, bool horizontal, double fontSize)
        {
            // Rows that are not horizontal keep StackLayout's default vertical orientation, which
            // puts the caption above the value. Description and Features use this layout.
            var row = new StackLayout();
            if (horizontal)
            {
                row.Orientation = StackOrientation.Horizontal;
                row.HorizontalOptions = LayoutOptions.Start;
            }
            row.Children.Add(new Label { Text = caption, TextColor = Color.Black, FontSize = fontSize, FontAttributes = FontAttributes.Bold });
            // The caller passes in a bare Label, and here it gets the caption's colour and font
            // size.
            valueLabel.TextColor = Color.Black;
            valueLabel.FontSize = fontSize;
            row.Children.Add(valueLabel);
            return row;
        }

        /// <summary>
        /// The list starts hidden; the entry TextChanged handlers show it.
        /// </summary>
        private static ListView BuildNameList(EventHandler<ItemTappedEventArgs> itemTapped, DataTemplate itemTemplate)
        {
            // HasUnevenRows lets each cell from the given template set its own height.
            var list = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5),
                ItemTemplate = itemTemplate
            };
            // This is the only wiring for taps, and a tapped row is passed to the caller's
            // handler.
            list.ItemTapped += itemTapped;
            return list;
        }
        #endregion
    }
}
