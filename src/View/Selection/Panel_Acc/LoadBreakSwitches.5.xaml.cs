using System.Net.Http;
using System.Runtime.CompilerServices;
using CyleRa.Model;
using CyleRa.Scripts;
using CyleRa.ViewModels;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;

#pragma warning disable CS0168
#pragma warning disable CS0025
#pragma warning disable CS0219

namespace CyleRa.View.Selection.Panel_Acc
{
    public partial class LoadBreakSwitches : ContentPage
    {
        public LoadBreakSwitches()
        {
            InitializeComponent();
            // Both lists share one template layout but call the factory separately, so neither
            // holds the other's cells.
            ProjectNameList.ItemTemplate = CreateNameItemTemplate();
            SectionNameList.ItemTemplate = CreateNameItemTemplate();
        }

        /// <summary>
        /// Builds the centred bold name row used by the project and section lists.
        /// </summary>
        private static DataTemplate CreateNameItemTemplate()
        {
            // The factory runs once per displayed cell, so each row gets its own label and stack.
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
                // Binding to "." shows each item itself as the text, so the lists expect plain
                // name strings; any other item type shows its ToString result.
                nameLabel.SetBinding(Label.TextProperty, new Binding("."));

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
