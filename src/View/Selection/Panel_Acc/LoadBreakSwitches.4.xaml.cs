using Acr.UserDialogs;
using CyleRa.Models;
using CyleRa.ViewModel;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadBreakSwitches : ContentPage
    {
        #region Contructor
        public LoadBreakSwitches()
        {
            InitializeComponent();
        }
        #endregion

        #region Layout
        /// <summary>
        /// Builds the whole page in code. The rotary-switch frame starts visible and every later
        /// option frame starts hidden, so the user begins at the first option.
        /// </summary>
        private void InitializeComponent()
        {
            var headerColor = Color.FromHex("#003F72");
            var accentColor = Color.FromHex("#0077BD");
            var countColor = Color.FromHex("#EEEEEE");
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            Title = "Load Break Switches";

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

            // Option selectors
            xRotarySwitch = new Picker();
            xRotarySwitch.SetBinding(Picker.ItemsSourceProperty, "lstRotarySwitch");
            xRotarySwitch.SelectedIndexChanged += xRotarySwitch_SelectedIndexChanged;
            xRotarySwitch.SetBinding(Picker.SelectedItemProperty, "SingleItem");
            xRotarySwitch.TextColor = Color.Black;
            xRotarySwitch.Title = "Select Rotary Switch";

            FrameRotarySwitch = new Frame
            {
                IsVisible = true,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children = { CreateCaption("Rotary Switch"), xRotarySwitch }
                }
            };

            xFunction = CreateOptionPicker("Select Function", xFunction_SelectedIndexChanged);
            FrameFunction = CreateOptionFrame("Function", xFunction);

            xProgrammeCode = CreateOptionPicker("Select Programme Code", xProgrammeCode_SelectedIndexChanged);
            FrameProgrammeCode = CreateOptionFrame("Programme Code", xProgrammeCode);

            xCurrent = CreateOptionPicker("Select Current", xCurrent_SelectedIndexChanged);
            FrameCurrent = CreateOptionFrame("Current", xCurrent);

            xType = CreateOptionPicker("Select Type", xType_SelectedIndexChanged);
            FrameType = CreateOptionFrame("Type", xType);

            xMounting = CreateOptionPicker("Select Mounting", xMounting_SelectedIndexChanged);
            FrameMounting = CreateOptionFrame("Mounting", xMounting);

            xKnob = CreateOptionPicker("Select Knob", xKnob_SelectedIndexChanged);
            FrameKnob = CreateOptionFrame("Knob", xKnob);

            xColor = CreateOptionPicker("Select Color", xColor_SelectedIndexChanged);
            FrameColor = CreateOptionFrame("Color", xColor);

            // Recommended product
            xRecommedProduct = new Frame
            {
                BackgroundColor = headerColor,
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

            xCATNO = new Label { FontSize = smallSize, TextColor = Color.Black };
            xDescription = new Label { TextColor = Color.Black, FontSize = smallSize };
            xMRP = new Label { TextColor = Color.Black, FontSize = smallSize };
            xFeatures = new Label { TextColor = Color.Black, FontSize = smallSize };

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
                            BackgroundColor = headerColor,
                            CornerRadius = 15,
                            Padding = new Thickness(10),
                            Content = new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                Children =
                                {
                                    FrameRotarySwitch,
                                    FrameFunction,
                                    FrameProgrammeCode,
                                    FrameCurrent,
                                    FrameType,
                                    FrameMounting,
                                    FrameKnob,
                                    FrameColor,
                                    xRecommedProduct,
                                    FrameMCD
                                }
                            }
                        }
                    }
                }
            };

            // Explore bar
            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = accentColor,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var exploreTap = new TapGestureRecognizer();
            exploreTap.Tapped += OnStackGestureExploreTapped;
            exploreTap.NumberOfTapsRequired = 1;
            StackSubmit.GestureRecognizers.Add(exploreTap);

            exploreCounts = new Frame
            {
                CornerRadius = 5,
                Padding = new Thickness(0),
                BackgroundColor = countColor
            };
            StackSubmit.Children.Add(exploreCounts);

            LabelText = new Label
            {
                TextColor = Color.White,
                BackgroundColor = accentColor,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Explore",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };
            StackSubmit.Children.Add(LabelText);

            StackSubmit.Children.Add(new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = countColor
            });

            // Add to cart popup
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

            ProjectNameList = CreateNameList();
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            ProjectNameList.ItemTemplate = new DataTemplate(new ProjectNameTemplate { root = this }.LoadDataTemplate);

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

            SectionNameList = CreateNameList();
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            SectionNameList.ItemTemplate = new DataTemplate(new SectionNameTemplate { root = this }.LoadDataTemplate);

            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize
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
                BackgroundColor = accentColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;

            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = accentColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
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
                            CreatePopupCaption("Project"),
                            ProjectSelectEntry,
                            errorProjectSelectEntry,
                            ProjectNameList,
                            CreatePopupCaption("Section"),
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
                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                Children =
                                {
                                    CreatePopupCaption("Discount Required"),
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
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            var popupShade = new BoxView
            {
                Color = Color.Black,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(popupShade, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupShade, AbsoluteLayoutFlags.All);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLay.Children.Add(popupShade);
            AbsoluteLay.Children.Add(new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Content = FramePopup
            });

            Gridmain = new Grid();
            Gridmain.Children.Add(new Grid
            {
                Children =
                {
                    new StackLayout
                    {
                        Children = { mainStack, StackSubmit }
                    }
                }
            });
            Gridmain.Children.Add(AbsoluteLay);

            // Count badge is wired last so its change handler sees every control
            lstCount = new Label
            {
                TextColor = Color.Black,
                BackgroundColor = countColor
            };
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            lstCount.FontAttributes = FontAttributes.Bold;
            lstCount.FontSize = mediumSize;
            lstCount.VerticalTextAlignment = TextAlignment.Center;
            lstCount.HorizontalTextAlignment = TextAlignment.Center;
            lstCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            lstCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lstCount.FontFamily = "Regular";
            exploreCounts.Content = lstCount;

            Content = Gridmain;
        }

        private static Label CreateCaption(string text)
        {
            return new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
        }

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
        /// The handler is attached here, before any items are bound, so it also runs when
        /// SelectedIndex changes from code, not just from user taps.
        /// </summary>
        private static Picker CreateOptionPicker(string title, EventHandler selectedIndexChanged)
        {
            var picker = new Picker
            {
                TextColor = Color.Black,
                Title = title
            };
            picker.SelectedIndexChanged += selectedIndexChanged;
            return picker;
        }

        /// <summary>
        /// Option frames start hidden. Each one only appears when the code shows it, so a new
        /// option step stays invisible until that happens.
        /// </summary>
        private static Frame CreateOptionFrame(string caption, Picker picker)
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
                    Children = { CreateCaption(caption), picker }
                }
            };
        }

        /// <summary>
        /// Project and section lists start hidden, as the suggestion lists under their entries.
        /// HasUnevenRows lets the template rows size themselves.
        /// </summary>
        private static ListView CreateNameList()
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
        #endregion
    }
}
