/*
 * Builds, entirely in code, the list-cell template for the shared-items page. Each cell is a card
 * showing the row's catalog number, MRP and description through bindings. The two small static
 * helpers supply every caption label and every bound value label in the card. Two tap recognizers
 * carry the row's CATNO as their parameter. A tap on the card raises ListView_ItemTapped, and a
 * tap on the cart image raises AddToCartIconClick_Tapped.
 */
using System.Linq;
using Acr.UserDialogs;
using CyleRa.DatabaseSqlLite;
using CyleRa.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.SharedItemsExplore
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SharedExploreItems : ContentPage
    {
        // The side menu's Shared Items: the shared cart rows, newest first, in the page's "HomePage" mode.
        public SharedExploreItems() : this(new CartDB().GetCartlist().Where(s => s.status.Equals(true)).OrderByDescending(s => s.ItemAddedDate).ToList(), "HomePage")
        {
        }

        // Card template for each shared item: catalog number, MRP, description and an add-to-cart icon.
        private DataTemplate CreateItemTemplate()
        {
            // The factory lambda runs each time the list needs a new cell, so each cell gets its
            // own layouts, labels and gesture recognizers. Every binding inside resolves against
            // that cell's row.
            return new DataTemplate(() =>
            {
                var cellLayout = new StackLayout();
                // This recognizer sits on the outermost layout, so it covers the whole card.
                // Binding its CommandParameter to CATNO lets ListView_ItemTapped read the row's
                // catalog number from the event's Parameter.
                var itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                itemTap.Tapped += ListView_ItemTapped;
                itemTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("CATNO"));
                cellLayout.GestureRecognizers.Add(itemTap);

                // The colour uses RGBA components in the 0 to 1 range, so (1, 1, 1, 1) is opaque
                // white behind the card.
                var frame = new Frame
                {
                    HasShadow = true,
                    CornerRadius = 2f,
                    Margin = new Thickness(5, 0, 5, 5),
                    Padding = new Thickness(2),
                    BackgroundColor = new Color(1, 1, 1, 1)
                };

                var content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(5)
                };

                var detailsLayout = new StackLayout { Orientation = StackOrientation.Vertical };

                // A horizontal row places the caption and its bound value side by side on one
                // line. The MRP and description rows below repeat this pattern.
                var catalogLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal
                };
                catalogLayout.Children.Add(CreateCaptionLabel("Catalog Number :"));
                catalogLayout.Children.Add(CreateValueLabel("CATNO"));
                detailsLayout.Children.Add(catalogLayout);

                var mrpLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal
                };
                mrpLayout.Children.Add(CreateCaptionLabel("MRP: "));
                mrpLayout.Children.Add(CreateValueLabel("MRP"));
                detailsLayout.Children.Add(mrpLayout);

                content.Children.Add(detailsLayout);

                var bottomLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

                var descriptionLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal
                };
                descriptionLayout.Children.Add(CreateCaptionLabel("Description: "));
                descriptionLayout.Children.Add(CreateValueLabel("Description"));
                bottomLayout.Children.Add(descriptionLayout);

                // EndAndExpand gives this column the width left over after the description. That
                // pushes the cart icon to the right edge of the bottom row.
                var cartLayout = new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand };
                var addToCartIconClick = new Image
                {
                    StyleId = "AddToCartIconClick",
                    Source = ImageSource.FromFile("AddtoCart.png"),
                    WidthRequest = 80,
                    HeightRequest = 40,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    BackgroundColor = Color.Transparent
                };
                // This binds the same CATNO as the card-wide tap. AddToCartIconClick_Tapped
                // therefore receives the row's catalog number as the event parameter.
                var addToCartTap = new TapGestureRecognizer();
                addToCartTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("CATNO"));
                addToCartTap.Tapped += AddToCartIconClick_Tapped;
                addToCartTap.NumberOfTapsRequired = 1;
                addToCartIconClick.GestureRecognizers.Add(addToCartTap);
                cartLayout.Children.Add(addToCartIconClick);
                bottomLayout.Children.Add(cartLayout);

                content.Children.Add(bottomLayout);

                frame.Content = content;
                cellLayout.Children.Add(frame);

                // The ViewCell's root is the layout holding the card-wide tap recognizer, so taps
                // anywhere in the card reach it.
                return new ViewCell { View = cellLayout };
            });
        }

        /// <summary>
        /// Caption labels carry fixed text and no binding, so every cell shows the same bold
        /// captions. Only the value labels vary per row.
        /// </summary>
        private static Label CreateCaptionLabel(string text)
        {
            return new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                FontFamily = "Regular"
            };
        }

        /// <summary>
        /// The label's text comes only from the binding on the given path. The path must name a
        /// property of the row object, such as CATNO, MRP or Description.
        /// </summary>
        private static Label CreateValueLabel(string bindingPath)
        {
            var label = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            label.SetBinding(Label.TextProperty, new Binding(bindingPath));
            return label;
        }
    }
}
