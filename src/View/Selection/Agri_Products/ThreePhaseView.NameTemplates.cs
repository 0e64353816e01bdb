/*
 * Builds the list cells for project and section names, each a white, padded box holding one bold,
 * centered, black label bound to the item.
 */
using Xamarin.Forms;

namespace CyleRa.View.Selection.Agri_Products
{
    public partial class ThreePhaseView : ContentPage
    {
        #region List Item Templates
        /// <summary>
        /// Each read of this property creates a new DataTemplate, and both templates use
        /// CreateNameCell, so the two lists render alike.
        /// </summary>
        private static DataTemplate ProjectNameItemTemplate => new DataTemplate(CreateNameCell);

        private static DataTemplate SectionNameItemTemplate => new DataTemplate(CreateNameCell);

        private static object CreateNameCell()
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The "." path binds the label text to the list item itself rather than to one of its
            // properties.
            label.SetBinding(Label.TextProperty, ".");

            var stack = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10),
                Children = { label }
            };

            return new ViewCell { View = stack };
        }
        #endregion
    }
}
