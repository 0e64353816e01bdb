/*
 * Builds the cell template for the product grid on the product search page and supplies a
 * case-insensitive keyword filter for the same page. Each cell is a shadowed frame holding an
 * image frame and a name label. The image goes through the ByteArrayToImage converter, and the
 * frame sizes come from each item's own properties. Tapping an image calls OnPQImageTap_Tapped
 * with the tapped item.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SQLite;
using CyleRa.CommonUtlity;
using CyleRa.Model;
using Xamarin.Essentials;
using Plugin.Connectivity;
using Acr.UserDialogs;
using CyleRa.Model.SearchKeyword;
using static DLToolkit.Forms.Controls.FlowListView;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        #region Global data type values
        /// <summary>
        /// These are static, so they are read once, from the main page's size at the moment the
        /// class is first used, and later size changes are not picked up.
        /// </summary>
        public static double ScreenWidth = Application.Current.MainPage.Width;
        public static double ScreenHeight = Application.Current.MainPage.Height;
        #endregion Global data type values.

        #region Constructor and Life Cycle events
        /// <summary>
        /// Lowercases both sides and tests for a substring, so a keyword "Road Bike" matches search
        /// text "BIK".
        /// </summary>
        private bool IsKeywordMatch(KeywordSearchModel s) => s.KeyWord.ToLower().Contains(xSearchBarProducts.Text.ToLower());
        #endregion Constructor and Life Cycle events

        #region Product item template
        private DataTemplate CreateProductItemTemplate()
        {
            // The factory runs for each cell created, so every item gets its own controls bound to
            // that item's BindingContext.
            return new DataTemplate(() =>
            {
                var productImage = new Image
                {
                    Aspect = Aspect.AspectFill,
                    Margin = new Thickness(0, 0, 0, 0),
                    BackgroundColor = Color.Transparent
                };
                object imageConverter;
                // Page resources are checked first, then application resources; the `as` cast
                // below yields a null converter if the found value is not an IValueConverter.
                if (!Resources.TryGetValue("ByteArrayToImage", out imageConverter))
                {
                    imageConverter = Application.Current.Resources["ByteArrayToImage"];
                }
                productImage.SetBinding(Image.SourceProperty, new Binding("ItemImageURL", converter: imageConverter as IValueConverter));

                var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                imageTap.Tapped += OnPQImageTap_Tapped;
                // "." binds the whole item, letting the tap handler tell which product was tapped.
                imageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                productImage.GestureRecognizers.Add(imageTap);

                var imageFrame = new Frame
                {
                    Padding = new Thickness(5),
                    CornerRadius = 10,
                    Content = productImage
                };
                // Width and height come from the item model, so cell sizing is decided per item
                // rather than fixed here.
                imageFrame.SetBinding(VisualElement.WidthRequestProperty, "InternalFrameWidth");
                imageFrame.SetBinding(VisualElement.HeightRequestProperty, "MidFrameSize");

                var nameLabel = new Label
                {
                    TextColor = Color.Black,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "ItemName");

                var itemStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Orientation = StackOrientation.Vertical
                };
                itemStack.Children.Add(imageFrame);
                itemStack.Children.Add(nameLabel);

                var itemFrame = new Frame
                {
                    HasShadow = true,
                    CornerRadius = 10,
                    Margin = new Thickness(2, 5, 2, 2),
                    Padding = new Thickness(2, 2, 2, 5),
                    Content = itemStack
                };
                // The outer frame's height binds to ExtFrameHeight, separately from the inner
                // image frame's MidFrameSize.
                itemFrame.SetBinding(VisualElement.HeightRequestProperty, "ExtFrameHeight");
                return itemFrame;
            });
        }
        #endregion Product item template
    }
}
