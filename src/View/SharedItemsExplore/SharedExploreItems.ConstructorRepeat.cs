/*
 * Parameterless constructor for a XAML-compiled Xamarin.Forms page that only loads its markup.
 */
using CyleRa.Models;
using CyleRa.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.SharedItemsExplore
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SharedExploreItems : ContentPage
    {
        public SharedExploreItems()
        {
            // Builds the XAML-declared controls, so named elements can be used only after this
            // call.
            InitializeComponent();
           
        }

    }
}
