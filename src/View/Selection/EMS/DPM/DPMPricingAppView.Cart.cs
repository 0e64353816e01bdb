/*
 * Runs the add-to-cart popup of the DPM pricing page. As the user types, the project and section
 * entries filter their name lists into suggestion lists, a stepper sets the quantity and the
 * discount box is checked and stored in discountValue. The okay button calls ValidateFieldsInput,
 * then writes each row of filteredDPMPricingAppList to the local cart store, unless a pending row
 * with the same CATNO, project and section already exists. After an add, and when the page
 * appears, the toolbar badge is set to the number of cart rows whose status is false.
 * discountValue is shared state: the discount handler writes it and the validator reads it.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.Interface;
using CyleRa.Model.EMSModel;
using CyleRa.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.EMS.DPM
{
    public partial class DPMPricingAppView : ContentPage
    {
        /// <summary>
        /// Matching ignores case and uses substring search. With names "Tower A" and "tower b",
        /// typing "tow" lists both, and typing "tower a" counts as an exact match and returns
        /// early.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> suggestions = new List<string>();
                int match;
                match = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                suggestions = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                // An exact match returns before any visibility change, so a suggestion list opened
                // by earlier typing stays as it was.
                if (match > 0)
                {                  
                    return;
                }
                if (suggestions.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = suggestions;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains, so the list was just filled and
                // shown. This step hides it again and shows the error instead.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
            {
                // With no name list loaded, no suggestions are possible and the error stays
                // hidden.
                errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Works like ProjectSelectEntry_TextChanged, but on lstStrSectionName, SectionNameList and
        /// the section error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> suggestions = new List<string>();
                int match;
                match = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                suggestions = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (match > 0)
                {
                    return;
                }

                if (suggestions.Count() > 0)
                {
                    SectionNameList.ItemsSource = suggestions;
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

        /// <summary>
        /// Setting the text runs SelectSectionEntry_TextChanged. The tapped name came from the
        /// suggestions, so that handler finds an exact match and returns early, and this method
        /// hides the list itself.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// The quantity is kept only as label text. btnokayAddtoCart_Clicked reads it back with
        /// Convert.ToInt32, so a stepper value of 3 becomes "3" and then 3.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// The pattern is anchored, so text such as "12abc" fails it. The error label is shown and
        /// discountValue is set out of range, so ValidateFieldsInput rejects it.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits and an optional fraction. "5." and ".5"
                // fail the pattern.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Clearing the box hides the error and resets discountValue to 0.
                // ValidateFieldsInput checks that stored value.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric == true)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The valid range is 0 up to but not including 100. "99.5" passes, while
                        // "100" and "-2" show the error. The value is still stored, so
                        // ValidateFieldsInput rejects it.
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
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();

                    // Only rows with status false count as pending, so an item whose cart row has
                    // status true can be added again.
                    List<Cart> pendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate key uses the first filtered row's CATNO together with the
                    // current project and section text.
                    var objCatNo = filteredDPMPricingAppList.FirstOrDefault().CATNO;
                    var checkItemPresent = pendingCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (checkItemPresent != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Each pass fills the same cart object with that row's values and then
                        // passes it to AddToCart.
                        foreach (var item in filteredDPMPricingAppList)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Family = "EMS";
                            cart.SubFamily = "DPM";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.MRP = item.MRP;
                            cart.status = false;
                            cart.IsSavedToServer = false;
                            cart.Features = item.Features;
                            cart.Description = item.Description;
                            cart.UserName = "Demo User";
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // A blank discount leaves DiscountPercentage at its default. Otherwise
                            // the text is parsed again as a double, after validation has already
                            // checked discountValue.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }

                        // Closes the overlay and re-enables the page at opacity 0.9, while
                        // btnCancel_Clicked restores 1.0 and also hides FramePopup.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // The store is read again so the badge count includes the rows just added.
                        // The badge is set only when a toolbar item exists.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var itemcount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{itemcount}", Color.DarkRed, Color.White);
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged through AppErrorLogManagementViewModel, and the user sees no
                // message.
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }           
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }

        /// <summary>
        /// The caption is "Add to Cart" only when lstCount shows exactly "1". Any other text, such
        /// as "2" or empty, gives "Explore".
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

        /// <summary>
        /// The checks run in order and return at the first failure, so at most one error label ends
        /// up visible. The discount check uses the stored discountValue, so the -1 set for
        /// non-numeric text fails here, and cleared text, stored as 0, passes.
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
                // Hides the project error, which an earlier failed call may have left showing.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
               
                return false;
            }
            if (discountValue < 0 || discountValue >= 100)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;                
                return false;
            }
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;

            return true;
        }

        /// <summary>
        /// With no pricing rows, the page shows an alert and pops itself. Neither call is awaited,
        /// so the method returns at once. Any exception here is swallowed.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstDPMPricingApp == null || lstDPMPricingApp.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in DPM", "Ok");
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
        /// Recounts the cart rows with status false and puts that count on the first toolbar item's
        /// badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var itemcount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{itemcount}", Color.DarkRed, Color.White);
            }
        }

    }
}
