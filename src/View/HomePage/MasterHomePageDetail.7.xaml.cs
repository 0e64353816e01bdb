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
    }
}
