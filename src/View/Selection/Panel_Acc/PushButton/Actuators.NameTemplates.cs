/*
 * Builds the template that shows project and section names in a list: each item becomes a centred
 * bold label inside a padded white stack.
 */
using Xamarin.Forms;

namespace CyleRa.View.Selection.Panel_Acc.PushButton
{
    public partial class Actuators : ContentPage
    {
        /// <summary>
        /// Expression-bodied, so every read builds a new DataTemplate rather than a cached one.
        /// </summary>
        private DataTemplate ProjectNameItemTemplate => CreateNameItemTemplate();

        private DataTemplate SectionNameItemTemplate => CreateNameItemTemplate();

        internal static DataTemplate CreateNameItemTemplate()
        {
            // The lambda runs for each cell created, so rows share no views.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label
                {
                    TextColor = Color.Black,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                // Path "." binds to the item itself, so a plain string shows as-is.
                nameLabel.SetBinding(Label.TextProperty, ".");

                var itemStack = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(5),
                    Padding = new Thickness(10)
                };
                itemStack.Children.Add(nameLabel);

                return new ViewCell { View = itemStack };
            });
        }
    }
}
