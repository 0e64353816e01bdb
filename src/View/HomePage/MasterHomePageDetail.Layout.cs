/*
 * Builds a price-list page entirely in code. It shows a list of recently shared items under a
 * carousel header with an explore bar, an add-to-cart popup with project and section pickers plus
 * quantity and discount inputs, and a loading overlay. InitializeComponent creates the views,
 * keeps those the handlers need in fields and wires their events to handlers of this partial
 * class. LoadItemTemplate and CreateItemCell are factories handed to DataTemplate, which calls
 * them for each row it builds. The banner, empty-list message, popup and overlay all start hidden.
 */
using System.Collections.Generic;
using CarouselView.FormsPlugin.Abstractions;
using CyleRa.CommonUtlity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CyleRa.View.HomePage
{
    // The page's layout, built in code (moved from MasterHomePageDetail.ShareHistoryRepeat.cs), and its
    // list templates with their two template classes; the rest of those pieces (another app's page in
    // MasterHomePageDetail.ShareHistoryRepeat.cs, the constructor MasterHomePageDetail.ConstructorRepeat.cs
    // repeats) stays out of the build.
    public partial class MasterHomePageDetail : ContentPage
    {
        /// <summary>
        /// Only the search item is kept in a field; the cart item stays a local variable once its
        /// Clicked handler is attached.
        /// </summary>
        private ToolbarItem xSearchProducts;
        private Grid MainGrid;
        private StackLayout mainStack;
        /// <summary>
        /// Hidden banner placed first in mainStack, so when shown it sits above the list.
        /// </summary>
        private StackLayout xNoInterConnectionlbl;
        /// <summary>
        /// Pull-to-refresh raises Refreshing, and HasUnevenRows lets each framed row size to its
        /// content; its header holds the carousel and the caption bar.
        /// </summary>
        private ListView xlastSharedItemslist;
        private CarouselViewControl carousel;
        private StackLayout labelTextWithIcon;
        private StackLayout NoItemStackLayout;
        private StackLayout BtnExploreCatalog;
        private Xamarin.Forms.AbsoluteLayout AbsoluteLay;
        private Frame FramePopup;
        /// <summary>
        /// The project and section entries each sit above a hidden error label and a hidden gray
        /// list that uses CreateItemCell rows.
        /// </summary>
        private Entry ProjectSelectEntry;
        private Label errorProjectSelectEntry;
        private ListView ProjectNameList;
        private Entry SelectSectionEntry;
        private Label errorSelectionSelectEntry;
        private ListView SectionNameList;
        /// <summary>
        /// Starts at "1" and is the only quantity display; the minus and plus images' tap handlers
        /// are the controls wired to it.
        /// </summary>
        private Label QuantityLabel;
        /// <summary>
        /// Numeric keyboard only shapes input, so xDiscount_TextChanged still sees whatever text
        /// arrives; errorDiscountLabel carries the 0-100% message.
        /// </summary>
        private Entry xDiscount;
        private Label errorDiscountLabel;
        private Button btnokayAddtoCart;
        private Button btnCancel;
        /// <summary>
        /// Last child of MainGrid, so while visible it covers both the content and the popup.
        /// </summary>
        private Xamarin.Forms.AbsoluteLayout ActivityIndicatorAbs;
        private StackLayout stackIndicator;
        /// <summary>
        /// Starts hidden inside the overlay, so showing ActivityIndicatorAbs alone shows the
        /// "Loading Data...." caption without a spinner.
        /// </summary>
        private ActivityIndicator aindicator;

        /// <summary>
        /// Builds the whole page in code. MainGrid stacks the content, then the popup, then the
        /// loading overlay, so each later child draws above the earlier ones.
        /// </summary>
        private void InitializeComponent()
        {
            var priority1 = new OnPlatform<int>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { Device.iOS }, Value = 1 },
                    new On { Platform = new List<string> { Device.Android }, Value = 0 }
                }
            };
            var priority2 = new OnPlatform<int>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { Device.iOS }, Value = 0 },
                    new On { Platform = new List<string> { Device.Android }, Value = 1 }
                }
            };

            Resources = new ResourceDictionary();
            Resources.Add("Priority1", priority1);
            Resources.Add("Priority2", priority2);
            Resources.Add("ByteArrayToImage", new ByteArrayToImageSourceConverter());

            Title = "PriceList";

            var cartToolbarItem = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                IconImageSource = "CartTab.png",
                Text = "Cart",
                Priority = priority1
            };
            cartToolbarItem.Clicked += xCartIcon_Clicked;
            ToolbarItems.Add(cartToolbarItem);

            xSearchProducts = new ToolbarItem
            {
                IconImageSource = "ic_Search.png",
                Priority = priority2,
                Order = ToolbarItemOrder.Primary
            };
            xSearchProducts.Clicked += xSearchProducts_Clicked;
            ToolbarItems.Add(xSearchProducts);

            var themeBlue = Color.FromHex("#0077BD");
            var headerBlue = Color.FromHex("#024D87");

            // Main content
            mainStack = new StackLayout();

            xNoInterConnectionlbl = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Black
            };
            xNoInterConnectionlbl.Children.Add(new Label
            {
                Text = "No Internet Connection",
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            });
            mainStack.Children.Add(xNoInterConnectionlbl);

            xlastSharedItemslist = new ListView
            {
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true
            };
            xlastSharedItemslist.Refreshing += xlastSharedItemslist_Refreshing;

            var headerStack = new StackLayout();

            carousel = new CarouselViewControl
            {
                HeightRequest = 230
            };
            carousel.SetBinding(CarouselViewControl.PositionProperty, new Binding("Position", BindingMode.TwoWay));
            carousel.ItemTemplate = new DataTemplate(LoadDataTemplate);
            headerStack.Children.Add(carousel);

            labelTextWithIcon = new StackLayout
            {
                BackgroundColor = headerBlue,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 10)
            };
            labelTextWithIcon.Children.Add(new Label
            {
                Text = "Recently Shared Items",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = headerBlue,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            });
            headerStack.Children.Add(labelTextWithIcon);

            xlastSharedItemslist.Header = headerStack;
            xlastSharedItemslist.ItemTemplate = new DataTemplate(LoadItemTemplate);
            mainStack.Children.Add(xlastSharedItemslist);

            NoItemStackLayout = new StackLayout
            {
                IsVisible = false,
                Margin = new Thickness(0)
            };
            NoItemStackLayout.Children.Add(new Label
            {
                Text = "There are no shared items Currently",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            mainStack.Children.Add(NoItemStackLayout);

            BtnExploreCatalog = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = themeBlue,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50
            };
            var exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exploreTap.Tapped += OnBtnExploreCatalogTapped;
            BtnExploreCatalog.GestureRecognizers.Add(exploreTap);
            BtnExploreCatalog.Children.Add(new Label
            {
                TextColor = Color.White,
                BackgroundColor = themeBlue,
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                Text = "Explore",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            });
            BtnExploreCatalog.Children.Add(new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = Color.FromHex("#EEEEEE")
            });
            mainStack.Children.Add(BtnExploreCatalog);

            var contentGrid = new Grid();
            contentGrid.Children.Add(mainStack);

            // Add to cart popup
            AbsoluteLay = new Xamarin.Forms.AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var popupBackground = new BoxView
            {
                Color = Color.Black,
                BackgroundColor = Color.Red
            };
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(popupBackground, new Rectangle(1, 1, 1, 1));
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(popupBackground, AbsoluteLayoutFlags.All);
            AbsoluteLay.Children.Add(popupBackground);

            FramePopup = new Frame
            {
                Padding = new Thickness(6),
                BorderColor = Color.Black,
                BackgroundColor = Color.White
            };
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            var popupScroll = new ScrollView { Orientation = ScrollOrientation.Vertical };
            var popupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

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
            ProjectNameList.ItemTemplate = new DataTemplate(CreateItemCell);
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
            SectionNameList.ItemTemplate = new DataTemplate(CreateItemCell);
            popupStack.Children.Add(SectionNameList);

            var quantityRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10),
                Padding = new Thickness(5)
            };

            var quantityTextStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start
            };
            quantityTextStack.Children.Add(new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "Qty: ",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            });
            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            quantityTextStack.Children.Add(QuantityLabel);
            quantityRow.Children.Add(quantityTextStack);

            var quantityButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            var minusImage = new Image
            {
                Source = "ic_minus.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start
            };
            var minusTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            minusTap.Tapped += BtnDecrementClicked;
            minusImage.GestureRecognizers.Add(minusTap);
            quantityButtons.Children.Add(minusImage);

            var plusImage = new Image
            {
                Source = "ic_plus.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start
            };
            var plusTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            plusTap.Tapped += BtnIncreamentClicked;
            plusImage.GestureRecognizers.Add(plusTap);
            quantityButtons.Children.Add(plusImage);
            quantityRow.Children.Add(quantityButtons);
            popupStack.Children.Add(quantityRow);

            var discountStack = new StackLayout { Orientation = StackOrientation.Vertical };
            discountStack.Children.Add(new Label
            {
                Text = "Discount Requested :",
                FontAttributes = FontAttributes.Bold
            });
            xDiscount = new Entry
            {
                Placeholder = "Enter Discount(%)",
                Keyboard = Keyboard.Numeric
            };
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

            var buttonsStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            btnokayAddtoCart = new Button
            {
                Text = "Ok",
                BackgroundColor = themeBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            buttonsStack.Children.Add(btnokayAddtoCart);

            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = themeBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnCancel.Clicked += btnCancel_Clicked;
            buttonsStack.Children.Add(btnCancel);
            popupStack.Children.Add(buttonsStack);

            popupScroll.Content = popupStack;
            FramePopup.Content = popupScroll;
            AbsoluteLay.Children.Add(FramePopup);

            // Loading overlay
            ActivityIndicatorAbs = new Xamarin.Forms.AbsoluteLayout
            {
                IsVisible = false,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var indicatorBackground = new BoxView();
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(indicatorBackground, new Rectangle(1, 1, 1, 1));
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(indicatorBackground, AbsoluteLayoutFlags.All);
            ActivityIndicatorAbs.Children.Add(indicatorBackground);

            stackIndicator = new StackLayout
            {
                Padding = new Thickness(6),
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.FromHex("#80000000")
            };
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(stackIndicator, new Rectangle(0.5, 0.5, Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(stackIndicator, AbsoluteLayoutFlags.PositionProportional);

            aindicator = new ActivityIndicator
            {
                Color = Color.White,
                IsVisible = false
            };
            stackIndicator.Children.Add(aindicator);
            stackIndicator.Children.Add(new Label
            {
                TextColor = Color.White,
                Text = "Loading Data....",
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            });
            ActivityIndicatorAbs.Children.Add(stackIndicator);

            MainGrid = new Grid();
            MainGrid.Children.Add(contentGrid);
            MainGrid.Children.Add(AbsoluteLay);
            MainGrid.Children.Add(ActivityIndicatorAbs);

            Content = MainGrid;
        }

        /// <summary>
        /// Builds one list row in code: catalogue number and price stacked on the left, date added
        /// and the add-to-cart image on the right. The bindings take their values from the row's
        /// BindingContext, so a missing property leaves that label blank.
        /// </summary>
        private ViewCell LoadItemTemplate ()
        {
            var catalogCaption = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                Text = "Catalog No.: ",
                FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
                FontAttributes = FontAttributes.Bold,
                FontFamily = "Regular"
            };

            // Holds no text of its own; its text comes only from the binding below.
            var catalogValue = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label))
            };
            // The binding path must match the item's property name exactly; a mismatch leaves the
            // value empty without raising an error.
            catalogValue.SetBinding (Label.TextProperty, "CATNO");

            var catalogRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
            catalogRow.Children.Add (catalogCaption);
            catalogRow.Children.Add (catalogValue);

            var priceCaption = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                Text = "MRP: ",
                FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
                FontAttributes = FontAttributes.Bold,
                FontFamily = "Regular"
            };

            var priceValue = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label))
            };
            // No converter is set, so MRP shows as the bound value's plain text with no currency
            // format.
            priceValue.SetBinding (Label.TextProperty, "MRP");

            var priceRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
            priceRow.Children.Add (priceCaption);
            priceRow.Children.Add (priceValue);

            // Left column: catalogue row above price row.
            var detailsColumn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Vertical
            };
            detailsColumn.Children.Add (catalogRow);
            detailsColumn.Children.Add (priceRow);

            var addedDateLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize (NamedSize.Micro, typeof (Label)),
                FontFamily = "Regular",
                FontAttributes = FontAttributes.Bold
            };
            // Micro size keeps the date smaller than the other row text.
            addedDateLabel.SetBinding (Label.TextProperty, "ItemAddedDate");

            var addToCartTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // The tap recognizer carries the row's CATNO as its command parameter, so
            // AddToCartTapped can tell which product was tapped even though one handler serves
            // every row.
            addToCartTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, "CATNO");
            // AddToCartTapped receives the recognizer as sender, which is where the bound CATNO
            // can be read.
            addToCartTap.Tapped += AddToCartTapped;

            var addToCart = new Image
            {
                Source = ImageSource.FromFile ("AddtoCart.png"),
                WidthRequest = 60,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                StyleId = "AddToCart"
            };
            // The recognizer is on the image alone, so tapping elsewhere in the row does not
            // trigger add-to-cart.
            addToCart.GestureRecognizers.Add (addToCartTap);

            // EndAndExpand pushes this column to the right edge, opposite detailsColumn.
            var actionColumn = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            actionColumn.Children.Add (addedDateLabel);
            actionColumn.Children.Add (addToCart);

            // The fixed width of 380 is a request, so narrower screens may still clip or squeeze
            // the row.
            var rowLayout = new StackLayout
            {
                WidthRequest = 380,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness (5)
            };
            rowLayout.Children.Add (detailsColumn);
            rowLayout.Children.Add (actionColumn);

            // Each row is drawn as a white card with a shadow; the 5-unit side and bottom margins
            // space the cards apart.
            var listFrame = new Frame
            {
                HasShadow = true,
                CornerRadius = 2f,
                Margin = new Thickness (5, 0, 5, 5),
                Padding = new Thickness (2),
                BackgroundColor = Color.White,
                StyleId = "ListFrame",
                Content = rowLayout
            };

            var cellLayout = new StackLayout ();
            cellLayout.Children.Add (listFrame);

            var cell = new ViewCell
            {
                View = cellLayout
            };

            // Each cell gets its own name scope, so every row can register the same "ListFrame"
            // and "AddToCart" names without clashing with other rows or with the page.
            var nameScope = new NameScope ();
            // The scope is attached to the cell before names are registered, so lookups from the
            // row's views resolve within this cell.
            NameScope.SetNameScope (cell, nameScope);
            ((INameScope)nameScope).RegisterName ("ListFrame", listFrame);
            ((INameScope)nameScope).RegisterName ("AddToCart", addToCart);

            return cell;
        }

        /// <summary>
        /// Builds a fresh cell on every call, because one view cannot sit in two rows; both
        /// templates share it so their rows look alike.
        /// </summary>
        private static ViewCell CreateItemCell()
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Path "." binds the caption to the item itself rather than to a property, so each
            // entry appears as its own text.
            label.SetBinding(Label.TextProperty, ".");

            // White padded box, so each entry stands out against the gray list background.
            var layout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            layout.Children.Add(label);

            // Every call returns a new ViewCell holding its own label.
            return new ViewCell { View = layout };
        }

        private sealed partial class PrimaryItemTemplate
        {
            /// <summary>
            /// Returns object, not ViewCell, because that is the return type DataTemplate's factory
            /// delegate expects.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // CreateItemCell is private static, so this nested class can call it without a
                // page instance.
                return CreateItemCell();
            }
        }

        /// <summary>
        /// Holds the same factory as PrimaryItemTemplate, so both produce identical rows.
        /// </summary>
        private sealed class SecondaryItemTemplate
        {
            internal object LoadDataTemplate()
            {
                return CreateItemCell();
            }
        }
    }
}

