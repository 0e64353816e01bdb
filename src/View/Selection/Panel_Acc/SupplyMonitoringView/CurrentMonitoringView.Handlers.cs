/*
 * Drives a cascading selector for current monitoring relays. Each picker change filters the
 * in-memory list lstCurrentMonitoringModel by every choice made so far, stores the matches in
 * filteredCurrentMonitoringModel, writes their count to lstCount and fills the next picker with
 * the distinct remaining values. When the output picker narrows the list to one row, that row's
 * description, price, catalogue number and features are shown. The count label's text decides
 * whether the action button explores the matches or opens a popup. The popup adds the matches to
 * the cart under a project and section, with the quantity from the stepper and an optional
 * discount that is checked as it is typed. Most handlers log any exception and carry on.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
	public partial class CurrentMonitoringView : ContentPage
	{
        /// <summary>
        /// Narrows the rows to the chosen voltage plus the current product, function and phase
        /// selections, then offers the distinct FunctionTwo values of those rows. Equals compares
        /// each row field with the picker's selected object, so if an earlier picker has no
        /// selection (null), no row matches and the count becomes 0.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.Voltage.Equals(selectedOption) &&
                    s.Phase.Equals(xPhase.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) &&
                    s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();
                    // Values are ordered by the key PadNumbers returns for each one and then
                    // de-duplicated; the FunctionTwo choices are replaced only when this list is
                    // non-empty.
                    lstFunctionTwo = filteredCurrentMonitoringModel.Select(s => s.FunctionTwo).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFunctionTwo != null && lstFunctionTwo.Count > 0)
                    {
                        // Showing the FunctionTwo frame hides the output frame, the recommended
                        // product and the detail frame, so details from an earlier full selection
                        // are not left on screen after an upstream change.
                        xFunctionTwo.ItemsSource = lstFunctionTwo;
                        FrameFunctionTwo.IsVisible = true;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone choice is selected in code. Setting SelectedItem raises the
                        // picker's SelectedIndexChanged event, so the cascade can move on without
                        // a tap.
                        if (lstFunctionTwo.Count == 1)
                        {
                            xFunctionTwo.SelectedItem = lstFunctionTwo.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reflection gives the declaring class's name here, so the value passed as
                // methodname is a class name. After logging, the exception is swallowed and the
                // page stays as it was; the later catch blocks follow the same pattern.
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Same narrowing one level further: the chosen FunctionTwo plus the voltage, phase,
        /// function and product selections, after which the distinct Output values are offered. The
        /// FunctionTwo frame stays visible; only the output frame is shown and the result panels
        /// are hidden.
        /// </summary>
        private void xFunctionTwo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.FunctionTwo.Equals(selectedOption) &&
                    s.Voltage.Equals(xVoltage.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem) &&
                    s.Functions.Equals(xFunction.SelectedItem) &&
                    s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();
                    lstOutput = filteredCurrentMonitoringModel.Select(s => s.Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstOutput != null && lstOutput.Count > 0)
                    {
                        xOutput.ItemsSource = lstOutput;
                        FrameOutput.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstOutput.Count == 1)
                        {
                            xOutput.SelectedItem = lstOutput.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Last step of the cascade. Output is compared as text, through selectedOption.ToString(),
        /// along with every earlier selection. Details are filled only when exactly one row
        /// remains; with zero or several rows only the count label changes.
        /// </summary>
        private void xOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s =>
                    s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) &&
                    s.Phase.Equals(xPhase.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) &&
                    s.FunctionTwo.Equals(xFunctionTwo.SelectedItem) && s.Output == selectedOption.ToString()).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count().ToString();
                    if (filteredCurrentMonitoringModel.Count == 1)
                    {
                        // Each of the four queries below repeats the filter that built
                        // filteredCurrentMonitoringModel, so with the count at 1 every one picks
                        // that same single row.
                        string strDesc = lstCurrentMonitoringModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) &&
                        s.Phase.Equals(xPhase.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) &&
                        s.FunctionTwo.Equals(xFunctionTwo.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().Description;
                        xDescription.Text = strDesc;
                        var RecomondedPrice = lstCurrentMonitoringModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) &&
                        s.Phase.Equals(xPhase.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) &&
                        s.FunctionTwo.Equals(xFunctionTwo.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().MRP;
                        xMRP.Text = RecomondedPrice.ToString();
                        string strCatNo = lstCurrentMonitoringModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) &&
                        s.Phase.Equals(xPhase.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) &&
                        s.FunctionTwo.Equals(xFunctionTwo.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().CATNO;
                        xCATNO.Text = strCatNo;
                        var Features = lstCurrentMonitoringModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) &&
                        s.Phase.Equals(xPhase.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) &&
                        s.FunctionTwo.Equals(xFunctionTwo.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().Features;
                        // TrimEnd strips trailing white space from the features text; a null value
                        // throws here and the catch logs it.
                        xFeatures.Text = Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number in UserBrowsingData under fixed
                        // family, sub-family and product labels.
                        UserBrowsingData.FillData(strCatNo, "Panel Accessories", "Supply Monitors", "Current Monitoring Relay");
                    }
                }
                else
                    FrameMCD.IsVisible = true;
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The button's label, set by lstCount_PropertyChanged, picks the mode. "Explore" turns
        /// every matching row into a Cart item and opens SharedExploreItems with them. Any other
        /// label opens the add-to-cart popup and dims and disables the main stack behind it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> strAddtocart = new List<Cart>();
                    Cart cartdata = null;
                    foreach (var s in filteredCurrentMonitoringModel)
                    {
                        // Each item takes its quantity from QuantityLabel. Convert.ToInt32 turns a
                        // null label into 0 and throws on text such as "2.5", which sends the
                        // whole tap to the catch.
                        cartdata = new Cart
                        {
                            CATNO = s.CATNO,
                            Description = s.Description,
                            MRP = s.MRP,
                            Features = s.Features,
                            SubFamily = "Supply Monitors",
                            Family = "Panel Accessories",
                            Quantity = Convert.ToInt32(QuantityLabel.Text)
                        };
                        strAddtocart.Add(cartdata);
                    }
                    // Example: with three matching rows, three Cart items are passed along with
                    // the key "CurrentMonitoringRelay". With no rows the label still reads
                    // "Explore", so an empty list is passed.
                    Navigation.PushAsync(new SharedExploreItems(strAddtocart, "CurrentMonitoringRelay"));
                }
                else
                {
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Looks only at the count label's text, whichever property changed. The label becomes "Add
        /// to Cart" only when that text is exactly "1", so 0 or 2 and more matches give "Explore".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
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
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filters the saved project names by case-insensitive substring as the user types, shows
        /// the matches under the entry and hides the project error label. Example: with names
        /// "Alpha" and "Beta", typing "A" is lowercased to "a" and both names match. A null entry
        /// text makes ToLower throw, which the catch logs.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    var lstTempList = new List<string>();
                    lstTempList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstTempList.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstTempList;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Empty text is a substring of every name, so the list would otherwise show
                    // every project; it is hidden instead.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting Text can raise TextChanged and refill the list, because the tapped name matches
        /// itself. Hiding the list after that keeps it closed. The flag records that the name came
        /// from the list.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Same filtering as the project entry, applied to the section names and the section list,
        /// including hiding the list for empty text.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    var lstTempList = new List<string>();
                    lstTempList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstTempList.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstTempList;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Mirrors the project tap: the section text is set first and the list is hidden
        /// afterwards.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Adds the matching rows to the cart under the typed project and section once validation
        /// passes. The duplicate check looks only at cart entries whose status is false. It
        /// compares the first match's catalogue number, project and section; a hit shows a toast
        /// and adds nothing.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cartdata = new Cart();
                    var only_status_false_list = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // With no matching rows FirstOrDefault yields null, the CATNO access throws,
                    // and the catch logs it, so nothing is added.
                    objCatNo = filteredCurrentMonitoringModel.FirstOrDefault().CATNO;
                    if (only_status_false_list.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Each row is written with the current time, marked as not saved to the
                        // server with status false, and given the quantity from QuantityLabel
                        // before AddToCart is called.
                        foreach (var s in filteredCurrentMonitoringModel)
                        {
                            cartdata.CATNO = s.CATNO;
                            cartdata.Description = s.Description;
                            cartdata.MRP = s.MRP;
                            cartdata.Features = s.Features;
                            cartdata.SubFamily = "Supply Monitors";
                            cartdata.ItemAddedDate = DateTime.Now;
                            cartdata.Family = "Panel Accessories";
                            cartdata.ProjectName = ProjectSelectEntry.Text;
                            cartdata.SectionName = SelectSectionEntry.Text;
                            cartdata.IsSavedToServer = false;
                            cartdata.status = false;
                            cartdata.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The condition fails only for empty text, which leaves
                            // DiscountPercentage unset. ValidateFieldsInput has already required
                            // discountValue to be in [0, 100), and xDiscount_TextChanged keeps
                            // such a value only after numeric text or an emptied box.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                                cartdata.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            objCartDB.AddToCart(cartdata);

                        }
                        // Closes the overlay and re-enables the main stack. It then recounts the
                        // unsaved cart entries (status false) so the badge on the first toolbar
                        // item shows the new total.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        int cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks the project, then the section, then the discount, and stops at the first failure
        /// while hiding the error labels of the checks before it. The discount must be at least 0
        /// and below 100: 99.5 passes, while 100 and the -1 stored for non-numeric text fail.
        /// Returns true only when all three checks pass.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            else if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            else if (discountValue < 0 || discountValue >= 100)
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
        /// Without relay rows it shows a warning and leaves the page, and the return skips the
        /// badge refresh. Otherwise the cart badge is refreshed each time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstCurrentMonitoringModel == null || lstCurrentMonitoringModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Current Monitoring Relay", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Counts the cart entries whose status is false and shows the number on the first toolbar
        /// item. The calling thread is blocked for 300 ms before the badge is set, and with no
        /// toolbar items no badge is set.
        /// </summary>
        public void UpdatSelectionView()
        {
            try
            {
                lstcart = objCartDB.GetCartlist().ToList();
                int cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                if (ToolbarItems.Count > 0)
                {
                    System.Threading.Thread.Sleep(300);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Undoes what the Add to Cart tap opened: hides the overlay and the popup, and restores
        /// the main stack to enabled at full opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// QuantityLabel is the quantity source read by both the explore list and the cart, so it
        /// mirrors the stepper's new value.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Keeps discountValue in step with the discount box. Examples: "12.5" stores 12.5 and
        /// hides the error, while "150" and "-3" match the pattern but fall outside the range, so
        /// the error shows. A null Text makes Regex.IsMatch throw, and the catch logs it.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number is converted;
                // other text marks discountValue as out of range, so validation refuses it.
                var isNumeric = Regex.IsMatch(xDiscount.Text, "^-?\\d+(?:\\.\\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // discountValue keeps the parsed number for ValidateFieldsInput.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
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
                    // Clearing the box hides the error and means no discount.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
