using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.HomePage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterHomePageDetail : ContentPage
    {
        public MasterHomePageDetail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a fresh cell on every call, because one view cannot sit in two rows; both
        /// templates share it so their rows look alike.
        /// </summary>
        private static ViewCell CreateItemCell()
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Path "." binds the caption to the item itself rather than to a property, so each
            // entry appears as its own text.
            label.SetBinding(Label.TextProperty, ".");

            var layout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            layout.Children.Add(label);

            return new ViewCell { View = layout };
        }

        private sealed partial class PrimaryItemTemplate
        {
            internal object LoadDataTemplate()
            {
                return CreateItemCell();
            }
        }

        private sealed class SecondaryItemTemplate
        {
            internal object LoadDataTemplate()
            {
                return CreateItemCell();
            }
        }
    }
}
