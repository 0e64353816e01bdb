/*
 * Builds the view for one banner item: a two-row grid with an image filling both rows and a
 * half-transparent caption strip over its bottom row. The image shows the item's BannerImage bytes
 * through the ByteArrayToImage converter and reacts to a single tap, while the caption shows
 * BannerImageTitle. All bindings resolve against whatever BindingContext the returned view is
 * given.
 */
using Xamarin.Forms;

namespace CyleRa.View.HomePage
{
    public partial class MasterHomePageDetail : ContentPage
    {
        //----------------------Child View -------------------------

        public Xamarin.Forms.View LoadDataTemplate()
        {
            Grid gridHeader = new Grid();
            RowDefinition rowDef0 = new RowDefinition(), rowDef1 = new RowDefinition();
            // With one star row, row 0 takes all height left after row 1, which sizes to the
            // caption.
            rowDef0.Height = new GridLength(200, GridUnitType.Star);
            rowDef1.Height = new GridLength(20, GridUnitType.Auto);

            gridHeader.RowDefinitions.Add(rowDef0);
            gridHeader.RowDefinitions.Add(rowDef1);

            Image image = new Image
            {
                Aspect = Aspect.AspectFill
            };
            // Spanning both rows lets the caption strip sit over the image instead of below it.
            image.SetValue(Grid.RowSpanProperty, 2);
            object converter;
            // Page resources are checked first, then the application's.
            if (!Resources.TryGetValue("ByteArrayToImage", out converter))
                converter = Application.Current.Resources["ByteArrayToImage"];
            image.SetBinding(Image.SourceProperty, new Binding("BannerImage") { Converter = (IValueConverter)converter });
            gridHeader.Children.Add(image);

            var imageTappedGesture = new TapGestureRecognizer();
            imageTappedGesture.NumberOfTapsRequired = 1;

            imageTappedGesture.Tapped += OnBannerImageTap;

            // Binding "." makes the bound item itself the tap parameter, so the handler can tell
            // which banner was tapped.
            imageTappedGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            image.GestureRecognizers.Add(imageTappedGesture);

            var bannerName = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            bannerName.SetBinding(Label.TextProperty, "BannerImageTitle");

            StackLayout LabelStackLayout = new StackLayout
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 128),
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            LabelStackLayout.SetValue(Grid.RowProperty, 1);

            LabelStackLayout.Children.Add(bannerName);

            gridHeader.Children.Add(LabelStackLayout);

            return gridHeader;
        }
    }
}
