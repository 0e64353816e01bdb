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
