/*
 * Drives a cascading product picker for push-button actuators on one page. Choosing a handle
 * narrows the actuator list by the earlier picks and fills the colour picker. Choosing a colour
 * narrows it again and, when one item is left, shows its description, price, catalogue number and
 * features. The count label's text sets the action label to either "Explore" or "Add to Cart".
 * That label then decides whether a tap opens a list of every match or a popup where project,
 * section, quantity and discount are entered before a local cart insert.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.PushButtons;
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

namespace CyleRa.View.Selection.Panel_Acc.PushButton
{
    public partial class Actuators : ContentPage
    {
        /// <summary>
        /// Runs when the handle picker changes. It filters the full list on five picks: product,
        /// family, illumination, head and this handle. A null selection, such as after the items
        /// are reset, does nothing.
        /// </summary>
        private void xHandle_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The product, family, illumination and head pickers are read as they stand,
                    // so they must already hold values from the earlier steps. Otherwise Equals
                    // against null filters everything out.
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals(xProduct.SelectedItem)
                     && s.Family.Equals(xFamily.SelectedItem) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem)
                     && s.Head.Equals(xHead.SelectedItem) && s.Handle.Equals(selectedOption)).ToList();
                    // Writing the count raises lstCount_PropertyChanged, which flips the action
                    // label between "Explore" and "Add to Cart".
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    // Colours are lower-cased before the duplicates are removed, so "Red" and
                    // "red" become one entry. The colour handler therefore compares against
                    // lower-cased colours too.
                    lstColor = filteredActuatorsModel.Select(s => s.Color.ToLower()).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // If no colour is left, the colour frame keeps its previous state.
                    if (lstColor != null && lstColor.Count > 0)
                    {
                        xColor.ItemsSource = lstColor;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameColor.IsVisible = true;

                        // With a single colour it is picked automatically. That raises
                        // xColor_SelectedIndexChanged at once and can take the flow straight to
                        // the item details.
                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();

                        }
                    }
                }
            }

            catch (Exception ex)
            {

                // The logger gets the page type name, the declaring type name, the message and the
                // stack trace. It also gets the inner exception as text, which Convert.ToString
                // turns into an empty string when there is none.
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs when the colour picker changes. It adds the colour to the five earlier filters and
        /// shows the detail frame only when exactly one actuator matches.
        /// </summary>
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {

                    // selectedOption comes from the lower-cased colour list, so each item's colour
                    // is lower-cased before the plain string comparison.
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals((xProduct.SelectedItem)) &&
                        s.Family.Equals(xFamily.SelectedItem) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem)
                         && s.Head.Equals(xHead.SelectedItem) && s.Handle.Equals(xHandle.SelectedItem) && (s.Color.ToLower() == selectedOption.ToString()))
                        .ToList();
                    lstCount.Text = filteredActuatorsModel.Count().ToString();
                    // The details are shown only for a unique match. Two or more matches hide the
                    // detail frame and the recommendation view, and the page stays in "Explore"
                    // mode.
                    if (filteredActuatorsModel.Count == 1)
                    {
                        // Each of these lookups repeats the same predicate against the full list.
                        // They return the same single item that filteredActuatorsModel already
                        // holds.
                        var description = lstActuators.FirstOrDefault(s => s.Product.Equals((xProduct.SelectedItem)) &&
                        s.Family.Equals(xFamily.SelectedItem) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem)
                         && s.Head.Equals(xHead.SelectedItem) && s.Handle.Equals((xHandle.SelectedItem)) && s.Color.ToLower() == selectedOption.ToString()).Description;
                        xDescription.Text = description;
                        var mrp = lstActuators.FirstOrDefault(s => s.Product.Equals((xProduct.SelectedItem)) &&
                         s.Family.Equals((xFamily.SelectedItem)) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem)
                          && s.Head.Equals((xHead.SelectedItem)) && s.Handle.Equals((xHandle.SelectedItem)) && s.Color.ToLower() == selectedOption.ToString()).MRP;
                        xMRP.Text = mrp.ToString();
                        var CATNO = lstActuators.FirstOrDefault(s => s.Product.Equals((xProduct.SelectedItem)) &&
                        s.Family.Equals((xFamily.SelectedItem)) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem)
                         && s.Head.Equals((xHead.SelectedItem)) && s.Handle.Equals(xHandle.SelectedItem) && s.Color.ToLower() == selectedOption.ToString()).CATNO;
                        xCATNO.Text = CATNO;
                        var Features = lstActuators.FirstOrDefault(s => s.Product.Equals((xProduct.SelectedItem)) &&
                        s.Family.Equals((xFamily.SelectedItem)) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem)
                         && s.Head.Equals((xHead.SelectedItem)) && s.Handle.Equals(xHandle.SelectedItem) && s.Color.ToLower() == selectedOption.ToString()).Features;
                        // TrimEnd strips trailing whitespace from the features text before it is
                        // shown.
                        xFeatures.Text = Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number with fixed family, sub-family and
                        // category labels for the browsing history.
                        UserBrowsingData.FillData(CATNO, "Panel Accessories", "Push Buttons", "Actuators & Push Buttons");
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }

                }
                catch (Exception ex)
                {
                    var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
            else
            {
                // A null colour selection leaves the detail frame visible rather than hiding it.
                FrameMCD.IsVisible = true;
            }

        }

        /// <summary>
        /// Branches on the action label text that lstCount_PropertyChanged sets. "Explore" opens a
        /// list of all current matches. Any other text opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // Each match becomes a fresh Cart carrying the same quantity. Family and
                    // sub-family are fixed strings, because the actuator model holds no such
                    // values here.
                    List<Cart> lstServerCart = new List<Cart>();
                    Cart _servercart = null;
                    foreach (var item in filteredActuatorsModel)
                    {
                        _servercart = new Cart();
                        _servercart.CATNO = item.CATNO;
                        _servercart.Description = item.Description;
                        _servercart.MRP = item.MRP;
                        _servercart.Features = item.Features;
                        _servercart.SubFamily = "Push Buttons";
                        _servercart.Family = "Panel Accessories";
                        // QuantityLabel holds the stepper's value as text. Convert.ToInt32 on a
                        // string throws for anything that is not an integer, and that is caught
                        // below.
                        _servercart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstServerCart.Add(_servercart);
                    }
                    // PushAsync is not awaited, so the handler returns before navigation finishes.
                    Navigation.PushAsync(new SharedExploreItems(lstServerCart, "Actuators & Push Buttons"));
                }
                else
                {
                    // The popup is modal only by appearance: the main stack is disabled and dimmed
                    // to 0.1 opacity. btnCancel_Clicked restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Keeps the action label in step with the match count. Only the exact text "1" gives "Add
        /// to Cart", so zero matches also show "Explore".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Autocomplete for the project name. It keeps the known names whose lower-cased text
        /// contains the lower-cased input, so for example "tow" matches both "Tower A" and "tower
        /// b".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    // Any edit clears the project error label that a failed validation left
                    // showing.
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstProjectname = new List<string>();
                    lstProjectname = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (lstProjectname.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstProjectname;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // An empty entry would match every name, because every string contains "". The
                    // list is therefore hidden explicitly after the filter.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting Text raises TextChanged at once, which re-filters and can show the list again.
        /// Hiding the list afterwards is what closes it.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Works the same way as the project autocomplete, but over section names, and it clears
        /// the section error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstSectionname = new List<string>();
                    lstSectionname = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (lstSectionname.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstSectionname;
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
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Hides the list after setting the text, for the same reason as the project list tap.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Adds the current match to the local cart once the popup's fields pass validation.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {

                if (ValidateFieldsInput())
                {
                    Cart _cart = new Cart();
                    // Only entries whose status is false are compared, so the duplicate check
                    // counts items still in the cart.
                    var localCartList = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // Throws if there are no matches. The exception is caught and logged, and
                    // nothing is added.
                    var objCatNo = filteredActuatorsModel.FirstOrDefault().CATNO;
                    // An item counts as a duplicate only when its catalogue number, project name
                    // and section name all match. The same item under another project or section
                    // is added again.
                    var isItemAvail = localCartList.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (isItemAvail != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (var item in filteredActuatorsModel)
                        {
                            _cart.CATNO = item.CATNO;
                            _cart.Description = item.Description;
                            _cart.MRP = item.MRP;
                            _cart.Features = item.Features;
                            _cart.SubFamily = "Push Buttons";
                            _cart.ItemAddedDate = DateTime.Now;
                            _cart.Family = "Panel Accessories";
                            _cart.ProjectName = ProjectSelectEntry.Text;
                            _cart.SectionName = SelectSectionEntry.Text;
                            _cart.IsSavedToServer = false;
                            _cart.status = false;
                            _cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount leaves DiscountPercentage unset. Otherwise the
                            // text is parsed here, separately from the decimal that validation
                            // checked.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                _cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(_cart);
                        }

                        // On success the overlay is hidden and the main stack is re-enabled at 0.9
                        // opacity rather than 1. FramePopup itself is not hidden here.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // The badge is recomputed from the database, counting entries with status
                        // false, so it reflects the item just inserted.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartcount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", cartcount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Checks the fields in a fixed order (project, section, discount) and stops at the first
        /// failure. Each branch hides the labels of the checks before it.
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
        /// With no actuator data the page shows a warning and pops itself. It returns early so the
        /// cart badge is not updated.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstActuators == null || lstActuators.Count == 0)
                {
                    // DisplayAlert and PopAsync are not awaited, so the pop is requested while the
                    // alert is still open.
                    DisplayAlert("Warning", "No Data in Actuators & Push Buttons", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Sets the toolbar badge to the number of cart entries whose status is false. The badge is
        /// set only when the page has a toolbar item, and it goes on the first one.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartcount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set. From OnAppearing,
                // that is the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", cartcount), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Undoes the popup state that OnStackGestureExploreTapped set, returning the main stack to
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
        /// Mirrors the stepper value as text. The cart code later reads it back with
        /// Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }


        /// <summary>
        /// Keeps discountValue and the discount error label current on every keystroke, so
        /// validation can read the value without parsing again. For example, "12.5" gives 12.5 and
        /// hides the error, "100" gives 100 and shows it, and "abc" gives -1 and shows it.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern allows an optional minus sign and an optional fractional part, so
                // "-5" and "12.5" match. Negative values are then rejected by the range check
                // below. It is anchored, so text such as "5a" does not match.
                Regex regex = new Regex("^-?\\d+(?:\\.\\d+)?$");
                bool checkNumericValue = regex.IsMatch(xDiscount.Text); //This will result in true or false

                // The condition is true for any non-empty text. Empty text takes the else branch,
                // which treats the discount as 0.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (checkNumericValue == true)
                    {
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
                        // -1 marks text that is not a number. It lies outside 0 to 99.99, so
                        // ValidateFieldsInput rejects it.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }

                }
                else
                {
                    // An empty discount counts as zero and clears the error.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


    }
}
