using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.ViewModel.Selection.Panel;
using static Xamarin.Forms.Device;
using System.Net.Http;
using Newtonsoft.Json;
using CyleRa.ViewModel.Selection;
using CyleRa.Models;
using System.Drawing;
using System.Net.Http.Headers;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoltageMonitoringView : ContentPage
    {
        string saveBtn = "";
        public VoltageMonitoringView()
        {
            InitializeComponent();
        }

        // Item template of the project name list.
        DataTemplate ProjectNameItemTemplate => new DataTemplate(CreateNameCell);

        // Item template of the section name list.
        DataTemplate SectionNameItemTemplate => new DataTemplate(CreateNameCell);

        /// <summary>
        /// Builds the cell for both name lists, so the project and section lists always look the
        /// same. Static because it is passed as the DataTemplate factory and uses no page state.
        /// </summary>
        static ViewCell CreateNameCell()
        {
            var nameLabel = new Label
            {
                TextColor = Xamarin.Forms.Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Binding to "." shows the item itself, so each list item is expected to be the name
            // string rather than an object with a name property.
            nameLabel.SetBinding(Label.TextProperty, new Binding("."));

            // The white padded stack with a margin makes each name stand apart as a separate tile.
            var cellStack = new StackLayout
            {
                BackgroundColor = Xamarin.Forms.Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            cellStack.Children.Add(nameLabel);

            return new ViewCell { View = cellStack };
        }
       
    }
}
