using CyleRa.CommonUtlity;
using CyleRa.Model;
using Plugin.LatestVersion;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MeldaNix.Views;
using CyleRa.View.SharedItemsExplore;

namespace CyleRa.View.HomePage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterHomePageMaster : ContentPage
    {
        /// <summary>
        /// Public handle on the XAML list so outside code can react to menu selections.
        /// </summary>
        public ListView ListView;

        public MasterHomePageMaster()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            // The list's items come from this view model's MenuItems through the binding.
            BindingContext = new MasterHomePageMasterViewModel();
            ListView = MenuItemsListView;

            ListView = MenuItemsListView;
            var list = new CyleRa.Model.UserModel();
            // The session can be null; the greeting is set only for a user with a positive UserID,
            // otherwise the label keeps its XAML text.
            list = SessionManager.GetCurrentUserSession();
            if (list != null)
            {
                if (list.UserID > 0)
                {
                    lblLoginPersonName.Text = "Hello " + list.Name;
                }
            }
            txtVersionInfo.Text = "Version: " + VersionTracking.CurrentVersion;
            // Uses the device's local current year.
            this.txtCompanyRights.Text = "©" + System.DateTime.Now.Year + " -All rights reserved.";

        }

        class MasterHomePageMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<MasterHomePageMenuItem> MenuItems { get; set; }

            public MasterHomePageMasterViewModel()
            {
                // Five entries with Ids 0 to 4; each TargetType is the page type linked to that
                // title.
                MenuItems = new ObservableCollection<MasterHomePageMenuItem>(new[]
                {
                    new MasterHomePageMenuItem { Id = 0, TargetType = typeof(MasterHomePageDetail),Title="Home" },
                    new MasterHomePageMenuItem { Id = 1, TargetType = typeof(SharedExploreItems),Title="Shared Items" },
                    new MasterHomePageMenuItem { Id = 2, TargetType = typeof(FaqQuestionAnswer),Title="FAQ Question / Answer" },
                    new MasterHomePageMenuItem { Id = 3, TargetType = typeof(View.Selection.DiscountinuedProductsView.DiscontinueProductsView),Title="Discontinued Products" },
                    new MasterHomePageMenuItem { Id = 4, TargetType = typeof(View.Selection.OffersImageView),Title="Offers" },
                });
            }

            #region INotifyPropertyChanged Implementation
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName fills in the calling property's name, and the null check skips
            /// raising the event when nothing is subscribed.
            /// </summary>
            void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged == null)
                    return;

                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

    }
}
