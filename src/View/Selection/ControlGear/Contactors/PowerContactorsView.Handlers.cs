/*
 * Runs the cascading product picker for power contactors on this page. The coil voltage,
 * sub-family and auxiliary contact handlers each refilter the full lstPowerContactors by every
 * earlier picker's selection plus their own, and write the match count to lstCount. Each then
 * fills the next picker with the distinct sorted values and auto-selects when only one value is
 * left. When the final filter leaves one product, its details are shown and logged as browsing
 * data. lstCount's text switches the action button between Explore and Add to Cart. Add to Cart
 * validates the popup's project, section and discount and then stores the product in the local
 * cart database.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Model.ControlGear;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear.Contactors
{
    public partial class PowerContactorsView : ContentPage
    {
        /// <summary>
        /// Filters by group, pole, ampere rating, AC/DC and the chosen coil voltage, then offers
        /// the matching sub-families. It hides the auxiliary contact and product frames so that
        /// details from an earlier, narrower selection are not left on screen.
        /// </summary>
        private void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                // A sender that is not a Picker gives null here, and the resulting exception goes
                // to the catch block below.
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {

                    filteredPowerContactorsList = lstPowerContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Poles.Equals(xPole.SelectedItem) && s.Ampere_Rating.Equals(xAmpere_Rating.SelectedItem) && s.AC_DC.Equals(xAC_DC.SelectedItem) && s.Coil_Voltage.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredPowerContactorsList.Count().ToString();
                    // Sorting runs before Distinct, and LINQ's Distinct keeps the first occurrence
                    // of each value in sequence order, so the sorted order carries through.
                    lststrSubFamily = filteredPowerContactorsList.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        FrameSubFamily.IsVisible = true;
                        FrameAuxContacts.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        // With a single sub-family, selecting it in code changes the picker's
                        // selection and raises its SelectedIndexChanged, so the next stage can run
                        // without a tap.
                        if (lststrSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }

                }




            }

            catch (Exception ex)
            {
                // DeclaringType.Name gives the class name, so the logged function name is the page
                // class, the same value as GetType().Name.
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Same cascade one level further: the sub-family is added to the earlier criteria, and the
        /// resulting auxiliary contact options replace the picker's items. The product frame is
        /// hidden until a single product is reached again.
        /// </summary>
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {

                    filteredPowerContactorsList = lstPowerContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.SubFamily.Equals(selectedOption) && s.Poles.Equals(xPole.SelectedItem) && s.Ampere_Rating.Equals(xAmpere_Rating.SelectedItem) && s.AC_DC.Equals(xAC_DC.SelectedItem) && s.Coil_Voltage.Equals(xCoilVoltage.SelectedItem)).ToList();

                    lstCount.Text = filteredPowerContactorsList.Count().ToString();
                    lststrAuxContacts = filteredPowerContactorsList.Select(s => s.AuxContacts).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrAuxContacts != null && lststrAuxContacts.Count > 0)
                    {
                        xAuxContacts.ItemsSource = lststrAuxContacts;
                        FrameAuxContacts.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrAuxContacts.Count == 1)
                        {
                            xAuxContacts.SelectedItem = lststrAuxContacts.FirstOrDefault();
                        }
                    }
                }




            }

            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Applies all seven criteria, which should narrow the list to one concrete product.
        /// </summary>
        private void xAuxContacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    filteredPowerContactorsList = lstPowerContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.AuxContacts.Equals(selectedOption) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Poles.Equals(xPole.SelectedItem) && s.Ampere_Rating.Equals(xAmpere_Rating.SelectedItem) && s.AC_DC.Equals(xAC_DC.SelectedItem) && s.Coil_Voltage.Equals(xCoilVoltage.SelectedItem)).ToList();

                    lstCount.Text = filteredPowerContactorsList.Count().ToString();

                    // Only an exact single match counts as a chosen product. Zero or several
                    // matches hide the details and the recommendation.
                    if (filteredPowerContactorsList.Count == 1)
                    {
                        PowerContactors pc = filteredPowerContactorsList.FirstOrDefault();
                        xMRP.Text = pc.MRP.ToString();
                        xCATNO.Text = pc.CATNO;
                        xDescription.Text = pc.Description;
                        xFeatures.Text = pc.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the catalogue number under a fixed category path in the user's
                        // browsing data.
                        UserBrowsingData.FillData(pc.CATNO, "ControlGear", "Contactors", "Power Contactors");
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
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// LabelText holds "Explore" unless lstCount_PropertyChanged has set "Add to Cart" for a
        /// count of exactly "1". Explore shows every current match, and Add to Cart opens the
        /// popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, System.EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {

                    List<Cart> lstcart = new List<Cart>();
                    Cart objCart = null;

                    // Builds one cart-shaped row per filtered product for display only. Nothing is
                    // saved here, and the quantity is parsed from QuantityLabel, so a non-integer
                    // label throws and is logged.
                    foreach (PowerContactors pc in filteredPowerContactorsList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = pc.CATNO;
                        objCart.Description = pc.Description;
                        objCart.MRP = pc.MRP;
                        objCart.Features = pc.Features;
                        objCart.SubFamily = "Contactors";
                        objCart.Family = "Controlgear";
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lstcart,"Power Contactors"));
                }
                else
                {
                    // Shows the overlay popup and dims and disables the main content.
                    // btnCancel_Clicked undoes these four settings.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting Text raises ProjectSelectEntry_TextChanged. The tapped name is an exact match
        /// there, so that handler returns early and the list stays hidden as set below.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Suggests stored project names as the user types, using a case-insensitive substring
        /// match. For names "Plant A" and "Plant B", typing "plant" lists both. Typing "plant a" is
        /// an exact match, which returns at once and leaves the visibility unchanged.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lststr = new List<string>();
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lststr = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                // An exact name needs no suggestions, and returning here keeps the list from
                // reopening right after an item is tapped.
                if (count > 0)
                {
                    return;
                }
                if (lststr.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lststr;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Every name contains the empty string, so the list was just filled with all
                // names. This branch hides it again and shows the error instead.
                if (ProjectSelectEntry.Text == "")
                {

                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                // With no stored names there is nothing to suggest, so only the error is cleared.
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Mirrors ProjectSelectEntry_TextChanged for section names, with the same early return on
        /// an exact case-insensitive match and the same handling of empty text.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lststr = new List<string>();
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lststr = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                if (lststr.Count() > 0)
                {
                    SectionNameList.ItemsSource = lststr;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {

                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                // Empty text matched every section above, so the list is hidden and the error is
                // shown.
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
        /// As with project names, setting Text triggers SelectSectionEntry_TextChanged, which
        /// returns early on the exact match.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// The stepper's double value becomes the label text, which Explore and Add to Cart later
        /// parse with Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue in step with the entry so that ValidateFieldsInput can check it
        /// without parsing the text again.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                // The pattern accepts an optional minus sign, digits and an optional fraction.
                // "12.5" and "-3" match, while ".5" and "12." do not.
                bool isNum = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Both comparisons test the same value, so the branch is taken for any non-empty
                // text.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNum)
                    {
                        // Text that fails the pattern sets discountValue to -1 and an empty
                        // entry sets it to 0, in the branches below.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Valid discounts lie in [0, 100). For example, 99.9 passes, while 100 and
                        // -3 show the error.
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
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }


            }

            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs from the popup, which opens only when the match count is 1, so
        /// filteredPowerContactorsList is expected to hold one product. Nothing is stored unless
        /// validation passes and the item is not already in the cart.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only entries with status false take part in the duplicate check. The same
                    // catalogue number may appear again under a different project or section.
                    List<Cart> lstStatus = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    var objCatNo = filteredPowerContactorsList.FirstOrDefault().CATNO;
                    if (lstStatus.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart instance is filled and passed to AddToCart for each product.
                        // With the single product expected here, this adds exactly one entry.
                        foreach (PowerContactors pc in filteredPowerContactorsList)
                        {
                            objCart.CATNO = pc.CATNO;
                            objCart.Description = pc.Description;
                            objCart.MRP = pc.MRP;
                            objCart.Features = pc.Features;
                            objCart.Family = "Controlgear";
                            objCart.SubFamily = "Power Contactors";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount leaves DiscountPercentage unset. Otherwise the
                            // text has already passed the numeric and range checks through
                            // discountValue.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Reloads the cart so that the badge shows the count of entries whose
                        // status is false, including the one just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();

                        if (ToolbarItems.Count > 0)
                        {
                            // The badge is drawn on the first toolbar item, and only when the page
                            // has at least one toolbar item.
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count),
                                Color.DarkRed, Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                    }

                }
            }
            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnCancel_Clicked(object sender, System.EventArgs e)
        {
           
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;

        }

        /// <summary>
        /// Runs for every property change on the label, but only its Text decides the button
        /// caption. "1" means a single product, and any other count means Explore.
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
        /// Checks the project, the section and then the discount, and stops at the first failure.
        /// That failure's message is shown and the earlier errors are cleared. discountValue is -1
        /// when the discount text was not numeric, so it fails the range check.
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
        /// With no contactor data loaded, the page shows a warning and pops itself. DisplayAlert is
        /// not awaited, so the pop starts at once. Any exception in this method is swallowed.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if(lstPowerContactors==null || lstPowerContactors.Count==0)
                {
                    DisplayAlert("Warning", "No Data in Power Contactors", "Ok");
                    Navigation.PopAsync();
                   
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Counts cart entries whose status is false and shows that number on the first toolbar
        /// item's badge. The Sleep blocks the calling thread for 300 ms before SetBadge runs.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();


            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count),
                    Color.DarkRed, Color.White);
            }
        }

    }
}
