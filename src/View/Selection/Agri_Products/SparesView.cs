/*
 * Runs the Spares selection page as a cascade of pickers: relay range, then contact, then voltage,
 * then range. Each choice filters lstSparesModel against every upstream picker's SelectedItem,
 * keeps the result in filteredSparesModel, shows the match count in lstCount, and fills the next
 * picker. The count text decides whether the action label reads Explore or Add to Cart. Tapping it
 * either opens a page of the matching items or shows a popup that collects project, section,
 * quantity and discount. Add to cart validates those inputs through discountValue, checks the
 * pending cart for duplicates, writes entries and refreshes the toolbar badge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Reflection;
using CyleRa.Model;
using CyleRa.Services;
using CyleRa.Interface;
using CyleRa.CommonUtlity;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Model.AgriProductsModel;
using CyleRa.View.SharedItemsExplore;

namespace CyleRa.View.Selection.Agri_Products
{
    public partial class SparesView : ContentPage
    {
        #region Radio button events
        /// <summary>
        /// Step one of the cascade. The relay range pick narrows the records already matching the
        /// product, family, sub-family and spare pickers, then feeds the contact picker.
        /// </summary>
        void xRelayRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedOption;
            try
            {
                // Handlers receive the Picker as sender, so the pick is read from it, not from the
                // field name; a null pick, as when ItemsSource is replaced, skips all work.
                selectedOption = (string)(sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Each condition compares a record field with one picker's SelectedItem, so a
                    // record survives only if it matches the whole chain chosen so far.
                    filteredSparesModel = lstSparesModel.Where(s => s.Relay_Range.Equals(selectedOption) && s.Spare.Equals(xSpare.SelectedItem) && s.Sub_Family.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    // Writing this text raises lstCount's PropertyChanged, which switches
                    // LabelText between Explore and Add to Cart.
                    lstCount.Text = Convert.ToString(filteredSparesModel.Count);

                    // The values are ordered by the key PadNumbers returns, then Distinct drops
                    // repeats while keeping the first-seen order, so the picker shows each contact
                    // once in sorted order.
                    lstContact = filteredSparesModel.Select(s => s.Contact).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                    // When no record matches, the contact picker and all frames keep their
                    // previous state.
                    if (lstContact != null && lstContact.Count > 0)
                    {
                        xContact.ItemsSource = lstContact;
                        // Frames further down the chain are hidden because their choices were made
                        // under the old relay range and no longer apply.
                        FrameContact.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameRange.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // With only one option, selecting it here raises the contact picker's
                        // SelectedIndexChanged, so the cascade moves ahead by itself; with two or
                        // more the user must choose.
                        if (lstContact.Count == 1)
                        {
                            xContact.SelectedItem = lstContact.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the type name, message, stack trace and inner exception
                // text and are not rethrown, so the page stays open; the same pattern repeats in
                // the other handlers.
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Step two: a contact pick adds the contact to the filter and fills the voltage picker
        /// with the distinct voltages left.
        /// </summary>
        void xContact_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedOption;
            try
            {
                selectedOption = (string)(sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The relay range picker is read through its SelectedItem here, so this filter
                    // needs step one to have run first.
                    filteredSparesModel = lstSparesModel.Where(s => s.Contact.Equals(selectedOption) && s.Relay_Range.Equals(xRelayRange.SelectedItem) && s.Spare.Equals(xSpare.SelectedItem) && s.Sub_Family.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = Convert.ToString(filteredSparesModel.Count);

                    lstVoltage = filteredSparesModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                    // The contact frame stays visible; only the frames below voltage are hidden
                    // again.
                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lstVoltage;
                        FrameVoltage.IsVisible = true;
                        FrameRange.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstVoltage.Count == 1)
                        {
                            // A single voltage is chosen automatically, which fires the range step
                            // next.
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Step three: a voltage pick narrows the records by all six upstream choices and offers
        /// the remaining ranges.
        /// </summary>
        void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedOption;
            try
            {
                selectedOption = (string)(sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The filter now holds seven conditions; a record must equal every picker's
                    // current value to remain.
                    filteredSparesModel = lstSparesModel.Where(s => s.Voltage.Equals(selectedOption) && s.Contact.Equals(xContact.SelectedItem) && s.Relay_Range.Equals(xRelayRange.SelectedItem) && s.Spare.Equals(xSpare.SelectedItem) && s.Sub_Family.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = Convert.ToString(filteredSparesModel.Count);

                    lstRange = filteredSparesModel.Select(s => s.Range).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                    if (lstRange != null && lstRange.Count > 0)
                    {
                        xRange.ItemsSource = lstRange;
                        // Showing the range frame while hiding the recommendation and MCD frames
                        // means details only appear after a range is chosen.
                        FrameRange.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstRange.Count == 1)
                        {
                            // Auto-selecting a sole range fires the last step, which can show the
                            // product details at once.
                            xRange.SelectedItem = lstRange.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        /// <summary>
        /// Last step: the range pick completes the chain, and details are shown only when exactly
        /// one spare record remains.
        /// </summary>
        void xRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedOption = (string)(sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // This repeats all eight conditions, not just range, because an earlier picker
                    // may have changed since the range list was built.
                    filteredSparesModel = lstSparesModel.Where(s => s.Range.Equals(selectedOption) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Contact.Equals(xContact.SelectedItem) && s.Relay_Range.Equals(xRelayRange.SelectedItem) && s.Spare.Equals(xSpare.SelectedItem) && s.Sub_Family.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = Convert.ToString(filteredSparesModel.Count);
                    // With a count of 1 the record is shown in full; with two or more, for example
                    // two records sharing every chosen value, the details stay hidden and the
                    // count drives the Explore label.
                    if (filteredSparesModel.Count == 1)
                    {
                        SparesModel objSpares = filteredSparesModel.FirstOrDefault();
                        xCATNO.Text = objSpares.CATNO;
                        xDescription.Text = objSpares.Description;
                        xFeatures.Text = objSpares.Features;
                        xMRP.Text = objSpares.MRP;
                        xRecommedProduct.IsVisible = true;
                        FrameMCD.IsVisible = true;
                        // The chosen catalogue number is passed to UserBrowsingData together with
                        // the fixed family "Agri Products" and sub-family "Spares".
                        UserBrowsingData.FillData(objSpares.CATNO, "Agri Products", "Spares");
                    }
                    else
                    {
                        // Hiding here clears details left over from an earlier single match.
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        /// <summary>
        /// The action label's text picks the branch: "Explore" lists every filtered record, while
        /// any other text (Add to Cart) opens the popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstExploredCartItems = new List<Cart>();
                    Cart objExplore = null;
                    // One Cart object is built for each filtered record, copying its catalogue
                    // fields and tagging it with the fixed family and sub-family strings.
                    foreach (SparesModel obj in filteredSparesModel)
                    {
                        objExplore = new Cart();
                        objExplore.CATNO = obj.CATNO;
                        objExplore.Description = obj.Description;
                        objExplore.MRP = obj.MRP;
                        objExplore.Features = obj.Features;
                        objExplore.SubFamily = "Spares";
                        objExplore.Family = "Agri Products";
                        // The quantity comes from the label the stepper writes, so text such as
                        // "3" becomes 3; text Convert.ToInt32 cannot parse throws and is logged.
                        objExplore.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstExploredCartItems.Add(objExplore);
                    }
                    // The built list is handed to SharedExploreItems; nothing is written to the
                    // cart database on this path.
                    Navigation.PushAsync(new SharedExploreItems(lstExploredCartItems));
                }
                else
                {
                    // The popup is shown over the page, and the main stack is disabled and dimmed
                    // to 0.1 so it cannot be used until the popup closes.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs on any property change of lstCount; only the text "1" gives Add to Cart, while "0",
        /// "2" and above all give Explore.
        /// </summary>
        void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    if (lstCount.Text == "1")
                    {
                        LabelText.Text = "Add to Cart";
                        LabelText.VerticalTextAlignment = TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = TextAlignment.Center;
                    }
                    else
                    {
                        LabelText.Text = "Explore";
                        LabelText.VerticalTextAlignment = TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = TextAlignment.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Tapping a suggestion copies it into the entry, which raises TextChanged; that handler
        /// finds an exact match and returns, so the list hidden here stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Suggests project names by case-insensitive substring match on the entry text.
        /// </summary>
        void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lstfilterSelectedString = new List<string>();
                // sCount counts names equal to the text ignoring case; for names ["Alpha",
                // "Beta"], "alpha" gives 1 and "al" gives 0.
                int sCount = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                lstfilterSelectedString = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                // An exact match returns before the list or error label are touched, so a complete
                // name is left as typed.
                if (sCount > 0)
                {
                    return;
                }
                // For "al" the filtered list is ["Alpha"] and is shown; for "zz" it is empty, so
                // the list is hidden and no error is shown.
                if (lstfilterSelectedString.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lstfilterSelectedString;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text contains every name and so fills the list first; this later check
                // then hides the list and shows the error instead.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                // With no project names loaded, no suggestions are possible and the error label
                // stays hidden.
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Works like the project entry, against lstStrSectionName and the section list and error
        /// label.
        /// </summary>
        void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lstfilterSelectedString = new List<string>();
                int sCount = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                // The substring filter is computed before the exact-match check, but its result is
                // used only when there is no exact match.
                lstfilterSelectedString = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (sCount > 0)
                {
                    return;
                }
                if (lstfilterSelectedString.Count() > 0)
                {
                    SectionNameList.ItemsSource = lstfilterSelectedString;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                // As with projects, empty text fills the list first and this check then swaps it
                // for the error label.
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Copies the tapped section into the entry; the exact-match return in TextChanged keeps
        /// the list closed afterwards.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        #endregion


        /// <summary>
        /// Confirms the popup: after validation it adds the filtered records to the cart under the
        /// entered project and section, unless an identical pending entry exists.
        /// </summary>
        void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only entries whose status is false count as pending; other entries are
                    // ignored by the duplicate check.
                    List<Cart> lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses the first filtered record's catalogue number only.
                    objCatNo = filteredSparesModel.FirstOrDefault().CATNO;
                    // An item counts as a duplicate only when catalogue number, project name and
                    // section name all match, so the same item can go under a different project or
                    // section.
                    if (lstPendingCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    else
                    {
                        // The single Cart object is refilled from each filtered record and passed
                        // to AddToCart once per record.
                        foreach (SparesModel objSpare in filteredSparesModel)
                        {
                            objCart.CATNO = objSpare.CATNO;
                            objCart.Description = objSpare.Description;
                            objCart.MRP = objSpare.MRP;
                            objCart.Features = objSpare.Features;
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.SubFamily = "Spares";
                            objCart.Family = "Agri Products";
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            // New entries are written with status false and IsSavedToServer false,
                            // so they join the pending set counted for the badge.
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount stays unset when the field is empty; only non-empty
                            // text is parsed.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);

                            }
                            objCartDB.AddToCart(objCart);

                        }

                        // Closes the overlay and turns the main stack back on at opacity 0.9.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        lstcart = objCartDB.GetCartlist().ToList();

                        // The badge shows how many entries still have status false, re-read after
                        // the insert so it includes the new item.
                        var count = (lstcart.Where(s => s.status.Equals(false)).Count());
                        // The badge is set only when the page has a toolbar item; it goes on the
                        // first one.
                        if (ToolbarItems.Count > 0)
                        {

                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks project, then section, then discount, and returns at the first failure; each
        /// branch hides the error labels above it so one error shows at a time.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            #region Project picker
            // A null entry text fails the same way as an empty one.
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            #endregion

            #region Section picker
            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                // The project error is hidden so only the section message remains on screen.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            #endregion

            // Uses the discountValue kept by xDiscount_TextChanged, not the entry text: 0 and 99.5
            // pass, 100 fails, and -1 (any non-numeric text) fails.
            if (discountValue < 0 || discountValue >= 100)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }

            // Success clears all three error labels so none stay visible from an earlier attempt.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        /// <summary>
        /// Each time the page appears it requires spare data; without any, it warns and leaves.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {

                if (lstSparesModel == null || lstSparesModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Spares", "Ok");
                    // DisplayAlert is not awaited, so the pop begins right away instead of waiting
                    // for the alert to close.
                    Navigation.PopAsync();
                    return;
                }
                // Refreshes the badge on each appearance, so counts changed on other pages show
                // here.
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Recounts pending cart entries (status false) and writes the count to the first toolbar
        /// item's badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            try
            {
                lstcart = objCartDB.GetCartlist().ToList();
                var count = (lstcart.Where(s => s.status.Equals(false)).Count());
                if (ToolbarItems.Count > 0)
                {
                    // Blocks the calling thread for 300 ms before the badge is set.
                    Thread.Sleep(300);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);

                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Reverses the popup opening: hides the overlay and popup and restores the main stack at
        /// full opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// The stepper's double value is written as text, for example 3 becomes "3", which the cart
        /// code later parses to an int.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue in step with the entry text, so validation can check the last entry
        /// without parsing again.
        /// </summary>
        void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only a whole number or decimal passes; other text
                // shows the error and sets discountValue out of range so validation fails.
                bool isDouble = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isDouble)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // A number that parses can still be out of range: "12.5" gives 12.5 and
                        // hides the error, while "150" and "-5" show it.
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
                        // -1 lies below the allowed range, so text such as "abc" makes
                        // ValidateFieldsInput fail until the field is fixed.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // Clearing the field hides the error and resets discountValue to 0.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
