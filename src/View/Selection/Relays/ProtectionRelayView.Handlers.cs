/*
 * Drives a cascading relay picker on the protection relay page, then lets the user explore the
 * matches or add a single match to the cart. Each picker handler refilters the full relay list
 * lstRelays_PR by its own choice plus every upstream picker's current item, writes the match count
 * to lstCount, fills the next picker and hides every stage below it, in the order display,
 * auxiliary supply, current rating, output contacts, product. A change to lstCount's text switches
 * the action label between Explore and Add to Cart, and the tap handler branches on that label.
 * The cart popup's inputs are checked by ValidateFieldsInput before a cart row is written and the
 * toolbar badge recounted.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Model.RelaysModel;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Relays
{
    public partial class ProtectionRelayView : ContentPage
    {

        /// <summary>
        /// Runs when a display option is picked. The Communication, Phase, Protections and Type
        /// pickers are read as they stand, so they must already hold the choices made upstream. A
        /// relay passes only if each of those five fields equals its picker's item, compared with
        /// Equals against the boxed SelectedItem.
        /// </summary>
        private void xDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.Display.Equals(selectedOption) && s.Communication.Equals(xCommunication.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem) && s.Protections.Equals(xProtections.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();

                    // Values are sorted by the key PadNumbers returns and then de-duplicated.
                    // Distinct keeps first-seen order, so the sorted order survives; for example,
                    // three matches that share two supply values give a two-item picker.
                    lstAuxiliarySupply = filteredRelays_PRList.Select(s => s.AuxiliarySupply).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstAuxiliarySupply != null && lstAuxiliarySupply.Count > 0)
                    {
                        // Shows the next stage and hides everything below it, so changing an
                        // earlier choice never leaves stale rating, contact, product or detail
                        // frames on screen.
                        xAuxiliarySupply.ItemsSource = lstAuxiliarySupply;
                        FrameAuxiliarySupply.IsVisible = true;
                        FrameCurrentRating.IsVisible = false;
                        FrameProduct.IsVisible = false;
                        FrameOutputContacts.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With only one option the picker is set for the user. The new selection
                        // fires xAuxiliarySupply_SelectedIndexChanged, so a chain of single-choice
                        // stages can fill itself down to the product.
                        if (lstAuxiliarySupply.Count == 1)
                        { xAuxiliarySupply.SelectedItem = lstAuxiliarySupply.FirstOrDefault(); }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the filter is logged rather than rethrown, and the frames are
                // left as they were. The call passes the page's type name and the declaring type
                // name of the current method, plus the message, stack trace and inner exception
                // text.
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Follows the same pattern one stage down: the selected supply joins the five upstream
        /// matches, and the current rating picker is refilled.
        /// </summary>
        private void xAuxiliarySupply_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.AuxiliarySupply.Equals(selectedOption) && s.Display.Equals(xDisplay.SelectedItem) && s.Communication.Equals(xCommunication.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem) && s.Protections.Equals(xProtections.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();

                    lstCurrentRating = filteredRelays_PRList.Select(s => s.CurrentRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstCurrentRating != null && lstCurrentRating.Count > 0)
                    {
                        xCurrentRating.ItemsSource = lstCurrentRating;
                        FrameCurrentRating.IsVisible = true;
                        FrameProduct.IsVisible = false;
                        FrameOutputContacts.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // Auto-selects a lone rating, which carries the cascade on to output
                        // contacts.
                        if (lstCurrentRating.Count == 1)
                        { xCurrentRating.SelectedItem = lstCurrentRating.FirstOrDefault(); }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Narrows by rating plus the six picks above it and offers the distinct output contact
        /// values. The rating frame stays visible because this stage sits below it.
        /// </summary>
        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.CurrentRating.Equals(selectedOption) && s.AuxiliarySupply.Equals(xAuxiliarySupply.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Communication.Equals(xCommunication.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem) && s.Protections.Equals(xProtections.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();

                    lstOutputContacts = filteredRelays_PRList.Select(s => s.OutputContacts).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstOutputContacts != null && lstOutputContacts.Count > 0)
                    {
                        xOutputContacts.ItemsSource = lstOutputContacts;
                        FrameOutputContacts.IsVisible = true;
                        FrameProduct.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstOutputContacts.Count == 1)
                        { xOutputContacts.SelectedItem = lstOutputContacts.FirstOrDefault(); }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Adds the output contacts choice to the filter and offers the remaining product names.
        /// Only the product picker, the recommendation and the detail frame are reset here.
        /// </summary>
        private void xOutputContacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.OutputContacts.Equals(selectedOption) && s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.AuxiliarySupply.Equals(xAuxiliarySupply.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Communication.Equals(xCommunication.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem) && s.Protections.Equals(xProtections.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();

                    lstProducts = filteredRelays_PRList.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstProducts != null && lstProducts.Count > 0)
                    {
                        xProduct.ItemsSource = lstProducts;
                        FrameProduct.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstProducts.Count == 1)
                        { xProduct.SelectedItem = lstProducts.FirstOrDefault(); }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final stage, which filters on all nine fields. Detail labels are filled only when
        /// exactly one relay remains. For example, two relays that share every field including
        /// product keep the details hidden and the count at 2, which also leaves the action label
        /// on Explore.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.Product.Equals(selectedOption) && s.OutputContacts.Equals(xOutputContacts.SelectedItem) && s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.AuxiliarySupply.Equals(xAuxiliarySupply.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Communication.Equals(xCommunication.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem) && s.Protections.Equals(xProtections.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();

                    if (filteredRelays_PRList.Count == 1)
                    {
                        var productinfo = filteredRelays_PRList.FirstOrDefault();
                        xCATNO.Text = productinfo.CATNO;
                        xDescription.Text = productinfo.Description;
                        xFeatures.Text = productinfo.Features;
                        xMRP.Text = productinfo.MRP.ToString();

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number in browsing data, tagged with the
                        // same family and subfamily labels the cart uses.
                        UserBrowsingData.FillData(productinfo.CATNO, "Protection Relays", "Protection Relays", null);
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
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Branches on the label text set by lstCount_PropertyChanged. Explore hands every filtered
        /// relay to the shared explore page as unsaved Cart objects, while Add to Cart opens the
        /// popup instead.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> Explorelist = new List<Cart>();
                    Cart objcart = null;
                    foreach (var objRelay in filteredRelays_PRList)
                    {
                        objcart = new Cart();
                        objcart.CATNO = objRelay.CATNO;
                        objcart.Description = objRelay.Description;
                        objcart.MRP = objRelay.MRP;
                        objcart.Features = objRelay.Features;
                        objcart.SubFamily = "Protection Relays";
                        objcart.Family = "Protection Relays";
                        // Every explore entry gets the same quantity, parsed from the stepper's
                        // label text.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        Explorelist.Add(objcart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(Explorelist, ""));



                }
                else
                {
                    // Opening the popup disables the main stack and dims it to 0.1 opacity so it
                    // cannot be used behind the overlay. btnCancel_Clicked and a successful add
                    // restore it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }

            }
            catch (Exception ex)
            {
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Offers project names that contain the typed text, ignoring case by applying ToLower to
        /// both sides; for example, typing "sub" matches "Main Substation". Nothing happens until
        /// lstStrProjectName has been loaded.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstResults = new List<string>();
                    lstResults = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstResults.Count() > 0)
                    {

                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstResults;

                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // An empty entry matches every name, since any string contains "". The list is
                    // therefore hidden explicitly after the filter rather than showing all
                    // projects.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Uses the same suggestion logic for section names, hiding the section error while the
        /// user types.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstResults = new List<string>();
                    lstResults = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstResults.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstResults;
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
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Copying the tapped name into the entry raises ProjectSelectEntry_TextChanged, which
        /// shows the list again because the name matches itself. Hiding it on the next line closes
        /// the suggestions.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Section counterpart of ProjectNameList_ItemTapped, with the same ordering reason.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// The label text is the only store for the quantity; the explore and cart code both parse
        /// it back with Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Keeps discountValue in step with the entry for ValidateFieldsInput. The pattern accepts
        /// an optional minus sign, digits and an optional fraction with digits after the point.
        /// "12.5" parses to 12.5 and passes; "150" or "-3" parse but fall outside 0 to under 100
        /// and show the error; "12." and "abc" fail the pattern.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {

                bool IsDecimal = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");


                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (IsDecimal)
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
                        // A non-numeric entry stores -1 so the range check in ValidateFieldsInput
                        // rejects it, even though the text itself is never parsed.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;

                    }

                }
                else
                {
                    // An empty entry means no discount, which is valid.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }






            }
            catch (Exception ex)
            {
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }



        }
        /// <summary>
        /// Writes the popup's choice to the cart after validation. Only rows not yet checked out,
        /// those with status false, count for the duplicate test. That test matches the first
        /// filtered relay's catalogue number together with the entered project and section names,
        /// so the same item under another section is added again.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {

                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    List<Cart> cartlist = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    string objCatNo = filteredRelays_PRList.FirstOrDefault().CATNO;
                    if (cartlist.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");

                    }
                    else
                    {
                        // Fills a Cart from each filtered relay and stores it as not checked out
                        // and not yet saved to the server.
                        foreach (var objRelay in filteredRelays_PRList)
                        {
                            objCart.CATNO = objRelay.CATNO;
                            objCart.Description = objRelay.Description;
                            objCart.Features = objRelay.Features;
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Protection Relays";
                            objCart.SubFamily = "Protection Relays";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.MRP = objRelay.MRP;
                            objCart.status = false; // mark as cart items not checked out
                            objCart.IsSavedToServer = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is copied only from non-empty text. By this point
                            // ValidateFieldsInput has required discountValue to lie between 0 and
                            // just under 100, so the text is numeric.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Hides the overlay and re-enables the main stack, at 0.9 opacity rather
                        // than the 1 that btnCancel_Clicked uses.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // Recounts the rows not yet checked out; for example, three open rows
                        // after this add show "3" on the first toolbar item's badge. Pages without
                        // toolbar items skip the badge.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();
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
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Closes the popup without saving and returns the main stack to full opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Fires on every property change of lstCount, but only its text matters. Exactly "1" means
        /// one relay is left and the action becomes Add to Cart; 0 or several leave it on Explore.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
        #region Validation
        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error shows at a time:
        /// project name, then section name, then the discountValue range of 0 inclusive to 100
        /// exclusive. With both names filled and discount text "100", discountValue is 100, so the
        /// discount error shows and the method returns false.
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
        #endregion


        /// <summary>
        /// Leaves the page when no relay data is loaded. The alert and PopAsync are not awaited, so
        /// the method returns at once and the badge update is skipped.
        /// </summary>
        protected override void OnAppearing()
        {

            try
            {

                if (lstRelays_PR == null || lstRelays_PR.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Protection Relays", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Refreshes the cart badge from the stored cart, counting rows whose status is false. The
        /// 300 ms Thread.Sleep blocks the calling thread, which is the one running OnAppearing,
        /// before the badge is set.
        /// </summary>
        public void UpdatSelectionView()
        {

            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }

        }

    }
}
