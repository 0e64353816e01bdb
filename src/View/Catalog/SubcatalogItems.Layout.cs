/*
 * Builds the page's visual tree in code: a cart toolbar button, a hidden no-connection banner, a
 * three-column catalogue list bound to "mycatalogue", and a hidden overlay holding a two-column
 * child-item list above a back bar. Each template loader receives an array of its template, list,
 * containers and the page. Tapping the back bar hides the overlay and restores the catalogue grid.
 */
using System;
using Acr.UserDialogs;
using DLToolkit.Forms.Controls;
using CyleRa.Model;
using CyleRa.CommonUtlity;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        #region Global Decalaration
        /// <summary>
        /// Read once when the type is first used, so these keep the main page size from that
        /// moment.
        /// </summary>
        public static double ScreenWidth = Application.Current.MainPage.Width;
        public static double ScreenHeight = Application.Current.MainPage.Height;
        Grid Maingrid;
        StackLayout xNoInterConnectionlbl;
        StackLayout StackPopup;
        StackLayout BackBtn;
        AbsoluteLayout AbsoluteLay;
        FlowListView flowListViewChildItems;
        Image ImageArrowOnBtn;
        Label LabelExploreCatalog;
        #endregion

        #region Initialize Component
        /// <summary>
        /// The overlay is added to rootGrid after Maingrid, so both share the same cell and the
        /// overlay draws on top of the catalogue when shown.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("ByteArrayToImage", new ByteArrayToImageSourceConverter());

            var cartItem = new ToolbarItem
            {
                Name = "MenuItem1",
                Order = ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0
            };
            cartItem.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartItem);

            var rootGrid = new Grid();
            Maingrid = new Grid();
            var catalogueStack = new StackLayout();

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
            catalogueStack.Children.Add(xNoInterConnectionlbl);

            var catalogueTemplateLoader = new CatalogueTemplateLoader { root = this };
            var catalogueTemplate = new DataTemplate(catalogueTemplateLoader.LoadDataTemplate);
            var catalogueList = new FlowListView
            {
                BackgroundColor = Color.LightGray,
                FlowColumnCount = 3,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true
            };
            catalogueList.SetBinding(FlowListView.FlowItemsSourceProperty, "mycatalogue");
            catalogueTemplateLoader.parentValues = new object[] { catalogueTemplate, catalogueList, catalogueStack, Maingrid, rootGrid, this };
            catalogueList.FlowColumnTemplate = catalogueTemplate;
            catalogueStack.Children.Add(catalogueList);
            Maingrid.Children.Add(catalogueStack);
            rootGrid.Children.Add(Maingrid);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            StackPopup = new StackLayout { IsVisible = false };

            flowListViewChildItems = new FlowListView
            {
                BackgroundColor = Color.DarkGray,
                FlowColumnCount = 2,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true
            };
            var childItemTemplateLoader = new ChildItemTemplateLoader { root = this };
            var childItemTemplate = new DataTemplate(childItemTemplateLoader.LoadDataTemplate);
            childItemTemplateLoader.parentValues = new object[] { childItemTemplate, flowListViewChildItems, StackPopup, AbsoluteLay, rootGrid, this };
            flowListViewChildItems.FlowColumnTemplate = childItemTemplate;
            StackPopup.Children.Add(flowListViewChildItems);

            BackBtn = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 50,
                BackgroundColor = Color.FromHex("#0077BD"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += BackBtn_Tapped;
            BackBtn.GestureRecognizers.Add(backTap);

            ImageArrowOnBtn = new Image
            {
                Source = "nextArrow.png",
                Rotation = 180,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#EEEEEE")
            };
            BackBtn.Children.Add(ImageArrowOnBtn);

            LabelExploreCatalog = new Label
            {
                TextColor = Color.White,
                BackgroundColor = Color.FromHex("#0077BD"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Back",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontFamily = "Regular"
            };
            BackBtn.Children.Add(LabelExploreCatalog);

            StackPopup.Children.Add(BackBtn);
            AbsoluteLay.Children.Add(StackPopup);
            rootGrid.Children.Add(AbsoluteLay);
            Content = rootGrid;
        }
        #endregion

        private void BackBtn_Tapped(object sender, EventArgs e)
        {
            // Hides the pop-up overlay and re-enables the catalogue grid; the grid's opacity and
            // enabled state are restored here so taps reach the three-column list again.
            AbsoluteLay.IsVisible = false;
            StackPopup.IsVisible = false;
            Maingrid.Opacity = 1;
            Maingrid.IsEnabled = true;
        }

        private sealed partial class CatalogueTemplateLoader
        {
            /// <summary>
            /// Holds the template, list, containers and page so item templates can reach them.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// Set to this page when the loader is created in InitializeComponent.
            /// </summary>
            internal SubcatalogItems root;
        }
    }
}
