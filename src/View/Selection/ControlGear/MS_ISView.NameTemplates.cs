/*
 * Gives the project and section name lists on this page the same row look: a bold, centered black
 * label on a padded white stack, showing the list item itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear
{
    public partial class MS_ISView : ContentPage
    {
        private void InitializeNameListTemplates()
        {
            // The template calls the factory for each cell it builds, so every row gets its own
            // label and stack instead of sharing one view.
            ProjectNameList.ItemTemplate = new DataTemplate(CreateProjectNameCell);
            SectionNameList.ItemTemplate = new DataTemplate(CreateSectionNameCell);
        }

        private static ViewCell CreateProjectNameCell()
        {
            return CreateNameCell();
        }

        private static ViewCell CreateSectionNameCell()
        {
            return CreateNameCell();
        }

        private static ViewCell CreateNameCell()
        {
            var nameLabel = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The "." path binds the text to the whole list item, not to a property of it.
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
