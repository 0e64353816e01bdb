/*
 * Sets up the code side of a compiled XAML content page: the constructor loads its layout, and
 * each page instance creates its own local database controller.
 */
using CyleRa.Controller;
using CyleRa.View.ScannerPage;
using CyleRa.View.ScannerTestPage;
using CyleRa.View.Tabs;
using Plugin.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.SharedItemsExplore
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SharedExploreItems : ContentPage
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the controller already exists
        /// when InitializeComponent builds the page.
        /// </summary>
        LocalDataBaseController localDataBaseController = new LocalDataBaseController();
        public SharedExploreItems()
        {
            InitializeComponent();
        }
    }
}
