/*
 * Builds the list item templates for project and section names, where each row is a bold, centred
 * black label inside a padded white stack.
 */
using Plugin.LatestVersion;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear.Contactors
{
    public partial class PowerContactorsView : ContentPage
    {
        /// <summary>
        /// Each read of this property creates a new DataTemplate, and both properties use the same
        /// cell factory, so the two lists look the same.
        /// </summary>
        private DataTemplate ProjectNameItemTemplate => new DataTemplate(CreateNameCell);

        private DataTemplate SectionNameItemTemplate => new DataTemplate(CreateNameCell);

        private static ViewCell CreateNameCell()
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The "." path binds the label to the item itself rather than to one of its
            // properties.
            label.SetBinding(Label.TextProperty, ".");

            var stack = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            stack.Children.Add(label);

            return new ViewCell { View = stack };
        }
    }

}
