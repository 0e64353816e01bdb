using System;
using System.Collections.Generic;
using System.Linq;
using MeldaNix.CommonUtlity;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.CommonUtlity.Services;
using CyleRa.Interface;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThreePhaseView : ContentPage
    {
        private void xDuty_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Each level re-filters the full list against every upstream picker, not the
                    // previous result, so a changed upstream choice is always reflected here.
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Duty.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    // Sorting happens before Distinct, and LINQ's Distinct keeps first-seen order,
                    // so the family list stays in padded-number order.
                    lstFamily = filteredPhase3Model.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xFamily.ItemsSource = lstFamily;
                    FrameFamily.IsVisible = true;

                    // Everything below Family depends on the Family choice, so it is hidden until
                    // a new choice is made.
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    // With one candidate, setting SelectedItem raises
                    // xFamily_SelectedIndexChanged, which continues the cascade automatically.
                    if (lstFamily.Count == 1)
                    {
                        xFamily.SelectedItem = lstFamily.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second cascade step. It needs Duty, Type, HP, Starting_Method and Phase already chosen,
        /// or nothing matches.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Family.Equals(selectedOption) && s.Duty.Equals(xDuty.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    lstRelay = filteredPhase3Model.Select(s => s.Relay).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xRelay.ItemsSource = lstRelay;
                    FrameRelay.IsVisible = true;

                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    // Auto-selecting a single relay fires xRelay_SelectedIndexChanged and carries
                    // on toward Coil.
                    if (lstRelay.Count == 1)
                    {
                        xRelay.SelectedItem = lstRelay.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third step. It filters on Relay plus every selection above it.
        /// </summary>
        private void xRelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Relay.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem) && s.Duty.Equals(xDuty.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    lstCoil = filteredPhase3Model.Select(s => s.Coil).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xCoil.ItemsSource = lstCoil;
                    FrameCoil.IsVisible = true;

                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;


                    // Auto-selecting a single coil fires xCoil_SelectedIndexChanged, which can
                    // show the product directly.
                    if (lstCoil.Count == 1)
                    {
                        xCoil.SelectedItem = lstCoil.FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last cascade step. The product details and recommendation are shown only when exactly
        /// one item matches all eight selections.
        /// </summary>
        private void xCoil_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the other handlers, the sender cast sits outside the try block.
            object selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Coil.Equals(selectedOption) && s.Relay.Equals(xRelay.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Duty.Equals(xDuty.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();
                    // Several matches leave the details hidden, and the user browses them through
                    // Explore instead.
                    if (filteredPhase3Model.Count == 1)
                    {
                        Phase3Model obj = filteredPhase3Model.FirstOrDefault();
                        xDescription.Text = obj.Description;
                        xMRP.Text = obj.MRP.ToString();
                        xCATNO.Text = obj.CATNO;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Browsing is recorded only for a single, fully resolved item.
                        UserBrowsingData.FillData(obj.CATNO, "Agri Products", "3 Phase Starters/Controllers", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        /// <summary>
        /// This handler serves two actions. The label text, set in lstCount_PropertyChanged,
        /// chooses between browsing all matches and opening the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {

                if (LabelText.Text == "Explore")
                {
                    // One Cart is built per current match, using the same Family and SubFamily
                    // strings as the add-to-cart path.
                    List<Cart> exploreList = new List<Cart>();
                    Cart objCart = null;
                    foreach (Phase3Model obj in filteredPhase3Model)
                    {
                        objCart = new Cart();
                        objCart.CATNO = obj.CATNO;
                        objCart.Description = obj.Description;
                        objCart.MRP = obj.MRP;
                        objCart.Features = obj.Features;
                        objCart.SubFamily = "3 Phase Starters/Controllers";
                        objCart.Family = "Agri Products";
                        // QuantityLabel is written by StepperQty_ValueChanged, so it holds the
                        // stepper's number as text.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreList.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(exploreList, ""));
                }
                else
                {
                    // The main stack is disabled and dimmed so it cannot be used while the popup
                    // is open.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The button label follows the match count. Exactly "1" means a single item that can be
        /// added, and any other count, including "0", shows Explore.
        /// </summary>
        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    if (lstCount.Text=="1")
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
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The flag records that the name came from the existing-project list rather than free
        /// typing.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting Text raises ProjectSelectEntry_TextChanged. An exact match makes that
            // handler return early, so the list stays hidden.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;

        }

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            // With no saved project names there is nothing to suggest, so only the error is
            // cleared.
            if (lstStrProjectName == null)
            {
                errorProjectSelectEntry.IsVisible = false;

            }
            else
            {
                List<string> nameListvar = new List<string>();
                // Matching ignores case. An exact match ends the handler with no suggestions, so
                // an already-chosen name does not reopen the list.
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                nameListvar = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                if (count > 0)
                {
                    return;
                }
                else if (nameListvar.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = nameListvar;

                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Empty text shows the required-field error and hides the suggestions.
                if (ProjectSelectEntry.Text == "")
                {
                  
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }

            }

        }

        /// <summary>
        /// Works the same way as ProjectSelectEntry_TextChanged, but for section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName == null)
            {
                errorSelectionSelectEntry.IsVisible = false;

            }
            else
            {
                List<string> nameListvar = new List<string>();

                // The comparison ignores case, for example "Panel A" equals "panel a", and an
                // exact hit returns early.
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                nameListvar = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                else if (nameListvar.Count() > 0)
                {
                    SectionNameList.ItemsSource = nameListvar;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;

                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                // Empty text shows the section error and hides the list.
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                    return;
                }
            }

        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // Setting Text raises SelectSectionEntry_TextChanged, where the exact match keeps the
            // list hidden.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;

        }

        /// <summary>
        /// Saves the current match under the entered project and section, unless the same catalogue
        /// number is already pending there.
        /// </summary>
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objcart = new Cart();

                    // Only items with status false are checked for duplicates. The same CATNO may
                    // be added again under a different project or section.
                    List<Cart> cartlist = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is only reached while the count is "1", so the first match is the
                    // item being added.
                    objCatNo = filteredPhase3Model.FirstOrDefault().CATNO;
                    var data1 = cartlist.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    if (data1 != null)
                    {

                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {

                        // A single Cart instance is filled inside the loop and passed to AddToCart
                        // on each pass.
                        foreach (Phase3Model obj in filteredPhase3Model)
                        {
                            objcart.CATNO = obj.CATNO;
                            objcart.Description = obj.Description;
                            objcart.MRP = obj.MRP;
                            objcart.Features = obj.Features;
                            objcart.SubFamily = "3 Phase Starters/Controllers";
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.Family = "Agri Products";
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            // The quantity is parsed from the label text set by the stepper.
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objcart.DiscountPercentage = (double?)Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(objcart);

                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // The cart is re-read from the database, and the badge shows the number of
                        // items with status false.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartCount), Color.DarkRed, Color.White);

                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks run in order: project, then section, then discount. Only the first failure is
        /// reported.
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
        /// An empty or missing model list triggers a warning and leaves the page, so the handlers
        /// below can assume data exists.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstPhase3Model == null || lstPhase3Model.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in 3 Phase Starters/Controllers", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Refreshes the cart badge with the count of items whose status is false.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Closes the popup and restores the main stack to full opacity and input.
        /// </summary>
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Records the discount and shows or hides the range error as the user types. The same
        /// range is checked again in ValidateFieldsInput.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                bool s = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"-?\d+(?:\.\d+)?");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (s)
                    {
                        // discountValue is updated only when the text matches the number pattern,
                        // so text that does not match keeps the previous value.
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
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
