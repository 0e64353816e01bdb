using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentMonitoringView : ContentPage
    {
        /// <summary>
        /// Gridmain holds two layers, the page stack and the popup, so the popup draws over the
        /// page.
        /// </summary>
        private Grid Gridmain;
        private StackLayout mainStack;
        private Frame FrameProduct;
        private Picker xProduct;
        private Frame FrameFunction;
        private Picker xFunction;
        private Frame FramePhase;
        private Picker xPhase;
        private Frame FrameVoltage;
        private Picker xVoltage;
        private Frame FrameFunctionTwo;
        private Picker xFunctionTwo;
        private Frame FrameOutput;
        private Picker xOutput;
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

        public CurrentMonitoringView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole page in code. Cascade frames start hidden and only the product frame is
        /// shown, so the handlers must reveal later frames. The add-to-cart popup sits in a second
        /// layer of Gridmain, hidden until AbsoluteLay is made visible.
        /// </summary>
        private void InitializeComponent()
        {
            Gridmain = new Grid();
            mainStack = new StackLayout();
            FrameProduct = new Frame();
            xProduct = new Picker();
            FrameFunction = new Frame();
            xFunction = new Picker();
            FramePhase = new Frame();
            xPhase = new Picker();
            FrameVoltage = new Frame();
            xVoltage = new Picker();
            FrameFunctionTwo = new Frame();
            xFunctionTwo = new Picker();
            FrameOutput = new Frame();
            xOutput = new Picker();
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

            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            Color darkBlue = Color.FromHex("#003F72");
            Color blue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");

            Title = "Current Monitoring";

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

            // Selection pickers
            FrameProduct.IsVisible = true;
            FrameProduct.Padding = new Thickness(10, 10, 10, 5);
            FrameProduct.CornerRadius = 10;
            FrameProduct.Margin = new Thickness(0, 0, 0, 5);
            xProduct.SetBinding(Picker.ItemsSourceProperty, new Binding("lstProduct"));
            xProduct.SetBinding(Picker.SelectedItemProperty, new Binding("SingleItem"));
            xProduct.SelectedIndexChanged += xProduct_SelectedIndexChanged;
            xProduct.TextColor = Color.Black;
            xProduct.Title = "Select Product";
            FrameProduct.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new Label { TextColor = Color.Black, Text = "Product", FontAttributes = FontAttributes.Bold },
                    xProduct
                }
            };

            SetupSelectionFrame(FrameFunction, "Functions", xFunction, "Select Function");
            xFunction.SelectedIndexChanged += xFunction_SelectedIndexChanged;

            SetupSelectionFrame(FramePhase, "Phase", xPhase, "Select Phase");
            xPhase.SelectedIndexChanged += xPhase_SelectedIndexChanged;

            SetupSelectionFrame(FrameVoltage, "Voltage", xVoltage, "Select Voltage");
            xVoltage.SelectedIndexChanged += xVoltage_SelectedIndexChanged;

            SetupSelectionFrame(FrameFunctionTwo, "Function Two", xFunctionTwo, "Select Function Two");
            xFunctionTwo.SelectedIndexChanged += xFunctionTwo_SelectedIndexChanged;

            SetupSelectionFrame(FrameOutput, "Output", xOutput, "Select Output");
            xOutput.SelectedIndexChanged += xOutput_SelectedIndexChanged;

            // Recommended product
            xRecommedProduct.BackgroundColor = darkBlue;
            xRecommedProduct.CornerRadius = 5;
            xRecommedProduct.IsVisible = false;
            xRecommedProduct.OutlineColor = Color.White;
            xRecommedProduct.Content = new Label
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

            // Product details
            xCATNO.FontSize = smallSize;
            xCATNO.TextColor = Color.Black;
            xDescription.TextColor = Color.Black;
            xDescription.FontSize = smallSize;
            xMRP.TextColor = Color.Black;
            xMRP.FontSize = smallSize;
            xFeatures.TextColor = Color.Black;
            xFeatures.FontSize = smallSize;

            FrameMCD.IsVisible = false;
            FrameMCD.Padding = new Thickness(5);
            FrameMCD.BackgroundColor = Color.White;
            FrameMCD.CornerRadius = 10;
            FrameMCD.Margin = new Thickness(0, 0, 0, 20);
            FrameMCD.Content = new StackLayout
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
            };

            mainStack.Margin = new Thickness(10, 10, 10, 5);
            mainStack.Children.Add(new ScrollView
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
                            FrameFunction,
                            FramePhase,
                            FrameVoltage,
                            FrameFunctionTwo,
                            FrameOutput,
                            xRecommedProduct,
                            FrameMCD
                        }
                    }
                }
            });

            // Explore bar
            StackSubmit.Orientation = StackOrientation.Horizontal;
            StackSubmit.Padding = new Thickness(0);
            StackSubmit.Margin = new Thickness(0);
            StackSubmit.VerticalOptions = LayoutOptions.EndAndExpand;
            StackSubmit.BackgroundColor = blue;
            StackSubmit.HorizontalOptions = LayoutOptions.StartAndExpand;
            var exploreTap = new TapGestureRecognizer();
            exploreTap.Tapped += OnStackGestureExploreTapped;
            exploreTap.NumberOfTapsRequired = 1;
            StackSubmit.GestureRecognizers.Add(exploreTap);

            exploreCounts.CornerRadius = 5;
            exploreCounts.Padding = new Thickness(0);
            exploreCounts.BackgroundColor = lightGray;

            lstCount.TextColor = Color.Black;
            lstCount.BackgroundColor = lightGray;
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
            LabelText.BackgroundColor = blue;
            LabelText.VerticalTextAlignment = TextAlignment.Center;
            LabelText.HorizontalTextAlignment = TextAlignment.Center;
            LabelText.Text = "Explore";
            LabelText.VerticalOptions = LayoutOptions.CenterAndExpand;
            LabelText.HorizontalOptions = LayoutOptions.CenterAndExpand;
            LabelText.FontFamily = "Regular";
            StackSubmit.Children.Add(LabelText);

            StackSubmit.Children.Add(new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = lightGray
            });

            var pageGrid = new Grid();
            pageGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { mainStack, StackSubmit }
            });
            Gridmain.Children.Add(pageGrid);

            // Add-to-cart popup
            AbsoluteLay.IsVisible = false;
            AbsoluteLay.Margin = new Thickness(20);
            AbsoluteLay.Padding = new Thickness(0);
            AbsoluteLay.HorizontalOptions = LayoutOptions.CenterAndExpand;
            AbsoluteLay.VerticalOptions = LayoutOptions.CenterAndExpand;

            var overlay = new BoxView { Color = Color.Black, BackgroundColor = Color.Red };
            AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(overlay);

            var popupOuterScroll = new ScrollView { Orientation = ScrollOrientation.Vertical };
            var popupScroll = new ScrollView();
            var popupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            FramePopup.Padding = new Thickness(6);
            FramePopup.OutlineColor = Color.Black;
            FramePopup.BackgroundColor = Color.White;
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, -1, -1));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            popupStack.Children.Add(CreatePopupCaption("Project"));

            ProjectSelectEntry.Placeholder = "Select Project";
            ProjectSelectEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            popupStack.Children.Add(ProjectSelectEntry);

            errorProjectSelectEntry.TextColor = Color.Red;
            errorProjectSelectEntry.IsVisible = false;
            errorProjectSelectEntry.HorizontalOptions = LayoutOptions.StartAndExpand;
            popupStack.Children.Add(errorProjectSelectEntry);

            SetupNameList(ProjectNameList);
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            var projectTemplate = new DataTemplate();
            var projectTemplateLoader = new ProjectNameTemplate();
            projectTemplateLoader.parentValues = new object[] { projectTemplate, ProjectNameList, popupStack, popupScroll, FramePopup, popupOuterScroll, AbsoluteLay, Gridmain, this };
            projectTemplateLoader.root = this;
            ((IDataTemplate)projectTemplate).LoadTemplate = projectTemplateLoader.LoadDataTemplate;
            ProjectNameList.ItemTemplate = projectTemplate;
            popupStack.Children.Add(ProjectNameList);

            popupStack.Children.Add(CreatePopupCaption("Section"));

            SelectSectionEntry.Placeholder = "Select Section";
            SelectSectionEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            popupStack.Children.Add(SelectSectionEntry);

            errorSelectionSelectEntry.TextColor = Color.Red;
            errorSelectionSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.HorizontalOptions = LayoutOptions.StartAndExpand;
            popupStack.Children.Add(errorSelectionSelectEntry);

            SetupNameList(SectionNameList);
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            var sectionTemplate = new DataTemplate();
            var sectionTemplateLoader = new SectionNameTemplate();
            sectionTemplateLoader.parentValues = new object[] { sectionTemplate, SectionNameList, popupStack, popupScroll, FramePopup, popupOuterScroll, AbsoluteLay, Gridmain, this };
            sectionTemplateLoader.root = this;
            ((IDataTemplate)sectionTemplate).LoadTemplate = sectionTemplateLoader.LoadDataTemplate;
            SectionNameList.ItemTemplate = sectionTemplate;
            popupStack.Children.Add(SectionNameList);

            // Quantity
            QuantityLabel.BackgroundColor = Color.Transparent;
            QuantityLabel.Text = "1";
            QuantityLabel.TextColor = Color.Black;
            QuantityLabel.FontAttributes = FontAttributes.Bold;
            QuantityLabel.FontSize = mediumSize;

            StepperQty.Value = 1;
            StepperQty.Minimum = 1;
            StepperQty.Maximum = 199;
            StepperQty.Increment = 1;
            Grid.SetColumn(StepperQty, 0);
            StepperQty.BackgroundColor = Color.Transparent;
            StepperQty.HorizontalOptions = LayoutOptions.EndAndExpand;
            StepperQty.VerticalOptions = LayoutOptions.EndAndExpand;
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
            });

            // Discount
            xDiscount.Placeholder = "Enter Discount(%)";
            xDiscount.Keyboard = Keyboard.Numeric;
            xDiscount.TextChanged += xDiscount_TextChanged;

            errorDiscountLabel.Text = "Discount should be in between 0-100%";
            errorDiscountLabel.IsVisible = false;
            errorDiscountLabel.BackgroundColor = Color.Red;
            errorDiscountLabel.FontAttributes = FontAttributes.Bold;

            popupStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { CreatePopupCaption("Discount Required"), xDiscount, errorDiscountLabel }
            });

            // Buttons
            btnokayAddtoCart.Text = "Ok";
            btnokayAddtoCart.BackgroundColor = blue;
            btnokayAddtoCart.TextColor = Color.White;
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            btnokayAddtoCart.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnokayAddtoCart.VerticalOptions = LayoutOptions.CenterAndExpand;

            btnCancel.Text = "Cancel";
            btnCancel.BackgroundColor = blue;
            btnCancel.TextColor = Color.White;
            btnCancel.Clicked += btnCancel_Clicked;
            btnCancel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnCancel.VerticalOptions = LayoutOptions.CenterAndExpand;

            popupStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { btnokayAddtoCart, btnCancel }
            });

            popupScroll.Content = popupStack;
            FramePopup.Content = popupScroll;
            popupOuterScroll.Content = FramePopup;
            AbsoluteLay.Children.Add(popupOuterScroll);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Hides the frame on creation; the caller's selection handler has to set IsVisible before
        /// the picker can be used.
        /// </summary>
        private static void SetupSelectionFrame(Frame frame, string caption, Picker picker, string pickerTitle)
        {
            frame.IsVisible = false;
            frame.Padding = new Thickness(10, 10, 10, 5);
            frame.BackgroundColor = Color.White;
            frame.CornerRadius = 10;
            frame.Margin = new Thickness(0, 0, 0, 5);

            picker.TextColor = Color.Black;
            picker.Title = pickerTitle;

            frame.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new Label { Text = caption, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
                    picker
                }
            };
        }

        /// <summary>
        /// Bold caption placed to the left of or above a detail value label.
        /// </summary>
        private static Label CreateDetailCaption(string text, double fontSize)
        {
            return new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = fontSize,
                FontAttributes = FontAttributes.Bold
            };
        }

        /// <summary>
        /// Fixed size of 15 instead of a named size, so popup captions do not scale with the
        /// device's label sizes.
        /// </summary>
        private static Label CreatePopupCaption(string text)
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
        /// Name lists start hidden and use uneven rows, because their row height comes from the
        /// item template.
        /// </summary>
        private static void SetupNameList(ListView list)
        {
            list.IsVisible = false;
            list.HasUnevenRows = true;
            list.BackgroundColor = Color.Gray;
            list.SeparatorColor = Color.Black;
            list.SeparatorVisibility = SeparatorVisibility.Default;
            list.Margin = new Thickness(5);
        }
    }
}
