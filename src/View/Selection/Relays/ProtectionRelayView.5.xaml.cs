using DLToolkit.Forms.Controls;
using CyleRa.Model;
using CyleRa.SQLite;
using CyleRa.ViewModel;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Relays
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProtectionRelayView : ContentPage
    {
        public ProtectionRelayView()
        {
            InitializeComponent();
            // Must run after InitializeComponent, since the list fields are null until the XAML
            // loads.
            ApplyListTemplates();
        }

        private void ApplyListTemplates()
        {
            ProjectNameList.ItemTemplate = new DataTemplate(CreateNameCell);
            SectionNameList.ItemTemplate = new DataTemplate(CreateNameCell);
        }

        /// <summary>
        /// Builds one cell per call, so each row gets its own label and layout; shared between the
        /// project and section lists because both show plain name strings.
        /// </summary>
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
            // Binding path "." binds the label to the item itself, so list items must be strings
            // or have a useful ToString.
            nameLabel.SetBinding(Label.TextProperty, ".");

            var layout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            layout.Children.Add(nameLabel);

            return new ViewCell { View = layout };
        }
    }
}
