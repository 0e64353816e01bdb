/*
 * Builds, in code, the visual tree for one product row of the search page's product list and
 * returns it wrapped in a ViewCell. Each call makes a fresh set of controls with its own name
 * scope, so every row owns its own labels, image and tap recognizer. The row's labels and header
 * colour bind to the row's product (Family, SubFamily, Color, CATNO, Description, MRP). Tapping
 * the cart image calls the enclosing page's AddtoCart_Tapped handler with the row's CATNO as the
 * tap parameter. The tree is a white shadowed Frame holding a coloured header strip above a body
 * with details on the left and the cart image on the right.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using CyleRa.Model;
using CyleRa.ViewModel;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        private sealed partial class ProductItemTemplate
        {
            /// <summary>
            /// Page whose AddtoCart_Tapped receives every row's cart taps; it must be set before
            /// LoadDataTemplate runs, because subscribing the handler dereferences it and a null
            /// value throws there.
            /// </summary>
            internal SearchProducts root;
            /// <summary>
            /// Called once per row, so nothing is cached or shared between calls except the page
            /// reference and the font size each call reads.
            /// </summary>
            internal object LoadDataTemplate()
            {
                ViewCell viewCell = new ViewCell();
                // A separate name scope per cell lets every row register the same "AddToCart" name
                // without clashing with other rows or the page.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(viewCell, nameScope);

                // Read once and reused by the six small black labels in the body; the header
                // labels keep the default size.
                double smallFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

                // Fixed caption; only the label next to it is bound to data.
                Label familyCaption = new Label
                {
                    Text = "Family: ",
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };

                Label familyValue = new Label
                {
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start
                };
                // Binding paths resolve against the cell's binding context, which for a list row
                // is that row's item.
                familyValue.SetBinding(Label.TextProperty, "Family");

                // StartAndExpand takes the spare width on the left, so the Family pair stays left
                // and the Sub Family pair is pushed right.
                StackLayout familyRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                familyRow.Children.Add(familyCaption);
                familyRow.Children.Add(familyValue);

                Label subFamilyCaption = new Label
                {
                    Text = "Sub Family: ",
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };

                Label subFamilyValue = new Label
                {
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                subFamilyValue.SetBinding(Label.TextProperty, "SubFamily");

                // EndAndExpand on this row and its children keeps the Sub Family pair against the
                // header's right edge.
                StackLayout subFamilyRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                subFamilyRow.Children.Add(subFamilyCaption);
                subFamilyRow.Children.Add(subFamilyValue);

                StackLayout header = new StackLayout
                {
                    Margin = new Thickness(5.0),
                    Orientation = StackOrientation.Horizontal
                };
                // The header strip's background comes from the item's Color value, so each row can
                // have its own header colour behind the white text.
                header.SetBinding(VisualElement.BackgroundColorProperty, "Color");
                header.Children.Add(familyRow);
                header.Children.Add(subFamilyRow);

                // Caption labels here are bold, black and small, unlike the white header captions,
                // because they sit on the Frame's white background.
                Label catalogCaption = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Start,
                    Text = "Catalog Number: ",
                    FontSize = smallFontSize,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "Regular"
                };

                Label catalogValue = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = smallFontSize
                };
                catalogValue.SetBinding(Label.TextProperty, "CATNO");

                StackLayout catalogInner = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                catalogInner.Children.Add(catalogCaption);
                catalogInner.Children.Add(catalogValue);

                // Extra horizontal wrapper around the catalog pair, which itself carries
                // StartAndExpand.
                StackLayout catalogRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                catalogRow.Children.Add(catalogInner);

                Label descriptionCaption = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Start,
                    Text = "Description: ",
                    FontSize = smallFontSize,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "Regular"
                };

                Label descriptionValue = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = smallFontSize
                };
                descriptionValue.SetBinding(Label.TextProperty, "Description");

                // Vertical, so the description text appears under its caption rather than beside
                // it.
                StackLayout descriptionInner = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Vertical
                };
                descriptionInner.Children.Add(descriptionCaption);
                descriptionInner.Children.Add(descriptionValue);

                Label mrpCaption = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Start,
                    Text = "MRP: ",
                    FontSize = smallFontSize,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "Regular"
                };

                // The 10-unit right margin keeps the price text off the cart image column next to
                // it.
                Label mrpValue = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0.0, 0.0, 10.0, 0.0),
                    FontSize = smallFontSize
                };
                mrpValue.SetBinding(Label.TextProperty, "MRP");

                StackLayout mrpRow = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal
                };
                mrpRow.Children.Add(mrpCaption);
                mrpRow.Children.Add(mrpValue);

                StackLayout mrpContainer = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                mrpContainer.Children.Add(mrpRow);

                // Stacks the description block above the MRP block; together they follow the
                // catalog line in the details column.
                StackLayout descriptionRow = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                descriptionRow.Children.Add(descriptionInner);
                descriptionRow.Children.Add(mrpContainer);

                // Left column of the body: catalog line first, then description and price.
                StackLayout detailsColumn = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Vertical
                };
                detailsColumn.Children.Add(catalogRow);
                detailsColumn.Children.Add(descriptionRow);

                // The image is loaded from a bundled file by name and sized 60 by 30; EndAndExpand
                // pushes it toward the right of the body.
                Image addToCartImage = new Image
                {
                    Source = ImageSource.FromFile("AddtoCart.png"),
                    WidthRequest = 60.0,
                    HeightRequest = 30.0,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BackgroundColor = Color.Transparent
                };
                ((INameScope)nameScope).RegisterName("AddToCart", addToCartImage);
                // StyleId carries the same "AddToCart" string as the registered name.
                addToCartImage.StyleId = "AddToCart";

                // Taps are handled through the Tapped event rather than a bound command.
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // The recognizer inherits the row's binding context, so its CommandParameter
                // becomes this row's CATNO and reaches the handler as the tap's Parameter, telling
                // it which product was tapped.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CATNO");
                // Every row subscribes the same page method, so one handler serves all rows and
                // distinguishes them only by the parameter.
                tapGestureRecognizer.Tapped += root.AddtoCart_Tapped;
                // A single tap is enough to fire Tapped.
                tapGestureRecognizer.NumberOfTapsRequired = 1;
                addToCartImage.GestureRecognizers.Add(tapGestureRecognizer);

                // Right column of the body; Start keeps the image at the top even when the
                // description makes the row taller.
                StackLayout imageColumn = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                imageColumn.Children.Add(addToCartImage);

                // Places the details column and the image column side by side, with 5 units of
                // margin around them.
                StackLayout body = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(5.0)
                };
                body.Children.Add(detailsColumn);
                body.Children.Add(imageColumn);

                // Vertical by default: the coloured header strip sits above the body.
                StackLayout content = new StackLayout
                {
                    Margin = new Thickness(5.0)
                };
                content.Children.Add(header);
                content.Children.Add(body);

                // Card look per row: a shadowed frame with small rounded corners and an opaque
                // white background; the zero top margin and 5-unit bottom margin leave a gap only
                // below each card, so rows do not add up double spacing.
                Frame frame = new Frame
                {
                    HasShadow = true,
                    CornerRadius = 2f,
                    Margin = new Thickness(5.0, 0.0, 5.0, 5.0),
                    Padding = new Thickness(2.0),
                    BackgroundColor = new Color(1.0, 1.0, 1.0, 1.0),
                    Content = content
                };

                // Outer wrapper that holds the Frame and becomes the cell's view.
                StackLayout outerLayout = new StackLayout();
                outerLayout.Children.Add(frame);

                // The ViewCell, not the layout, is returned, since a list row template must
                // produce a cell.
                viewCell.View = outerLayout;
                return viewCell;
            }
        }
    }
}
