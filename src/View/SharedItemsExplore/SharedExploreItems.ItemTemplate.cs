/*
 * Defines how the page's list rows look: two data templates share one factory that wraps a bold,
 * centered, black label in a white, padded box.
 */
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using CyleRa.Model;
using Plugin.LatestVersion;

namespace CyleRa.View.SharedItemsExplore
{
    public partial class SharedExploreItems : ContentPage
    {
        /// <summary>
        /// Both templates use the same factory, so project and section rows look identical, and
        /// editing CreateItemCell changes both.
        /// </summary>
        private readonly DataTemplate ProjectNameItemTemplate = new DataTemplate(CreateItemCell);

        private readonly DataTemplate SectionNameItemTemplate = new DataTemplate(CreateItemCell);

        private static object CreateItemCell()
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The path "." binds to the whole item, so each row shows the item itself as text.
            label.SetBinding(Label.TextProperty, ".");

            var layout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            layout.Children.Add(label);

            // Returned as a ViewCell, the cell type the list needs for a custom layout.
            return new ViewCell { View = layout };
        }
    }
}
