/*
 * Shows a full-screen notice for either lost connectivity or an unavailable server. The
 * constructor used picks the layout: the parameterless one shows the retry panel and hides the
 * server-down panel, while the string overload fills in the outage text, shows the back panel and
 * hides the internet label. Retry re-checks connectivity and, on success, opens the home page. The
 * back button closes the app through a platform service.
 */
namespace CyleRa.View {
    using System;
    using System.Linq;
    using System.Text;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;          
    using CyleRa.View.HomePage;
    using CyleRa.Interface;
    using CyleRa.CommonUtlity;
    
    
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class NoInternetPage : ContentPage {
        
        /// <summary>
        /// Holds the result of the latest connectivity check; it is set and read only inside the
        /// retry handler.
        /// </summary>
        private bool IsInternetConnected;
        
        public CyleRa.CommonUtlity.CheckInternetConnection objCheckInternetConnection = new CyleRa.CommonUtlity.CheckInternetConnection();
        
        public NoInternetPage() {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            // The image is sized to half the screen width and height taken from App, and the retry
            // button spans the full width.
            NoInternetImage.WidthRequest = (App.Screen_Width * 0.5);
            NoInternetImage.HeightRequest = (App.Screen_Height * 0.5);
            this.RetryBtn.WidthRequest = App.Screen_Width;
            this.retryStack.IsVisible = true;
            this.ServerDown.IsVisible = false;
        }

        public NoInternetPage(string ServerError)
        {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            NoInternetImage.WidthRequest = (App.Screen_Width * 0.5);
            NoInternetImage.HeightRequest = (App.Screen_Height * 0.5);
            this.RetryBtn.WidthRequest = App.Screen_Width;            
            // Builds two sentences, each followed by a line break.
            StringBuilder strError = new StringBuilder();
            strError.Append("The server is currently unavailable.");
            strError.AppendLine();
            strError.Append("This may be due to a scheduled maintenance or a service outage of some kind.");
            strError.AppendLine();
            ServerDownTimeText.Text = strError.ToString();
            this.ServerDown.IsVisible = true;
            this.BackStack.IsVisible = true;
            this.InternettextLabel.IsVisible = false;
        }

        void RetryBtn_Clicked(object sender, EventArgs e)
        {
            // On success, a new home page is pushed modally over the current main page without
            // awaiting it; otherwise a platform toast is shown.
            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
            if (IsInternetConnected)
            {
                Application.Current.MainPage.Navigation.PushModalAsync(new MasterHomePage());
            }
            else
            {
                DependencyService.Get<ToastMessage>().Show("No Internet! Please try later");
            }
        }

        /// <summary>
        /// Returning false leaves the hardware back key to its default handling instead of
        /// cancelling it.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        void BackBtn_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<ExitApp>().CloseApp();
        }
    }
}
