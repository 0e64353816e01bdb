/*
 * Builds the item templates for the page's name lists; both templates share one factory that draws
 * each name as bold, centred black text on a padded white block.
 */
using Xamarin.Forms;

namespace CyleRa.View.Selection.Agri_Products
{
    public partial class SparesView : ContentPage
    {
        private DataTemplate CreateProjectNameTemplate()
        {
            // The factory is passed as a delegate, so each row gets its own new cell.
            return new DataTemplate(CreateNameCell);
        }

        private DataTemplate CreateSectionNameTemplate()
        {
            return new DataTemplate(CreateNameCell);
        }

        private static object CreateNameCell()
        {
            var nameLabel = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Binding to "." shows the bound item itself as the text.
            nameLabel.SetBinding(Label.TextProperty, ".");

            var cellStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            cellStack.Children.Add(nameLabel);

            return new ViewCell { View = cellStack };
        }
    }
}
