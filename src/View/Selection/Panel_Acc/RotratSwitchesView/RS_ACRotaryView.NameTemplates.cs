/*
 * Builds the item template for the project-name and section-name lists, showing each item as bold,
 * centered black text on a padded white card.
 */
using Xamarin.Forms;

namespace CyleRa.View.Selection.Panel_Acc.RotratSwitchesView
{
    public partial class RS_ACRotaryView
    {
        #region List Templates

        void SetNameListTemplates()
        {
            // The factory runs once per cell, so each row gets its own Label and StackLayout.
            ProjectNameList.ItemTemplate = new DataTemplate(() => CreateNameCell());
            SectionNameList.ItemTemplate = new DataTemplate(() => CreateNameCell());
        }

        static ViewCell CreateNameCell()
        {
            var nameLabel = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Binding path "." binds the item itself, so the label shows the item's own text, such
            // as a plain name string.
            nameLabel.SetBinding(Label.TextProperty, ".");

            var cardStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            cardStack.Children.Add(nameLabel);

            return new ViewCell { View = cardStack };
        }

        #endregion List Templates
    }
}
