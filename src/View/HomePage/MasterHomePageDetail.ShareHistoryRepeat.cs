/*
 * Shows the user's share history, lets them pick a project and section, and adds that pair to a
 * cart with a quantity and a discount. Each time the page appears it checks connectivity and then
 * calls GetShareHistory, which checks the platform permission and lists the shared files, newest
 * first. Typing in the project entry filters Session.AllProjectsList. Tapping a project posts its
 * subdirectories to the server and binds the returned sections. The explore button opens the
 * AbsoluteLay overlay, and its okay button builds a Catalog and reloads the history. All methods
 * share the InternetStatus and status fields and the same three busy indicators.
 */
using Acr.UserDialogs;
using CarouselView.FormsPlugin.Abstractions;
using CyleRa.CommonUtlity;
using CyleRa.Model;
using CyleRa.View.CartList;
using CyleRa.View.Search;
using CyleRa.View.SettingsPage;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings;
using Plugin.Share;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.HomePage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterHomePageDetail : ContentPage
    {
        /// <summary>
        /// Subdirectory names of the project last tapped in ProjectNameList, filled by
        /// ProjectNameList_ItemTapped.
        /// </summary>
        private List<string> ProjectsList;
        /// <summary>
        /// A single client is reused by every SharedSectionData post made from this page.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// The last connectivity reading. Most handlers refresh it from CrossConnectivity right
        /// before they use it.
        /// </summary>
        bool InternetStatus;
        /// <summary>
        /// Permission flag for GetShareHistory. This code only ever sets it to true, so after one
        /// grant, later loads skip straight to reading the files.
        /// </summary>
        bool status;


        public MasterHomePageDetail()
        {
            InitializeComponent();

            // Connectivity is read once at construction. OnAppearing reads it again each time the
            // page is shown.
            InternetStatus = CrossConnectivity.Current.IsConnected;

            if (InternetStatus)
                xlastSharedItemslist.IsVisible = false;
                BtnExploreCatalog.IsVisible = false;
            }

            /// <summary>
            /// The add-to-cart overlay starts hidden and is opened only by
            /// OnBtnExploreCatalogTapped.
            /// </summary>
            AbsoluteLay.IsVisible = false;


        }
            carousel.ItemTemplate = new DataTemplate(LoadCarouselItemTemplate);
            xlastSharedItemslist.ItemTemplate = new DataTemplate(LoadSharedItemTemplate);
            ProjectNameList.ItemTemplate = new DataTemplate(LoadProjectNameTemplate);
            SectionNameList.ItemTemplate = new DataTemplate(LoadSectionNameTemplate);
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Connectivity is read on every appearance, so the history list reloads each time the
            // page comes back into view.
            checkPermissions();
            this.InternetStatus = CrossConnectivity.Current.IsConnected;
            if (InternetStatus)
            {
                xNoInterConnectionlbl.IsVisible = false;
                BtnExploreCatalog.IsVisible = true;
                GetShareHistory();
            }
            else
            {
                // When offline, every indicator and the list are hidden and only the no-connection
                // label stays, so no spinner is left running.
                aindicator.IsVisible = false;
                stackIndicator.IsVisible = false;
                ActivityIndicatorAbs.IsVisible = false;
                xlastSharedItemslist.IsRefreshing = false;
                xNoInterConnectionlbl.IsVisible = true;
                xlastSharedItemslist.IsVisible = false;
                BtnExploreCatalog.IsVisible = false;
            }


        }

        private async void GetShareHistory()
        {
            try
            {
                // The three indicators are shown together here, and every exit path below hides
                // them again.
                aindicator.IsVisible = true;
                stackIndicator.IsVisible = true;
                ActivityIndicatorAbs.IsVisible = true;

                // Android checks Storage and other platforms check Photos. A Denied result leaves
                // status unchanged. Any other non-granted result asks the platform IPermission
                // service, but status is not updated during this call.
                if (Device.RuntimePlatform == Device.Android)
                {
                    var permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                    if (permissionStatus == PermissionStatus.Granted)
                    {
                        status = true;
                    }
                    else if (permissionStatus == PermissionStatus.Denied)
                    {

                    }
                    else
                    {
                        var dialog = DependencyService.Get<IPermission>();
                        dialog.CheckStoragePermission();
                    }

                }
                else
                {
                    var permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                    if (permissionStatus == PermissionStatus.Granted)
                    {
                        status = true;
                    }
                    else if (permissionStatus == PermissionStatus.Denied)
                    {

                    }
                    else
                    {
                        var dialog = DependencyService.Get<IPermission>();
                        dialog.CheckStoragePermission();
                    }
                }

                // If status is false (denied, or a request still pending), the code skips to the
                // alert in the else branch.
                if (status == true)
                {
                    string AppFolderPath;
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        AppFolderPath = ShareHelper.GetAppDataFolderPath();
                    }
                    else
                    {
                        AppFolderPath = ShareHelper.GetExternalStoragePublicDirectory("CyleRa");
                    }

                    List<UploadSharedImage> files = new List<UploadSharedImage>();
                    // The history path is the app folder followed by "ShareHistory". Files are
                    // read only when a file exists at that exact path.
                    string filePath = AppFolderPath + "ShareHistory";
                    if (System.IO.File.Exists(filePath))
                    {
                        files = ShareHelper.GetAllFilesFromSharedHistoryDir();
                    }



                    // With nothing found, ShareHelper.Geneadsobjec is called and the directory is
                    // read a second time before the code decides the list is empty.
                    if (files.Count == 0)
                    {
                        ShareHelper.Geneadsobjec();
                        files = ShareHelper.GetAllFilesFromSharedHistoryDir();
                    }

                    if (files.Count == 0)
                    {
                        NoItemStackLayout.IsVisible = true;
                        xlastSharedItemslist.IsVisible = false;
                        aindicator.IsVisible = false;
                        stackIndicator.IsVisible = false;
                        ActivityIndicatorAbs.IsVisible = false;
                    }
                    else
                    {
                        // Even after a non-empty second read, the list is shown only if the
                        // history path now exists. Otherwise the empty-state layout is shown.
                        if (System.IO.File.Exists(filePath))
                        {

                            NoItemStackLayout.IsVisible = false;
                            xlastSharedItemslist.IsVisible = true;
                            // Sorted newest first: an item uploaded on the 5th is listed above one
                            // from the 3rd.
                            xlastSharedItemslist.ItemsSource = files.OrderByDescending(f => f.DateOfUpload);
                            xlastSharedItemslist.IsRefreshing = false;
                            aindicator.IsVisible = false;
                            stackIndicator.IsVisible = false;
                            ActivityIndicatorAbs.IsVisible = false;
                        }
                        else
                        {
                            NoItemStackLayout.IsVisible = true;
                            xlastSharedItemslist.IsVisible = false;
                            aindicator.IsVisible = false;
                            stackIndicator.IsVisible = false;
                            ActivityIndicatorAbs.IsVisible = false;
                        }


                    }

                }
                else
                {
                    UserDialogs.Instance.Alert("Storage Permission Required please enable Storage Permission from Permission page to see the Shared Item List.", "Permission Alert", "OK");
                    aindicator.IsVisible = false;
                    stackIndicator.IsVisible = false;
                    ActivityIndicatorAbs.IsVisible = false;
                }
            }
            catch (Exception e)
            {
                aindicator.IsVisible = false;
                stackIndicator.IsVisible = false;
                ActivityIndicatorAbs.IsVisible = false;
            }

            // Connectivity is read again after loading. If the device went offline meanwhile, the
            // freshly bound list and the carousel are hidden.
            this.InternetStatus = CrossConnectivity.Current.IsConnected;
            if (InternetStatus)
            {
                xNoInterConnectionlbl.IsVisible = false;
                BtnExploreCatalog.IsVisible = true;
                carousel.IsVisible = true;
            }
            else
            {
                xNoInterConnectionlbl.IsVisible = true;
                xlastSharedItemslist.IsVisible = false;
                BtnExploreCatalog.IsVisible = false;
                carousel.IsVisible = false;
                NoItemStackLayout.IsVisible = false;
            }

        }

        // Any exception while opening the cart is swallowed, so a failed tap does nothing visible.
        private void xCartIcon_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The blue cart icon is set only while the session holds a non-zero active cart
                // count.
                if (Session.activecartCount != 0)
                    ((ToolbarItem)sender).IconImageSource = @"ic_cart_blue.png";
                CartListPopup popup = new CartListPopup();
                // The popup binds to this page, so its bindings resolve against members of this
                // page.
                popup.BindingContext = this;
                NavigationPage nvp = new NavigationPage(popup)
                {
                    BarBackgroundColor = Color.Black,
                    BackgroundColor = Color.Black,
                    Title = ""
                };
                ((MasterDetailPage)App.Current.MainPage).IsPresented = false;
                // The push is not awaited, so the handler returns before the navigation finishes.
                this.Navigation.PushAsync(nvp);
            }
            catch (Exception) { }

        }
        private async void xSearchProducts_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.InternetStatus = CrossConnectivity.Current.IsConnected;
                // Search opens only when online. Otherwise an alert is shown and the icon keeps
                // its current image.
                if (xSearchProducts != null && this.InternetStatus == true)
                {
                    xSearchProducts.IconImageSource = @"ic_Search_blue.png";
                    await this.Navigation.PushAsync(new SearchProductPage());
                }
                else
                {
                    UserDialogs.Instance.Alert("No Internet connection", "Alert", "OK");
                }
            }
            catch (Exception) { }
        }

        // Builds a row template in code: a bold FileName title and a close button in a grid, with
        // an invisible tap button added on top.
        public DataTemplate LoadDataTemplate()
        {
            var dataTemp = new DataTemplate(() =>
            {

                var Title = new Label();
                Title.SetBinding(Label.TextProperty, "FileName");
                Title.FontAttributes = FontAttributes.Bold;
                Title.FontSize = 17;
                Title.VerticalOptions = LayoutOptions.Center;
                Title.HorizontalOptions = LayoutOptions.StartAndExpand;
                Title.Margin = new Thickness(0, 0, 0, 0);
                Title.TextColor = Color.Black;

                var Date = new Label();
                Date.SetBinding(Label.TextProperty, "Date");
                Date.TextColor = Color.Black;
                Date.HorizontalOptions = LayoutOptions.StartAndExpand;
                Date.VerticalOptions = LayoutOptions.CenterAndExpand;
                Date.Margin = new Thickness(0, 10, 10, 0);



                // Because BindingContext is set to this page, both bindings below are resolved
                // against the page and not against the row's item.
                var btnCancel = new Button()
                {
                    Text = (string)Application.Current.Resources["close"],
                    BackgroundColor = Color.White,
                    TextColor = (Color)Application.Current.Resources["UIColorWhite"],
                    HeightRequest = 20,
                    BorderWidth = 2,
                    BorderColor = Color.Gray,
                    FontSize = 16,
                    WidthRequest = 25,
                    Margin = new Thickness(4, 4, 4, 4),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    FontFamily = "Regular",
                    BindingContext = this,
                };

                btnCancel.SetBinding(Button.CommandParameterProperty, "FileName");
                btnCancel.SetBinding(Button.CommandProperty, "BindingContext.deleteCommand");

                var gridlayout = new Grid();
                gridlayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                gridlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                gridlayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Column widths of 1* and 0.5* split the row 2:1. On a 300-unit row, the title
                // gets 200 and the close button 100.
                gridlayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
                gridlayout.Children.Add(Title, 0, 0);
                gridlayout.Children.Add(btnCancel, 1, 0);

                // Opacity 0 hides this button, but it is added after the grid, so it is drawn
                // above it and takes the row's taps for ShowImageCommand.
                var btnClick = new Button() { BackgroundColor = Color.FromHex("#57585a"), Opacity = 0, Margin = 0 };
                btnClick.SetBinding(Button.CommandParameterProperty, "FileName");
                btnClick.SetBinding(Button.CommandProperty, "BindingContext.ShowImageCommand");

                Xamarin.Forms.AbsoluteLayout absoluteLayout = new Xamarin.Forms.AbsoluteLayout();
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(absoluteLayout, new Xamarin.Forms.Rectangle(1.0, 1.0, 1, 1));
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(absoluteLayout, AbsoluteLayoutFlags.All);

                absoluteLayout.Children.Add(gridlayout);
                absoluteLayout.Children.Add(btnClick);

                var viewCell = new ViewCell { View = absoluteLayout };

                return viewCell;
            });

            return dataTemp;
        }
        // Filters project names by a case-insensitive substring match. For example, "al" matches
        // "Alpha" and "Final".
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null) { return; }

            if (e.NewTextValue.Length > 0)
            {

                var suggestions = Session.AllProjectsList.Where(a => a.ImageDirectory.ToLower().Contains(e.NewTextValue.ToLower())).ToList();
                // When nothing matches, the list stays visible with its previous items, and "No
                // Results" is shown under the entry.
                if (suggestions.Count == 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = true;
                    errorProjectSelectEntry.Text = "No Results";
                }
                else
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = suggestions.Select(a => a.ImageDirectory);
                }

            }
            else
            {
                // Clearing the entry hides the list and resets its source to every project name,
                // ready for the next search.
                ProjectNameList.IsVisible = false;
                errorProjectSelectEntry.Text = "";
                ProjectNameList.ItemsSource = Session.AllProjectsList.Select(a => a.ImageDirectory);
            }

        }
        private async void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Fills the entry with the tapped name, hides the suggestions, and clears the
            // selection so the same row can be tapped again.
            if (e.Item == null || e.Item.ToString() == null) { return; }
            this.ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
            ((ListView)sender).SelectedItem = null;
            // ToList yields an empty list when no project has this name, so an empty JSON array
            // "[]" is then posted.
            ProjectsList = Session.AllProjectsList.Where(a => a.ImageDirectory == e.Item.ToString()).Select(a => a.SubDirectory).ToList();
            if (ProjectsList != null)
            {
                SectionNameList.IsVisible = true;
                string jsonresponses = JsonConvert.SerializeObject(ProjectsList);
                // The query fragment travels inside the project name. For example, "Alpha" posts
                // to base_uri + "/api/Projects/?ProjectName=Alpha&IsPrinting=0".
                await SharedSectionData(e.Item.ToString() + "&IsPrinting=0", jsonresponses);
            }
        }

        // POSTs the JSON array of subdirectories and binds the returned sections to
        // SectionNameList. ProjectName is appended to the URL without escaping, so callers can add
        // extra query parameters to it.
        public async Task SharedSectionData(string ProjectName, string jsonresponses)
        {
            try
            {
                this.InternetStatus = CrossConnectivity.Current.IsConnected;
                if (InternetStatus)
                {
                    var content = new StringContent(jsonresponses, Encoding.UTF8, "application/json");
                    string webURL = Session.base_uri + "/api/Projects" + "/?ProjectName=" + ProjectName;
                    aindicator.IsVisible = true;
                    stackIndicator.IsVisible = true;
                    ActivityIndicatorAbs.IsVisible = true;
                    var response = await httpClient.PostAsync(webURL, content);
                    // A non-success status leaves the previous sections bound and just hides the
                    // indicators.
                    if (response.IsSuccessStatusCode)
                    {
                        // The response has already been awaited, so reading its content with
                        // Result here waits only for the body.
                        var responseData = response.Content.ReadAsStringAsync().Result;
                        var sections = JsonConvert.DeserializeObject<List<SectionList>>(responseData);

                        SectionNameList.ItemsSource = sections;
                    }
                    aindicator.IsVisible = false;
                    stackIndicator.IsVisible = false;
                    ActivityIndicatorAbs.IsVisible = false;
                }
                else
                {
                    UserDialogs.Instance.Alert("No Internet Connection", "Alert", "Ok");
                    aindicator.IsVisible = false;
                    stackIndicator.IsVisible = false;
                    ActivityIndicatorAbs.IsVisible = false;
                }


            }
            catch (Exception e)
            {
                aindicator.IsVisible = false;
                stackIndicator.IsVisible = false;
                ActivityIndicatorAbs.IsVisible = false;
            }
        }

        // Puts the tapped item's ToString text into the section entry and closes the list.
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null || e.Item.ToString() == null) { return; }
            this.SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
            ((ListView)sender).SelectedItem = null;
        }
        public void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null) { return; }
        }

        // Adds one to the number shown in QuantityLabel. int.Parse throws if the label does not
        // hold an integer.
        public void BtnIncreamentClicked(object sender, EventArgs e)
        {
            QuantityLabel.Text = (int.Parse(QuantityLabel.Text) + 1).ToString();
        }
        // Quantity never goes below 1. For example, 2 becomes 1, and 1 stays 1.
        public void BtnDecrementClicked(object sender, EventArgs e)
        {
            if (int.Parse(QuantityLabel.Text) > 1)
                QuantityLabel.Text = (int.Parse(QuantityLabel.Text) - 1).ToString();
        }

        // Only a null Text counts as not selected, so an empty string passes these checks. The
        // overlay opens when both values are missing (with both errors shown) or both are present.
        // It stays closed when only one is missing.
        private async void OnBtnExploreCatalogTapped(object sender, EventArgs e)
        {
            if (ProjectSelectEntry.Text == null && SelectSectionEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please select Project";
                errorSelectionSelectEntry.Text = "Please select Section";
                errorProjectSelectEntry.IsVisible = true;
                errorSelectionSelectEntry.IsVisible = true;
                AbsoluteLay.IsVisible = true;
            }
            else if (ProjectSelectEntry.Text == null)
            {
                errorSelectionSelectEntry.IsVisible = false;
                errorProjectSelectEntry.Text = "Please select Project";
                errorProjectSelectEntry.IsVisible = true;
            }
            else if (SelectSectionEntry.Text == null)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.Text = "Please select Section";
                errorSelectionSelectEntry.IsVisible = true;
            }
            else
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                // Opening with a valid selection resets the form to an empty discount and a
                // quantity of 1.
                xDiscount.Text = "";
                QuantityLabel.Text = "1";
                AbsoluteLay.IsVisible = true;
            }
        }

        public void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {

            // A null or "0" quantity is normalised to "1" before it is parsed below.
            if (QuantityLabel.Text == "1" || QuantityLabel.Text == null || QuantityLabel.Text == "0")
            {
                QuantityLabel.Text = "1";
            }

            // An empty discount is treated as 0 percent.
            if (string.IsNullOrEmpty(xDiscount.Text))
            {
                xDiscount.Text = "0";
            }

            Catalog catalog = new Catalog();
            var currentProject = this.ProjectSelectEntry.Text;
            var currentSection = this.SelectSectionEntry.Text;
            int discount;
            // The discount must parse as an integer from 0 to 100. "15" is accepted. "150" or
            // "abc" shows errorDiscountLabel and leaves the overlay open with its values kept.
            if (int.TryParse(xDiscount.Text, out discount) && discount >= 0 && discount <= 100)
            {
                catalog.ImageDirectory = currentProject;
                catalog.SubDirectory = currentSection;
                catalog.Quantity = int.Parse(QuantityLabel.Text);
                catalog.DiscountRequested = discount;
               
                // After the Catalog is handed off, the selections and discount are cleared and the
                // overlay closes before the history reloads.
                this.AddToCart_Event(catalog);
                this.ProjectSelectEntry.Text = null;
                this.SelectSectionEntry.Text = null;
                xDiscount.Text = "";
                errorProjectSelectEntry.Text = "";
                errorDiscountLabel.IsVisible = false;
                this.AbsoluteLay.IsVisible = false;

                this.InternetStatus = CrossConnectivity.Current.IsConnected;
                if (InternetStatus)
                {
                    xNoInterConnectionlbl.IsVisible = false;
                    carousel.IsVisible = true;
                    GetShareHistory();
                }
                else
                {
                    aindicator.IsVisible = false;
                    stackIndicator.IsVisible = false;
                    ActivityIndicatorAbs.IsVisible = false;
                    xlastSharedItemslist.IsRefreshing = false;
                    xNoInterConnectionlbl.IsVisible = true;
                    xlastSharedItemslist.IsVisible = false;
                    BtnExploreCatalog.IsVisible = false;
                    carousel.IsVisible = false;
                    NoItemStackLayout.IsVisible = false;
                }
            }
            else
            {
                errorDiscountLabel.IsVisible = true;
            }
        }

        // Hides the discount error as soon as the typed text is an integer from 0 to 100. For
        // example, typing "50" clears it.
        public void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null) { return; }
            if (e.NewTextValue.Length > 0)
            {
                int discount;
                if (int.TryParse(e.NewTextValue, out discount) && discount >= 0 && discount <= 100)
                {
                    errorDiscountLabel.IsVisible = false;
                errorDiscountLabel.IsVisible = false;
            }

        }

        // Cancelling discards the project, section and discount, and resets the quantity to 1, so
        // the next opening starts clean.
        public void btnCancel_Clicked(object sender, EventArgs e)
        {
            this.ProjectSelectEntry.Text = null;
            this.SelectSectionEntry.Text = null;
            AbsoluteLay.IsVisible = false;
            xDiscount.Text = "";
            QuantityLabel.Text = "1";
        }

        // Handles pull-to-refresh on the history list by reloading it when online, or alerting
        // when offline.
        private void xlastSharedItemslist_Refreshing(object sender, EventArgs e)
        {

            try
            {
                this.xNoInterConnectionlbl.IsVisible = false;
                var isInternet = CrossConnectivity.Current.IsConnected;
                if (isInternet != false)
                {
                    this.GetShareHistory();
                }
                else
                {
                    aindicator.IsVisible = false;
                    stackIndicator.IsVisible = false;
                    ActivityIndicatorAbs.IsVisible = false;
                    UserDialogs.Instance.Alert("Please Check Your Internet Connection", AppResource.Resource.Message, AppResource.Resource.Ok);
                }
                // GetShareHistory is not awaited and returns at its first await, so the refresh
                // spinner is cleared while the busy indicators may still be showing.
                this.xlastSharedItemslist.IsRefreshing = false;
            }
            catch (Exception f)
            {
                aindicator.IsVisible = false;
                stackIndicator.IsVisible = false;
                ActivityIndicatorAbs.IsVisible = false;
            }
        }
    }
}
