/*
 * Builds the cell templates for project and section names; both lists get the same look, a bold,
 * centred black label inside a padded white stack.
 */
using Xamarin.Forms;

namespace CyleRa.View.Selection.EMS.DPM
{
    public partial class DPMPricingAppView : ContentPage
    {
        private static DataTemplate ProjectNameCellTemplate()
        {
            return CreateNameCellTemplate();
        }

        private static DataTemplate SectionNameCellTemplate()
        {
            return CreateNameCellTemplate();
        }

        private static DataTemplate CreateNameCellTemplate()
        {
            // The factory runs once for each cell created, so every cell gets its own label and
            // stack.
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
                // The path "." binds to the list item itself, not to one of its properties.
                nameLabel.SetBinding(Label.TextProperty, ".");

                var cellStack = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(5),
                    Padding = new Thickness(10)
                };
                cellStack.Children.Add(nameLabel);

                // The stack is wrapped in a ViewCell because list templates must produce cells.
                return new ViewCell { View = cellStack };
            });
        }
    }
}
