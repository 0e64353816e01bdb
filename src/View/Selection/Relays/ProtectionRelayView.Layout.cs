/*
 * Builds the protection relay selection page in code: a scrollable column of picker frames, a
 * recommended-product detail card, an Explore bar, and a hidden popup for adding an item with
 * project, section, quantity and discount. Only the Type picker fills itself, by binding to
 * "lstType" on the binding context. The other pickers and controls report through event handlers
 * defined in other parts of the class. Gridmain puts the form and the popup layout in the same
 * cell, so showing AbsoluteLay covers the form. ApplyListTemplates needs the list views that
 * InitializeComponent creates, so it must run after it.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.Model;
using Acr.UserDialogs;
using CyleRa.View.Selection;

namespace CyleRa.View.Selection.Relays
{
    public partial class ProtectionRelayView : ContentPage
    {
        /// <summary>
        /// The only picker whose items come from a binding; the others get no ItemsSource here.
        /// </summary>
        Picker xType;
        Picker xProtections;
        Picker xPhase;
        Picker xCommunication;
        Picker xDisplay;
        Picker xAuxiliarySupply;
        Picker xCurrentRating;
        Picker xOutputContacts;
        Picker xProduct;
        Frame FrameProtections;
        Frame FramePhase;
        Frame FrameCommunication;
        Frame FrameDisplay;
        Frame FrameAuxiliarySupply;
        Frame FrameCurrentRating;
        Frame FrameOutputContacts;
        Frame FrameProduct;
        Frame xRecommedProduct;
        Frame FrameMCD;
        /// <summary>
        /// Wraps lstCount, whose PropertyChanged handler fires on every property change, not only
        /// on Text.
        /// </summary>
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
        /// Range 1 to 199, starting at 1 to match the "1" shown in QuantityLabel.
        /// </summary>
        Stepper StepperQty;
        Button btnokayAddtoCart;
        Button btnCancel;
        /// <summary>
        /// Hidden overlay; FramePopup inside it is centred by proportional position (0.5, 0.5) at
        /// its auto size.
        /// </summary>
        AbsoluteLayout AbsoluteLay;
        Grid Gridmain;

        /// <summary>
        /// Builds the page in code; every picker frame except Type starts hidden, and the popup
        /// overlay starts hidden in a layer above the form.
        /// </summary>
        private void InitializeComponent()
        {
            Gridmain = new Grid();
            mainStack = new StackLayout();
            xType = new Picker();
            FrameProtections = new Frame();
            xProtections = new Picker();
            FramePhase = new Frame();
            xPhase = new Picker();
            FrameCommunication = new Frame();
            xCommunication = new Picker();
            FrameDisplay = new Frame();
            xDisplay = new Picker();
            FrameAuxiliarySupply = new Frame();
            xAuxiliarySupply = new Picker();
            FrameCurrentRating = new Frame();
            xCurrentRating = new Picker();
            FrameOutputContacts = new Frame();
            xOutputContacts = new Picker();
            FrameProduct = new Frame();
            xProduct = new Picker();
            xRecommedProduct = new Frame();
            FrameMCD = new Frame();
            xCATNO = new Label();
            xDescription = new Label();
            xMRP = new Label();
            xFeatures = new Label();
            StackSubmit = new StackLayout();
            exploreCounts = new Frame();
            lstCount = new Label();
            LabelText = new Label();
            AbsoluteLay = new AbsoluteLayout();
            FramePopup = new Frame();
            ProjectSelectEntry = new Entry();
            errorProjectSelectEntry = new Label();
            ProjectNameList = new ListView();
            SelectSectionEntry = new Entry();
            errorSelectionSelectEntry = new Label();
            SectionNameList = new ListView();
            QuantityLabel = new Label();
            StepperQty = new Stepper();
            xDiscount = new Entry();
            errorDiscountLabel = new Label();
            btnokayAddtoCart = new Button();
            btnCancel = new Button();

            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            this.Title = "Protection Relays";
            ToolbarItem item = new ToolbarItem
            {
                Name = "CartIcon",
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };
            item.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(item);
            mainStack.Margin = new Thickness(10, 10, 10, 5);

            Frame frame = new Frame();
            frame.BackgroundColor = Color.FromRgb(0, 63, 114);
            frame.CornerRadius = 15;
            frame.Padding = new Thickness(10);
            StackLayout frameStack = new StackLayout();
            frameStack.Orientation = StackOrientation.Vertical;

            Frame FrameType = new Frame();
            FrameType.IsVisible = true;
            FrameType.Padding = new Thickness(10, 10, 10, 5);
            FrameType.CornerRadius = 10;
            FrameType.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackType = new StackLayout { Orientation = StackOrientation.Vertical };
            stackType.Children.Add(new Label { TextColor = Color.Black, Text = "Type", FontAttributes = FontAttributes.Bold });
            xType.SetBinding(Picker.ItemsSourceProperty, "lstType");
            xType.SelectedIndexChanged += xType_SelectedIndexChanged;
            xType.TextColor = Color.Black;
            xType.Title = "Select Type";
            stackType.Children.Add(xType);
            FrameType.Content = stackType;
            frameStack.Children.Add(FrameType);

            FrameProtections.IsVisible = false;
            FrameProtections.Padding = new Thickness(10, 10, 10, 5);
            FrameProtections.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FrameProtections.CornerRadius = 10;
            FrameProtections.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackProtections = new StackLayout { Orientation = StackOrientation.Vertical };
            stackProtections.Children.Add(new Label { Text = "Protections", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xProtections.TextColor = Color.Black;
            xProtections.Title = "Select Protections";
            xProtections.SelectedIndexChanged += xProtections_SelectedIndexChanged;
            stackProtections.Children.Add(xProtections);
            FrameProtections.Content = stackProtections;
            frameStack.Children.Add(FrameProtections);

            FramePhase.IsVisible = false;
            FramePhase.Padding = new Thickness(10, 10, 10, 5);
            FramePhase.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FramePhase.CornerRadius = 10;
            FramePhase.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackPhase = new StackLayout { Orientation = StackOrientation.Vertical };
            stackPhase.Children.Add(new Label { Text = "Phase", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xPhase.TextColor = Color.Black;
            xPhase.Title = "Select Phase";
            xPhase.SelectedIndexChanged += xPhase_SelectedIndexChanged;
            stackPhase.Children.Add(xPhase);
            FramePhase.Content = stackPhase;
            frameStack.Children.Add(FramePhase);

            FrameCommunication.IsVisible = false;
            FrameCommunication.Padding = new Thickness(10, 10, 10, 5);
            FrameCommunication.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FrameCommunication.CornerRadius = 10;
            FrameCommunication.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackCommunication = new StackLayout { Orientation = StackOrientation.Vertical };
            stackCommunication.Children.Add(new Label { Text = "Communication", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xCommunication.TextColor = Color.Black;
            xCommunication.Title = "Select Communication";
            xCommunication.SelectedIndexChanged += xCommunication_SelectedIndexChanged;
            stackCommunication.Children.Add(xCommunication);
            FrameCommunication.Content = stackCommunication;
            frameStack.Children.Add(FrameCommunication);

            FrameDisplay.IsVisible = false;
            FrameDisplay.Padding = new Thickness(10, 10, 10, 5);
            FrameDisplay.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FrameDisplay.CornerRadius = 10;
            FrameDisplay.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackDisplay = new StackLayout { Orientation = StackOrientation.Vertical };
            stackDisplay.Children.Add(new Label { Text = "Display", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xDisplay.TextColor = Color.Black;
            xDisplay.Title = "Select Display";
            xDisplay.SelectedIndexChanged += xDisplay_SelectedIndexChanged;
            stackDisplay.Children.Add(xDisplay);
            FrameDisplay.Content = stackDisplay;
            frameStack.Children.Add(FrameDisplay);

            FrameAuxiliarySupply.IsVisible = false;
            FrameAuxiliarySupply.Padding = new Thickness(10, 10, 10, 5);
            FrameAuxiliarySupply.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FrameAuxiliarySupply.CornerRadius = 10;
            FrameAuxiliarySupply.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackAuxiliarySupply = new StackLayout { Orientation = StackOrientation.Vertical };
            stackAuxiliarySupply.Children.Add(new Label { Text = "Auxiliary Supply", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xAuxiliarySupply.TextColor = Color.Black;
            xAuxiliarySupply.Title = "Select Auxiliary Supply";
            xAuxiliarySupply.SelectedIndexChanged += xAuxiliarySupply_SelectedIndexChanged;
            stackAuxiliarySupply.Children.Add(xAuxiliarySupply);
            FrameAuxiliarySupply.Content = stackAuxiliarySupply;
            frameStack.Children.Add(FrameAuxiliarySupply);

            FrameCurrentRating.IsVisible = false;
            FrameCurrentRating.Padding = new Thickness(10, 10, 10, 5);
            FrameCurrentRating.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FrameCurrentRating.CornerRadius = 10;
            FrameCurrentRating.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackCurrentRating = new StackLayout { Orientation = StackOrientation.Vertical };
            stackCurrentRating.Children.Add(new Label { Text = "Current Rating", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xCurrentRating.TextColor = Color.Black;
            xCurrentRating.Title = "Select Current Rating";
            xCurrentRating.SelectedIndexChanged += xCurrentRating_SelectedIndexChanged;
            stackCurrentRating.Children.Add(xCurrentRating);
            FrameCurrentRating.Content = stackCurrentRating;
            frameStack.Children.Add(FrameCurrentRating);

            FrameOutputContacts.IsVisible = false;
            FrameOutputContacts.Padding = new Thickness(10, 10, 10, 5);
            FrameOutputContacts.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FrameOutputContacts.CornerRadius = 10;
            FrameOutputContacts.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackOutputContacts = new StackLayout { Orientation = StackOrientation.Vertical };
            stackOutputContacts.Children.Add(new Label { Text = "Output Contacts", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xOutputContacts.TextColor = Color.Black;
            xOutputContacts.Title = "Select Output Contacts";
            xOutputContacts.SelectedIndexChanged += xOutputContacts_SelectedIndexChanged;
            stackOutputContacts.Children.Add(xOutputContacts);
            FrameOutputContacts.Content = stackOutputContacts;
            frameStack.Children.Add(FrameOutputContacts);

            FrameProduct.IsVisible = false;
            FrameProduct.Padding = new Thickness(10, 10, 10, 5);
            FrameProduct.BackgroundColor = Color.FromRgba(255, 255, 255, 255);
            FrameProduct.CornerRadius = 10;
            FrameProduct.Margin = new Thickness(0, 0, 0, 5);
            StackLayout stackProduct = new StackLayout { Orientation = StackOrientation.Vertical };
            stackProduct.Children.Add(new Label { Text = "Product", TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            xProduct.TextColor = Color.Black;
            xProduct.Title = "Select Product";
            xProduct.SelectedIndexChanged += xProduct_SelectedIndexChanged;
            stackProduct.Children.Add(xProduct);
            FrameProduct.Content = stackProduct;
            frameStack.Children.Add(FrameProduct);

            xRecommedProduct.BackgroundColor = Color.FromRgb(0, 63, 114);
            xRecommedProduct.CornerRadius = 5;
            xRecommedProduct.IsVisible = false;
            xRecommedProduct.OutlineColor = Color.White;
            Label labelRecommended = new Label
            {
                Text = "Recommended Product",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            xRecommedProduct.Content = labelRecommended;
            frameStack.Children.Add(xRecommedProduct);

            FrameMCD.IsVisible = false;
            FrameMCD.Padding = new Thickness(5);
            FrameMCD.BackgroundColor = Color.White;
            FrameMCD.CornerRadius = 10;
            FrameMCD.Margin = new Thickness(0, 0, 0, 20);
            StackLayout stackMCD = new StackLayout { Orientation = StackOrientation.Vertical };
            StackLayout stackDetails = new StackLayout { Orientation = StackOrientation.Vertical };

            StackLayout stackCATNO = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start };
            stackCATNO.Children.Add(new Label { Text = "CATNO: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xCATNO.FontSize = smallSize;
            xCATNO.TextColor = Color.Black;
            stackCATNO.Children.Add(xCATNO);
            stackDetails.Children.Add(stackCATNO);

            StackLayout stackDescription = new StackLayout();
            stackDescription.Children.Add(new Label { Text = "Description: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xDescription.TextColor = Color.Black;
            xDescription.FontSize = smallSize;
            stackDescription.Children.Add(xDescription);
            stackDetails.Children.Add(stackDescription);

            StackLayout stackMRP = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start };
            stackMRP.Children.Add(new Label { Text = "MRP: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xMRP.TextColor = Color.Black;
            xMRP.FontSize = smallSize;
            stackMRP.Children.Add(xMRP);
            stackDetails.Children.Add(stackMRP);

            StackLayout stackFeatures = new StackLayout();
            stackFeatures.Children.Add(new Label { Text = "Features: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold });
            xFeatures.TextColor = Color.Black;
            xFeatures.FontSize = smallSize;
            stackFeatures.Children.Add(xFeatures);
            stackDetails.Children.Add(stackFeatures);

            stackMCD.Children.Add(stackDetails);
            FrameMCD.Content = stackMCD;
            frameStack.Children.Add(FrameMCD);

            frame.Content = frameStack;
            ScrollView scrollView = new ScrollView();
            scrollView.Content = frame;
            mainStack.Children.Add(scrollView);

            StackLayout layout = new StackLayout();
            layout.Children.Add(mainStack);

            StackSubmit.Orientation = StackOrientation.Horizontal;
            StackSubmit.Padding = new Thickness(0);
            StackSubmit.Margin = new Thickness(0);
            StackSubmit.VerticalOptions = LayoutOptions.EndAndExpand;
            StackSubmit.BackgroundColor = Color.FromRgb(0, 119, 189);
            StackSubmit.HorizontalOptions = LayoutOptions.StartAndExpand;
            TapGestureRecognizer OnStackGestureExplore = new TapGestureRecognizer();
            OnStackGestureExplore.Tapped += OnStackGestureExploreTapped;
            OnStackGestureExplore.NumberOfTapsRequired = 1;
            StackSubmit.GestureRecognizers.Add(OnStackGestureExplore);
            exploreCounts.CornerRadius = 5;
            exploreCounts.Padding = new Thickness(0);
            exploreCounts.BackgroundColor = Color.FromRgba(238, 238, 238, 255);
            lstCount.TextColor = Color.Black;
            lstCount.BackgroundColor = Color.FromRgba(238, 238, 238, 255);
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            lstCount.FontAttributes = FontAttributes.Bold;
            lstCount.FontSize = mediumSize;
            lstCount.VerticalTextAlignment = TextAlignment.Center;
            lstCount.HorizontalTextAlignment = TextAlignment.Center;
            lstCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            lstCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lstCount.FontFamily = "Regular";
            exploreCounts.Content = lstCount;
            StackSubmit.Children.Add(exploreCounts);

            LabelText.TextColor = Color.White;
            LabelText.BackgroundColor = Color.FromRgb(0, 119, 189);
            LabelText.VerticalTextAlignment = TextAlignment.Center;
            LabelText.HorizontalTextAlignment = TextAlignment.Center;
            LabelText.Text = "Explore";
            LabelText.VerticalOptions = LayoutOptions.CenterAndExpand;
            LabelText.HorizontalOptions = LayoutOptions.CenterAndExpand;
            LabelText.FontFamily = "Regular";
            StackSubmit.Children.Add(LabelText);

            Image img = new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = Color.FromRgba(238, 238, 238, 255),
            };

            StackSubmit.Children.Add(img);
            layout.Children.Add(StackSubmit);

            Grid gridContent = new Grid();
            gridContent.Children.Add(layout);
            Gridmain.Children.Add(gridContent);

            AbsoluteLay.IsVisible = false;
            AbsoluteLay.Margin = new Thickness(20);
            AbsoluteLay.Padding = new Thickness(0);
            AbsoluteLay.HorizontalOptions = LayoutOptions.CenterAndExpand;
            AbsoluteLay.VerticalOptions = LayoutOptions.CenterAndExpand;
            BoxView bxView = new BoxView
            {
                Color = Color.Black,
                HeightRequest = 10,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(bxView, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(bxView, AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(bxView);

            FramePopup.Padding = new Thickness(6);
            FramePopup.OutlineColor = Color.Black;
            FramePopup.BackgroundColor = Color.White;
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            StackLayout layOut2 = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand

            };
            Label labelSelectProject = new Label() { TextColor =Color.Black,Text="Project Name", FontAttributes = FontAttributes.Bold, FontSize = 15 };
            layOut2.Children.Add(labelSelectProject);
            ProjectSelectEntry.Placeholder = "Select Project";
            ProjectSelectEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            layOut2.Children.Add(ProjectSelectEntry);
            errorProjectSelectEntry.TextColor = Color.Red;
            errorProjectSelectEntry.IsVisible = false;
            errorProjectSelectEntry.HorizontalOptions = LayoutOptions.StartAndExpand;

            layOut2.Children.Add(errorProjectSelectEntry);
            ProjectNameList.IsVisible = false;
            ProjectNameList.HasUnevenRows = true;
            ProjectNameList.BackgroundColor = Color.Gray;
            ProjectNameList.SeparatorColor = Color.Black;
            ProjectNameList.SeparatorVisibility = SeparatorVisibility.Default;
            ProjectNameList.Margin = new Thickness(5);

            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            layOut2.Children.Add(ProjectNameList);

            Label labelSelectSection = new Label() { TextColor = Color.Black,Text="Section Name", FontAttributes = FontAttributes.Bold, FontSize = 15 };
            layOut2.Children.Add(labelSelectSection);
            SelectSectionEntry.Placeholder = "Select Section";
            SelectSectionEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            layOut2.Children.Add(SelectSectionEntry);

            errorSelectionSelectEntry.TextColor = Color.Red;
            errorSelectionSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.HorizontalOptions = LayoutOptions.StartAndExpand;
            layOut2.Children.Add(errorSelectionSelectEntry);
            SectionNameList.IsVisible = false;
            SectionNameList.HasUnevenRows = true;
            SectionNameList.BackgroundColor = Color.Gray;
            SectionNameList.SeparatorColor = Color.Black;
            SectionNameList.SeparatorVisibility = SeparatorVisibility.Default;
            SectionNameList.Margin = new Thickness(5);

            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            layOut2.Children.Add(SectionNameList);
             
            StackLayout HStackLay = new StackLayout();
            HStackLay.Orientation = StackOrientation.Horizontal;
            HStackLay.Margin = new Thickness(10);
            HStackLay.Padding = new Thickness(5);

            StackLayout HStackLay2 = new StackLayout();
            HStackLay2.Orientation = StackOrientation.Horizontal;
            HStackLay2.HorizontalOptions = LayoutOptions.Start;

            Label labelqty = new Label();
            labelqty.BackgroundColor = Color.Transparent;
            labelqty.Text = "Qty: ";
            labelqty.TextColor = Color.Black;
            labelqty.FontAttributes = FontAttributes.Bold;
            labelqty.FontSize = mediumSize;
            
            HStackLay2.Children.Add(labelqty);

            QuantityLabel.BackgroundColor = Color.Transparent;
            QuantityLabel.Text = "1";
            QuantityLabel.TextColor = Color.Black;
            QuantityLabel.FontAttributes = FontAttributes.Bold;
            QuantityLabel.FontSize = mediumSize;
            
            HStackLay2.Children.Add(QuantityLabel);
            HStackLay.Children.Add(HStackLay2);

            StackLayout HStackLay3 = new StackLayout();
            HStackLay3.HorizontalOptions = LayoutOptions.EndAndExpand;
            StepperQty.Value = 1;
            StepperQty.Minimum = 1;
            StepperQty.Maximum = 199;
            StepperQty.Increment = 1;
            Grid.SetColumn(StepperQty, 0);
            StepperQty.BackgroundColor = Color.Transparent;
            StepperQty.HorizontalOptions = LayoutOptions.EndAndExpand;
            StepperQty.VerticalOptions = LayoutOptions.EndAndExpand;
            StepperQty.ValueChanged += StepperQty_ValueChanged;
            HStackLay3.Children.Add(StepperQty);
            HStackLay.Children.Add(HStackLay3);

            layOut2.Children.Add(HStackLay);

            StackLayout HStackLay4 = new StackLayout();
            HStackLay4.Orientation = StackOrientation.Vertical;
            Label LabelDiscount1 = new Label();
            LabelDiscount1.Text = "Discount Requested :";
            LabelDiscount1.FontAttributes = FontAttributes.Bold;
            LabelDiscount1.TextColor = Color.Black;
            LabelDiscount1.FontSize = 15;
            HStackLay4.Children.Add(LabelDiscount1);

            xDiscount.Placeholder = "Enter Discount(%)";
            xDiscount.Keyboard = Keyboard.Numeric;
            xDiscount.TextChanged += xDiscount_TextChanged;
            HStackLay4.Children.Add(xDiscount);

            errorDiscountLabel.Text = "Discount should be in between 0-100%";
            errorDiscountLabel.IsVisible = false;
            errorDiscountLabel.BackgroundColor = Color.Red;
            errorDiscountLabel.FontAttributes = FontAttributes.Bold;
            HStackLay4.Children.Add(errorDiscountLabel);

            layOut2.Children.Add(HStackLay4);

            StackLayout layOut3 = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            }; 
            btnokayAddtoCart.Text = "Ok";
            btnokayAddtoCart.BackgroundColor = Color.FromRgb(0, 119, 189);
            btnokayAddtoCart.TextColor = Color.White;
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            btnokayAddtoCart.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnokayAddtoCart.VerticalOptions = LayoutOptions.CenterAndExpand;
            layOut3.Children.Add(btnokayAddtoCart);

            btnCancel.Text ="Cancel";
            btnCancel.BackgroundColor = Color.FromRgb(0, 119, 189);
            btnCancel.TextColor = Color.White;
            btnCancel.Clicked += btnCancel_Clicked;
            btnCancel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnCancel.VerticalOptions = LayoutOptions.CenterAndExpand;
            layOut3.Children.Add(btnCancel);

            layOut2.Children.Add(layOut3);

            ScrollView scroll1 = new ScrollView();
            scroll1.Content = layOut2;
            FramePopup.Content = scroll1;

            AbsoluteLay.Children.Add(FramePopup);

            Gridmain.Children.Add(AbsoluteLay);

            this.Content = Gridmain;
        }

        private void ApplyListTemplates()
        {
            // DataTemplate calls the factory once per row, so rows never share label instances.
            ProjectNameList.ItemTemplate = new DataTemplate(CreateNameCell);
            SectionNameList.ItemTemplate = new DataTemplate(CreateNameCell);
        }

        /// <summary>
        /// Builds one cell per call, so each row gets its own label and layout; shared between the
        /// project and section lists because both show plain name strings.
        /// </summary>
        private static object CreateNameCell()
        {
            var nameLabel = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Binding path "." binds the label to the item itself, so list items must be strings
            // or have a useful ToString.
            nameLabel.SetBinding(Label.TextProperty, ".");

            // The white padded layout sets each row apart from the gray list background.
            var layout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            layout.Children.Add(nameLabel);

            // ListView items must be Cells, so the layout is wrapped in a ViewCell.
            return new ViewCell { View = layout };
        }
    }
}
