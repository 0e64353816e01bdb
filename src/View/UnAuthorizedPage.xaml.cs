/*
 * Shows one explanatory panel on a page that blocks normal use, chosen from static App flags
 * checked in priority order. Each of the three tap and click handlers launches the app with the
 * fixed package id and then closes this app.
 */
using System;
using CyleRa.CommonUtlity;
using CyleRa.DependencyServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnAuthorizedPage : ContentPage
    {
        public UnAuthorizedPage()
        {
            InitializeComponent();
            // Converts pixels to device-independent units so the button spans the screen; for
            // example 1080 px at density 3 gives 360.
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var width = mainDisplayInfo.Width / mainDisplayInfo.Density;
            var height = mainDisplayInfo.Height / mainDisplayInfo.Density;
            OfflineModebtn.WidthRequest = width;
            // The first matching flag wins and returns, so only one panel becomes visible.
            if (App.IsInternetRequiredForLogin)
            {
                NoInternetConnectedForLogin.IsVisible = true;
                return;
            }
            if (App.IsContainerAppInstalled)
            {
                if (App.IsUserNotLoggedInToContainer)
                {
                    ContainerLoginRequired.IsVisible = true;
                    return;
                }
                if (App.IsUserBlock)
                {
                    userBlockStackID.IsVisible = true;
                    return;
                }
                // When both flags are set, offline mode is shown instead of the
                // open-from-container panel.
                if (App.IsAppLaunchedOffline)
                {
                    OfflineMode.IsVisible = true;
                    return;
                }
                else if (App.IsAppOpenFromContainer)
                {
                    OpenAppFromContainer.IsVisible = true;
                    return;
                }
            }
            else
            {
                // If the other app is installed but no flag is set, no panel is shown.
                userContainerAppNotInstalled.IsVisible = true;
            }
        }

        private void InstallContainerApp_Tapped(object sender, EventArgs e)
        {
            // Closing runs right after the launch request.
            DependencyService.Get<IDeviceUniqID>().LaunchApp("com.zenvevex.MeldaNix");
            DependencyService.Get<ExitApp>().CloseApp();
        }

        private void OfflineMode_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IDeviceUniqID>().LaunchApp("com.zenvevex.MeldaNix");
            DependencyService.Get<ExitApp>().CloseApp();
        }

        private void OnOpenAppfromContainer(object sender, EventArgs e)
        {
            DependencyService.Get<IDeviceUniqID>().LaunchApp("com.zenvevex.MeldaNix");
            DependencyService.Get<ExitApp>().CloseApp();
        }
    }
}
