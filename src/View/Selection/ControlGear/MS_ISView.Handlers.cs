/*
 * Narrows a list of motor-starter records through a chain of pickers, then either opens a shared
 * explore page or stores one record in the cart database. Each picker handler filters lstMS_IS
 * against every picker selected so far, keeps the result in filteredMS_ISList and fills the next
 * picker, until the starter-type step shows details for a single match. lstCount holds the match
 * count, and lstCount_PropertyChanged sets the action label from it. That label decides whether a
 * tap explores all matches or opens a popup for project, section, quantity and discount, checked
 * by ValidateFieldsInput before saving. After a save and on each appearance, the toolbar badge is
 * set to the number of cart rows whose status is false.
 */
using MeldaNix.Models;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.Interface;
using CyleRa.Model.ControlGear;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using System.Threading;
using System.Text.RegularExpressions;
using CyleRa.CommonUtlity;

namespace CyleRa.View.Selection.ControlGear
{
    public partial class MS_ISView : ContentPage
    {
        /// <summary>
        /// Fifth step of the chain, run when a feeder is chosen. It needs the group, HP rating,
        /// relay range and coil voltage pickers to hold their selections already.
        /// </summary>
        private void xFeeder_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters from the full list each time rather than from the earlier result, so
                    // changing an earlier picker and then this one gives a consistent set.
                    filteredMS_ISList = (from s in lstMS_IS where s.Groups.Equals(xGroups.SelectedItem) && s.HP_Rating.Equals(xHPRating.SelectedItem) && s.Relay_Range.Equals(xRelayRange.SelectedItem) && s.Coil_Voltage.Equals(xCoilVoltage.SelectedItem) && s.Feeder.Equals(selectedOption) select s).ToList();
                    lstCount.Text = filteredMS_ISList.Count().ToString();
                    // Takes each match's contactor type, orders by the PadNumbers key and then
                    // removes duplicates. For example, three matches with types A, B, A give the
                    // two choices A and B.
                    lststrContactorType = filteredMS_ISList.Select(s => s.Contactor_Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrContactorType != null && lststrContactorType.Count > 0)
                    {
                        xContactorType.ItemsSource = lststrContactorType;
                        // Hides the product details and the recommendation while the selection is
                        // incomplete, so details from an earlier full match do not stay on screen.
                        FrameMCD.IsVisible = false;
                        FrameContactorType.IsVisible = true;
                        FrameStarterType.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With only one choice, it is selected in code so the user does not have
                        // to pick it by hand.
                        if (lststrContactorType.Count == 1)
                        {
                            xContactorType.SelectedItem = lststrContactorType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the page type name, the declaring type name, the message, the stack trace
                // and the inner exception text instead of letting the error leave the event
                // handler.
                string ServiceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ServiceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Sixth step, run when a contactor type is chosen. It adds that choice to the same filter
        /// and fills the starter-type picker.
        /// </summary>
        private void xContactorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredMS_ISList = (from s in lstMS_IS where s.Groups.Equals(xGroups.SelectedItem) && s.HP_Rating.Equals(xHPRating.SelectedItem) && s.Relay_Range.Equals(xRelayRange.SelectedItem) && s.Coil_Voltage.Equals(xCoilVoltage.SelectedItem) && s.Feeder.Equals(xFeeder.SelectedItem) && s.Contactor_Type.Equals(selectedOption) select s).ToList();
                    lstCount.Text = filteredMS_ISList.Count().ToString();
                    // Starter types are built the same way as contactor types: ordered by the
                    // PadNumbers key, then with duplicates removed.
                    lststrStarterType = filteredMS_ISList.Select(s => s.Starter_Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrStarterType != null && lststrStarterType.Count > 0)
                    {
                        xStarterType.ItemsSource = lststrStarterType;
                        FrameMCD.IsVisible = false;
                        FrameStarterType.IsVisible = true;
                        xRecommedProduct.IsVisible = false;                        
                        if (lststrStarterType.Count == 1)
                        {
                            xStarterType.SelectedItem = lststrStarterType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string ServiceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ServiceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last step of the chain. The product details appear only when the full set of seven
        /// selections leaves exactly one record.
        /// </summary>
        private void xStarterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredMS_ISList = (from s in lstMS_IS where s.Groups.Equals(xGroups.SelectedItem) && s.HP_Rating.Equals(xHPRating.SelectedItem) && s.Relay_Range.Equals(xRelayRange.SelectedItem) && s.Coil_Voltage.Equals(xCoilVoltage.SelectedItem) && s.Feeder.Equals(xFeeder.SelectedItem) && s.Contactor_Type.Equals(xContactorType.SelectedItem) && s.Starter_Type.Equals(selectedOption) select s).ToList();
                    lstCount.Text = filteredMS_ISList.Count().ToString();
                    // With two or more matches the details stay hidden, and lstCount tells the
                    // user how many remain.
                    if (filteredMS_ISList.Count == 1)
                    {
                        var data = filteredMS_ISList.FirstOrDefault();
                        xCATNO.Text = data.CATNO;
                        xFeatures.Text = data.Features;
                        xDescription.Text = data.Description;
                        // MRP is shown through ToString with no formatting, so it appears in the
                        // current culture's default number format.
                        xMRP.Text = data.MRP.ToString();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Passes the shown catalogue number to UserBrowsingData.FillData, together
                        // with the family and subfamily labels also used for cart rows.
                        UserBrowsingData.FillData(data.CATNO, "Controlgear", "Motor Starters", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
            }
             
            catch (Exception ex)
            {
                string ServiceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ServiceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Handles a tap on the action button. Its behaviour depends on the label text that
        /// lstCount_PropertyChanged sets.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, System.EventArgs e)
        {
            try
            {
                // "Explore" is set whenever the match count is anything other than "1".
                if (LabelText.Text == "Explore")
                {
                    List<CyleRa.CommonUtlity.Cart> lstItems = new List<CyleRa.CommonUtlity.Cart>();
                    CyleRa.CommonUtlity.Cart objItem = null;
                    foreach (var item in filteredMS_ISList)
                    {
                        objItem = new CyleRa.CommonUtlity.Cart();
                        objItem.CATNO = item.CATNO;
                        objItem.Description = item.Description;
                        objItem.MRP = item.MRP;
                        objItem.Features = item.Features;
                        objItem.SubFamily = "Motor Starters";
                        objItem.Family = "Controlgear";
                        // Quantity comes from the label that the stepper writes. A stepper value
                        // of 3.0 gives "3", which converts to 3; text that is not an integer
                        // throws and is logged below.
                        objItem.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstItems.Add(objItem);
                    }
                    // Every filtered record becomes its own Cart object in a list that is passed
                    // to the shared explore page.
                    Navigation.PushAsync(new SharedExploreItems(lstItems, ""));
                }
                else
                {
                    // With one match the add-to-cart popup opens, and the page behind it is
                    // disabled and dimmed to 0.1 opacity so it cannot be used while the popup is
                    // open.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string ServiceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ServiceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Picking a suggestion writes it into the entry and hides the list. The TextChanged
        /// handler then finds an exact match and returns early, so the list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = (e.Item).ToString();
            ProjectNameList.IsVisible = false;
        }
        // The name lists' "Delete" action: the name leaves that list's suggestions.
        private void OnDelete(object sender, EventArgs e)
        {
            var name = ((MenuItem)sender).CommandParameter as string;
            var list = (ListView)((MenuItem)sender).Parent.Parent;
            (list == ProjectNameList ? lstStrProjectName : lstStrSectionName)?.Remove(name);
            list.ItemsSource = ((IEnumerable<string>)list.ItemsSource).Where(s => s != name).ToList();
        }
        /// <summary>
        /// Suggests existing project names by case-insensitive substring match as the user types.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lst_Search_Result = new List<string>();

                // Counts exact case-insensitive matches. With names "Plant A" and "Plant B",
                // typing "plant" gives 0 exact matches and two suggestions, while "plant a" gives
                // an exact match and leaves the visibility as it was.
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lst_Search_Result = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                if (count > 0)
                {
                    return;
                }
                else if (lst_Search_Result.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lst_Search_Result;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Empty text is contained in every name, so the list would have been shown above.
                // This check hides it again and shows the error label.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
            {
                // With no stored names there is nothing to suggest, and the error label stays
                // hidden while the user types.
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Mirrors the project handler for section names, using SectionNameList and its own error
        /// label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lst_Search_Result = new List<string>();

                // An exact case-insensitive match returns early, as it does for projects, so
                // choosing a suggestion does not reopen the list.
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lst_Search_Result = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (count > 0)
                {
                    return;
                }
                else if (lst_Search_Result.Count() > 0)
                {
                    SectionNameList.ItemsSource = lst_Search_Result;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = (e.Item).ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// The quantity label is the single source of quantity for both the explore list and the
        /// cart row.
        /// </summary>
        private void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits and an optional fractional part. "12.5"
                // and "-3" match; ".5", "1e2" and "5%" do not.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The allowed range is 0 up to but not including 100: 99.99 passes, while
                        // 100 and -1 show the error. The value is stored either way, and
                        // ValidateFieldsInput checks it again.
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
                        // Non-numeric text stores -1 so that ValidateFieldsInput rejects it, not
                        // the last valid number.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string ServiceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ServiceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Confirms the popup. It validates the inputs, rejects duplicates, saves the item and then
        /// refreshes the cart badge.
        /// </summary>
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    CyleRa.CommonUtlity.Cart objCart = new CyleRa.CommonUtlity.Cart();
                    // Only rows with status false are checked for duplicates. An item counts as a
                    // duplicate when its catalogue number, project name and section name all match
                    // an existing row.
                    var cartlist = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    string objCatNo = filteredMS_ISList.FirstOrDefault().CATNO;
                    if (cartlist.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (MS_IS item in filteredMS_ISList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "Controlgear";
                            objCart.SubFamily = "Motor Starters";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is parsed again here with double.TryParse. If that
                            // fails, the error is shown and the method returns before AddToCart,
                            // so the popup stays open.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                double discount;
                                if (!double.TryParse(xDiscount.Text, out discount))
                                {
                                    errorDiscountLabel.IsVisible = true;
                                    return;
                                }
                                objCart.DiscountPercentage = discount;
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Closes the overlay and enables the page again once the save is done.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Reloads the cart after the insert so the badge count includes the new
                        // row.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartData = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is set on the first toolbar item and is skipped when the page
                        // has no toolbar items.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartData), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string ServiceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ServiceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Maps the match count text to the action label: exactly "1" means the single record can
        /// be added to the cart, and any other count means the matches are explored.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                if (lstCount.Text == "1")
                {
                    LabelText.Text = "Add to Cart";
                }
                else
                {
                    LabelText.Text = "Explore";
                }
            }
        }
        /// <summary>
        /// Checks the fields in order, first project, then section, then discount. Only the first
        /// failure is reported: an empty project with a discount of 150 shows only the project
        /// error.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }           
            // Uses discountValue from xDiscount_TextChanged, which is -1 for non-numeric text, so
            // bad text fails here.
            if (discountValue < 0 || discountValue >= 100)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            else
            {
                errorDiscountLabel.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                return true;
            }
        }
        /// <summary>
        /// Leaves the page when there are no motor-starter records. DisplayAlert is not awaited, so
        /// the page pop starts at once.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstMS_IS == null || lstMS_IS.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Motor Starters", "Ok");
                    Navigation.PopAsync();
                }    
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets the toolbar badge to the number of cart rows with status false, so it shows cart
        /// changes made elsewhere when the page appears.
        /// </summary>
        public void UpdatSelectionView()
        {

            lstcart = objCartDB.GetCartlist().ToList();
            var cartData = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartData), Color.DarkRed, Color.White);
            }
        }
    }
}
