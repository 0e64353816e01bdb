/*
 * Gives the project and section name lists one shared row layout, a bold, centered black label on
 * a padded white panel.
 */
using Xamarin.Forms;

namespace CyleRa.View.Selection.ControlGear
{
    public partial class ControlGear_AccView : ContentPage
    {
        #region List Item Templates
        private void SetListItemTemplates()
        {
            // Each list gets its own DataTemplate whose factory calls CreateNameCell, so every row
            // gets a new cell instead of sharing one view.
            ProjectNameList.ItemTemplate = new DataTemplate(() => CreateNameCell());
            SectionNameList.ItemTemplate = new DataTemplate(() => CreateNameCell());
        }

        private static ViewCell CreateNameCell()
        {
            Label nameLabel = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The path "." binds the label text to the whole list item, not to one of its
            // properties.
            nameLabel.SetBinding(Label.TextProperty, ".");

            StackLayout nameStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            nameStack.Children.Add(nameLabel);

            return new ViewCell { View = nameStack };
        }
        #endregion List Item Templates
    }
}
