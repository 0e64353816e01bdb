/*
 * Handles the events of a page that lists shared items for browsing and adding to a cart kept in a
 * local store reached through objCartDB. Searching works at two levels: a free-text filter over
 * lstcartforSearch, and a project-then-section narrowing in which tapping a suggested project
 * builds lstCartFilterProject and tapping a suggested section then builds
 * lstCartFilterProjectandSection, both from lstCart. Adding an item goes through a popup. The cart
 * icon stores the tapped item in objTempCartItemsPopUp, the popup entries suggest names from
 * lstStrProjectName and lstStrSectionName, and the OK button validates, rejects duplicates, writes
 * a Cart row, refreshes the suggestions through UpdatePopupData and redraws the badge. Many
 * methods wrap their work in a try/catch that passes the exception to
 * AppErrorLogManagementViewModel.ApplicationError instead of letting it escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.Interface;
using CyleRa.Model.SyncDataModel;
using CyleRa.Services;
using CyleRa.View.CartView;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.SharedItemsExplore
{
    public partial class SharedExploreItems : ContentPage
    {
        /// <summary>
        /// Hides AbsoluteLay and FramePopup and returns mainStack to enabled and full opacity, so
        /// the page beneath accepts touches again.
        /// </summary>
        private void closeBtn_Tapped(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs each time the page comes into view, including on return from the CartWindow
            // pushed by CartIcon_Clicked, so a cart changed there is reflected in the badge and
            // list.
            UpdateSharedExploreItems();

        }

        /// <summary>
        /// Counts cart rows whose status is false, shows that count as a badge on the first toolbar
        /// item on Android, and binds the item list to lstCart. With three rows at status false and
        /// two at status true, the badge reads 3.
        /// </summary>
        public void UpdateSharedExploreItems()
        {
            try
            {
                // btnokayAddtoCart_Clicked writes new rows with status false, so every row added
                // from this page is counted until something sets its status to true.
                var count = objCartDB.GetCartlist().ToList().Where(s => s.status.Equals(false)).Count();
                if (Device.RuntimePlatform == "Android")
                {
                    // The badge attaches to ToolbarItems.First(), which throws on an empty
                    // collection, so the badge is only set when at least one toolbar item exists.
                    if (this.ToolbarItems.Count > 0)
                    {
                        Thread.Sleep(500);
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
                    }
                }
                // Rebinding to lstCart on every platform replaces any search, project or section
                // filter that was showing before.
                ExploreListItems.ItemsSource = lstCart;
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Filters lstcartforSearch by case-insensitive substring match of the typed text against
        /// CATNO, MRP, Family or SubFamily; an item is kept if any one of those fields contains it.
        /// Typing "led" keeps an item whose Family is "LED Panel" even if its CATNO does not
        /// contain those letters.
        /// </summary>
        private void xSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // string.Empty is "", so text equal to "" fails both tests and takes the else
                // branch, which restores the full search list when the box is cleared.
                if (xSearch.Text != "" || xSearch.Text != string.Empty)
                {
                    // With no search list loaded, typed text leaves whatever the list currently
                    // shows in place.
                    if (lstcartforSearch != null && lstcartforSearch.Count > 0)
                    {
                        var temp = lstcartforSearch.Where(s => s.CATNO.ToLower().Contains(xSearch.Text.ToLower()) || s.MRP.ToLower().Contains(xSearch.Text.ToLower()) || s.Family.ToLower().Contains(xSearch.Text.ToLower()) || s.SubFamily.ToLower().Contains(xSearch.Text.ToLower())).ToList();
                        if (temp.Count > 0)
                        {
                            ExploreListItems.ItemsSource = temp;
                        }
                        else
                        {
                            // When nothing matches, the list is emptied rather than left showing
                            // the previous results, and a toast tells the user.
                            DependencyService.Get<ToastMessage>().Show("No items matched");
                            ExploreListItems.ItemsSource = null;
                        }
                    }
                }
                else
                {
                    ExploreListItems.ItemsSource = lstcartforSearch;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Only suggests project names here; the item list itself is filtered once a suggestion is
        /// tapped, in ProjectNameList_ItemTapped.
        /// </summary>
        private void SearchByProjectName_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                List<string> objTemplstStrProjectName = new List<string>();
                if (lstStrProjectName != null && lstStrProjectName.Count > 0)
                {
                    if (SearchByProjectName.Text != string.Empty)
                    {
                        // Matching is a case-insensitive substring test, not a prefix test: typing
                        // "tow" suggests both "Tower A" and "Old Tower".
                        objTemplstStrProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(SearchByProjectName.Text.ToLower())).ToList();
                        if (objTemplstStrProjectName.Count() > 0)
                        {
                            ProjectNameList.IsVisible = true;
                            ProjectNameList.ItemsSource = objTemplstStrProjectName;
                        }
                        else
                        {
                            // With no suggestion matching, the suggestion list is hidden and the
                            // item list is emptied.
                            ProjectNameList.IsVisible = false;
                            ExploreListItems.ItemsSource = null;
                            DependencyService.Get<ToastMessage>().Show("No items matched");
                        }
                    }
                    else
                    {
                        // Clearing the project box also hides the section entry, because section
                        // filtering narrows a picked project; the unfiltered lstCart comes back.
                        ProjectNameList.IsVisible = false;
                        SearchBySectionName.IsVisible = false;
                        ExploreListItems.ItemsSource = lstCart;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Suggests section names for the section entry, which ProjectNameList_ItemTapped makes
        /// visible once a project has been picked.
        /// </summary>
        private void SearchBySectionName_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                List<string> objTemplstStrSectionName = new List<string>();
                if (lstStrSectionName != null && lstStrSectionName.Count > 0)
                {
                    if (SearchBySectionName.Text != string.Empty && !string.IsNullOrEmpty(SearchByProjectName.Text))
                    {
                        // Each suggestion must contain both the section text and the project text.
                        // With project "Tower" and section text "lob", "Tower Lobby" is suggested
                        // but "Lobby" is not.
                        objTemplstStrSectionName = lstStrSectionName.Where(s => s.ToLower().Contains(SearchBySectionName.Text.ToLower()) && s.ToLower().Contains(SearchByProjectName.Text.ToLower())).ToList();
                        if (objTemplstStrSectionName.Count() > 0 && objTemplstStrSectionName != null)
                        {
                            SectionNameList.ItemsSource = objTemplstStrSectionName;
                            SectionNameList.IsVisible = true;
                        }
                        else
                        {
                            SectionNameList.IsVisible = false;
                            ExploreListItems.ItemsSource = null;
                            DependencyService.Get<ToastMessage>().Show("No items matched");
                        }
                    }
                    else
                    {
                        // With the section box empty, or no project text set, the list falls back
                        // to lstCartFilterProject, the project-only result built by
                        // ProjectNameList_ItemTapped.
                        SectionNameList.IsVisible = false;
                        ExploreListItems.ItemsSource = lstCartFilterProject;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting SearchByProjectName.Text re-runs SearchByProjectName_TextChanged, which shows
        /// ProjectNameList again because the chosen name matches itself. The lists are therefore
        /// hidden only after that assignment, and the section entry is then revealed for the next
        /// step.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                isSelectedfromSectionList = true;
                SearchByProjectName.Text = e.Item.ToString();
                SectionNameList.IsVisible = false;
                ProjectNameList.IsVisible = false;
                SearchBySectionName.IsVisible = true;
                // Uses Contains rather than equality, so picking "Tower" also keeps items whose
                // project is "Tower Annex".
                lstCartFilterProject = lstCart.Where(s => s.ProjectName.ToLower().Contains(SearchByProjectName.Text.ToLower())).ToList();
                ExploreListItems.ItemsSource = lstCartFilterProject;
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting SearchBySectionName.Text re-runs SearchBySectionName_TextChanged, which may show
        /// SectionNameList again, so both lists are hidden after the assignment.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                isSelectedfromProjectList = true;
                SearchBySectionName.Text = Convert.ToString(e.Item);
                ProjectNameList.IsVisible = false;
                SectionNameList.IsVisible = false;
                // An item is shown only when both its project and its section match.
                lstCartFilterProjectandSection = lstCart.Where(s => s.ProjectName.ToLower().Contains(SearchByProjectName.Text.ToLower()) && s.SectionName.ToLower().Contains(SearchBySectionName.Text.ToLower())).ToList();
                // Clearing the section box later falls back to lstCartFilterProject, not to this
                // combined result.
                ExploreListItems.ItemsSource = lstCartFilterProjectandSection;
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The Text assignment re-runs ProjectSelectEntryPopuUp_TextChanged. That handler returns
        /// early because the text now equals a known name exactly, so the suggestion list stays
        /// hidden.
        /// </summary>
        private void ProjectNameListPopUp_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntryPopuUp.Text = e.Item.ToString();
            ProjectNameListPopUp.IsVisible = false;
        }

        /// <summary>
        /// As with the project popup, the Text assignment re-runs
        /// SelectSectionEntryPopUp_TextChanged, which returns early on the exact match and leaves
        /// the list hidden.
        /// </summary>
        private void SectionNameListpopUp_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntryPopUp.Text = Convert.ToString(e.Item);
            SectionNameListpopUp.IsVisible = false;
        }

        /// <summary>
        /// Drives the project suggestion list inside the add-to-cart popup from lstStrProjectName,
        /// which UpdatePopupData builds from the project names already in the cart.
        /// </summary>
        private void ProjectSelectEntryPopuUp_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    List<string> lstTempData = new List<string>();
                    // checkText counts names equal to the text, ignoring case. Any exact match
                    // returns at once, so a name that is fully typed or picked shows no
                    // suggestions and leaves the list and error label as they were.
                    var checkText = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntryPopuUp.Text.ToLower())).Count();
                    // Every name contains "", so when the box is empty lstTempData is the whole
                    // name list.
                    lstTempData = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntryPopuUp.Text.ToLower())).ToList();
                    if (checkText > 0)
                        return;
                    if (lstTempData.Count() > 0)
                    {
                        ProjectNameListPopUp.IsVisible = true;
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameListPopUp.ItemsSource = lstTempData;
                    }
                    else
                    {
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameListPopUp.IsVisible = false;
                    }
                    // An empty box overrides the branch above: every name matched "", so the list
                    // was just shown, and this hides it again and shows the error label.
                    if (ProjectSelectEntryPopuUp.Text == "")
                    {
                        errorProjectSelectEntry.IsVisible = true;
                        ProjectNameListPopUp.IsVisible = false;
                    }
                }
                else
                {
                    // When no name list exists, any typed text is accepted without suggestions and
                    // the error label stays hidden.
                    errorProjectSelectEntry.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Mirrors the project handler for the section entry, using lstStrSectionName,
        /// SectionNameListpopUp and errorSelectionSelectEntry, including the early return on an
        /// exact match and the empty-box override.
        /// </summary>
        private void SelectSectionEntryPopUp_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    List<string> lstTempData = new List<string>();
                    var checkText = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntryPopUp.Text.ToLower())).Count();
                    lstTempData = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntryPopUp.Text.ToLower())).ToList();
                    if (checkText > 0)
                        return;
                    if (lstTempData.Count() > 0)
                    {
                        SectionNameListpopUp.ItemsSource = lstTempData;
                        SectionNameListpopUp.IsVisible = true;
                        errorSelectionSelectEntry.IsVisible = false;
                    }
                    else
                    {
                        errorSelectionSelectEntry.IsVisible = false;
                        SectionNameListpopUp.IsVisible = false;
                    }
                    if (SelectSectionEntryPopUp.Text == "")
                    {
                        errorSelectionSelectEntry.IsVisible = true;
                        SectionNameListpopUp.IsVisible = false;
                    }
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // btnokayAddtoCart_Clicked reads the quantity back from this label text with
            // Convert.ToInt32, not from the stepper itself.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Checks the popup inputs in order: project, then section, then discount. It stops at the
        /// first failure and shows only that field's error label, and returns true only when both
        /// names are non-empty and the discount is in range and contains no '-' or ','.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if (ProjectSelectEntryPopuUp.Text == "" || ProjectSelectEntryPopuUp.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            if (SelectSectionEntryPopUp.Text == "" || SelectSectionEntryPopUp.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            // discountValue comes from xDiscount_TextChanged: 0 for an empty box, -1 for
            // non-numeric text, otherwise the parsed number. A discount of 12.5 passes; -1 and 100
            // both fail.
            if (discountValue < 0 || discountValue >= 100)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            if (xDiscount.Text != null)
            {
                // The text "-0" matches the numeric pattern and parses to 0, which passes the
                // range test above; the '-' test refuses it here.
                if (xDiscount.Text.Contains("-") || xDiscount.Text.Contains(","))
                {
                    errorDiscountLabel.IsVisible = true;
                    return false;
                }
            }
            // All checks passed, so every error label is cleared, including any left over from an
            // earlier failed attempt.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        /// <summary>
        /// Builds a Cart row from the item chosen in AddToCartIconClick_Tapped and from the popup's
        /// project, section, quantity and discount, unless validation fails or the same row already
        /// exists.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo = null;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart obj = new Cart();
                    // Only rows with status false are compared, so an item held only in rows with
                    // status true can be added again.
                    var lstcart1 = objCartDB.GetCartlist().ToList().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = objTempCartItemsPopUp.CATNO;
                    // A duplicate is the same CATNO under the same project and section, compared
                    // case-sensitively. The same item under another section becomes a new row.
                    // After the duplicate toast the popup stays open, so the user can change the
                    // project or section.
                    var checkItemAvailable = lstcart1.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntryPopuUp.Text) && s.SectionName.Equals(SelectSectionEntryPopUp.Text));
                    if (checkItemAvailable != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    if (objTempCartItemsPopUp != null)
                    {
                        obj.CATNO = objTempCartItemsPopUp.CATNO;
                        obj.Description = objTempCartItemsPopUp.Description;
                        obj.Family = objTempCartItemsPopUp.Family;
                        obj.SubFamily = objTempCartItemsPopUp.SubFamily;
                        obj.ItemAddedDate = DateTime.Now;
                        obj.ProjectName = ProjectSelectEntryPopuUp.Text;
                        obj.SectionName = SelectSectionEntryPopUp.Text;
                        obj.MRP = objTempCartItemsPopUp.MRP;
                        // New rows start with status false, the value the badge count and the
                        // duplicate check select, and IsSavedToServer false.
                        obj.status = false;
                        obj.IsSavedToServer = false;
                        obj.Features = objTempCartItemsPopUp.Features;
                        obj.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        // An empty discount box leaves DiscountPercentage at whatever a new Cart
                        // holds.
                        if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                        {
                            obj.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(obj);
                    }
                    // Rebuilds the popup's name suggestions so a project or section just used is
                    // offered next time; UpdateSharedExploreItems then recounts the badge to
                    // include the new row.
                    UpdatePopupData();
                    AbsolutePopup.IsVisible = false;
                    FramePopupAddPopup.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 1;
                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    UpdateSharedExploreItems();
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the add-to-cart popup without saving, restores mainStack, and rebuilds the name
        /// suggestions.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsolutePopup.IsVisible = false;
            FramePopupAddPopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
            UpdatePopupData();
        }

        /// <summary>
        /// The tapped icon carries the item's CATNO as its gesture parameter. The matching lstCart
        /// item is held for btnokayAddtoCart_Clicked, and the popup opens over mainStack, which is
        /// disabled and dimmed to 0.1 opacity.
        /// </summary>
        private void AddToCartIconClick_Tapped(object sender, EventArgs e)
        {
            try
            {
                var eventArgs = (TappedEventArgs)e;
                var valueCatNo = Convert.ToString(eventArgs.Parameter);
                if (valueCatNo != string.Empty)
                {                    
                    // Only the parameter is trimmed, and CATNO values are compared as stored. If
                    // no item matches, objTempCartItemsPopUp becomes null.
                    objTempCartItemsPopUp = lstCart.FirstOrDefault(s => s.CATNO.Equals(valueCatNo.Trim()));
                    AbsolutePopup.IsVisible = true;
                    FramePopupAddPopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number counts as numeric.
                // For "5a" the error label is shown and discountValue is put out of range, so
                // validation refuses it.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // ValidateFieldsInput checks this stored value, not the current text.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The accepted range is 0 inclusive to 100 exclusive: "99.9" hides the
                        // error label, "100" shows it.
                        if (discountValue < 0 || discountValue >= 100)
                        {
                            errorDiscountLabel.IsVisible = true;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty box means no discount: 0 passes validation, and
                    // btnokayAddtoCart_Clicked then leaves DiscountPercentage unassigned.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Loads every cart row, whatever its status, into lstcart and derives the distinct project
        /// and section names that the popup entries suggest. With an empty cart, both name lists
        /// keep their previous values.
        /// </summary>
        public void UpdatePopupData()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                // Distinct compares case-sensitively, so "Tower" and "tower" are both kept as
                // separate suggestions.
                lstStrProjectName = lstcart.Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = lstcart.Select(s => s.SectionName).Distinct().ToList();
            }
        }
        /// <summary>
        /// Fetches from the "SyncALLUpdatedDatasApi" endpoint into lstSyncDataFromServer only when
        /// a network connection is reported; offline, the field is left unchanged. As an async void
        /// method it cannot be awaited, so the field may be filled after the caller has moved on.
        /// </summary>
        public async void GetSyncUpdatedList()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    ConsumeRestAPIs<SyncDataFromDBModel> objApiService = new ConsumeRestAPIs<SyncDataFromDBModel>();
                    lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        void OnExploreClicked(object sender, EventArgs e)
        {
            try
            {
                // Opens a fixed web address through the platform; any failure is logged by the
                // catch below.
                Device.OpenUri(new Uri("http://www.pricelist.example/docwhiz/"));
            }
            catch (Exception ex)
            {
                string methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Pushes a new CartWindow without awaiting; returning from it fires OnAppearing here,
            // which refreshes the badge.
            Navigation.PushAsync(new CartWindow());
        }
    }
}
