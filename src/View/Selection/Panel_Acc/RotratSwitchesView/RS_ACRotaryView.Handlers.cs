/*
 * Narrows a list of AC rotary switch records step by step as the user picks values on a chain of
 * pickers, then lets the user either browse all remaining matches or add the single match to a
 * project's cart. Each picker handler filters the full lstRS_ACRotaryModel by its own choice plus
 * the current choices of every picker before it (including xProgrammeCode, xFunction and
 * xRotarySwitch). It then stores the result in filteredRS_ACRotaryModel, writes the match count to
 * lstCount and fills the next picker. The count text drives LabelText, which decides what the
 * explore tap does. The confirm button validates the project, section and discount inputs before
 * writing to the cart store and refreshing the toolbar badge.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.Interface;
using CyleRa.Services;

namespace CyleRa.View.Selection.Panel_Acc.RotratSwitchesView
{
    public partial class RS_ACRotaryView : ContentPage
    {
        #region Selection Changed Events
        /// <summary>
        /// Current is the first picker handled here; it resets the chain below it by showing only
        /// the Type frame and hiding Mounting, Knob, Color, the product details and the
        /// recommendation view.
        /// </summary>
        private void xCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
              
                if (selectedOption != null)
                {
                    // Each handler filters the full list again rather than the previous result, so
                    // changing an earlier picker never leaves stale narrowing from a later one in
                    // filteredRS_ACRotaryModel.
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.CurrentInA.Equals(selectedOption) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();

                    // Distinct values for the next picker are ordered by the key PadNumbers
                    // returns for each value; the same pattern is used for Mounting, Knob and
                    // Color below.
                    lstType = filteredRS_ACRotaryModel.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstType != null && lstType.Count > 0)
                    {
                        xType.ItemsSource = lstType;
                        FrameType.IsVisible = true;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // Setting SelectedItem changes the picker's selected index, which raises
                        // xType_SelectedIndexChanged at once. So when every step has a single
                        // option, one choice here cascades all the way to the product details.
                        if (lstType.Count == 1)
                        {
                            xType.SelectedItem = lstType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch only logs the page type name, the declaring type name from reflection,
                // the message, the stack trace and the inner exception text. The handler then
                // returns without rethrowing, so the frames stay as they were when the exception
                // occurred.
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Adds Type to the five-field match; the later handlers grow this condition by
                    // one field each, ending with eight fields in the Color handler.
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.Type.Equals(selectedOption) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();

                    lstMounting = filteredRS_ACRotaryModel.Select(s => s.Mounting).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstMounting != null && lstMounting.Count > 0)
                    {
                        xMounting.ItemsSource = lstMounting;

                        // Frames above Mounting are left as they are, so only the current step and
                        // the steps below it are reset.
                        FrameMounting.IsVisible = true;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstMounting.Count == 1)
                        {
                            xMounting.SelectedItem = lstMounting.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xMounting_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.Mounting.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();
                    
                    // Knob options come only from records that also match the chosen Mounting, so
                    // a knob offered here always leads to at least one record.
                    lstKnob = filteredRS_ACRotaryModel.Select(s => s.Knob).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    

                    if (lstKnob != null && lstKnob.Count > 0)
                    {
                        xKnob.ItemsSource = lstKnob;

                        FrameKnob.IsVisible = true;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstKnob.Count == 1)
                        {
                            xKnob.SelectedItem = lstKnob.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xKnob_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.Knob.Equals(selectedOption) && s.Mounting.Equals(xMounting.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();

                    // Color is the last picker in the chain, so this list decides the final
                    // narrowing step.
                    lstColor = filteredRS_ACRotaryModel.Select(s => s.Color).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstColor != null && lstColor.Count > 0)
                    {
                        xColor.ItemsSource = lstColor;

                        FrameColor.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Last step of the chain: instead of filling another picker, it shows product details only
        /// when the eight-field match leaves exactly one record.
        /// </summary>
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    
                    filteredRS_ACRotaryModel = lstRS_ACRotaryModel.Where(s => s.Color.Equals(selectedOption) && s.Knob.Equals(xKnob.SelectedItem) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredRS_ACRotaryModel.Count.ToString();

                    // Example: two catalogue rows that differ only in a field not used by the
                    // filter both match, the count is 2, and the details stay hidden while
                    // LabelText reads Explore.
                    if (filteredRS_ACRotaryModel.Count == 1)
                    {
                        var model = filteredRS_ACRotaryModel.FirstOrDefault();

                        xDescription.Text = model.Description;
                        xMRP.Text = (model.MRP).ToString();
                        xCATNO.Text = model.CATNO;
                        // TrimEnd removes trailing whitespace from the features text before
                        // display.
                        xFeatures.Text = model.Features.TrimEnd();

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Records the viewed catalogue number with fixed family, sub-family and
                        // category labels.
                        UserBrowsingData.FillData(model.CATNO, "Panel Accessories", "Rotary Switches", "AC Rotary Switches");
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
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }
        #endregion

        #region Gestures Event
        /// <summary>
        /// The tap has two meanings, chosen by LabelText, which lstCount_PropertyChanged keeps in
        /// step with the match count.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {

                if (LabelText.Text == "Explore")
                {
                    List<Cart> ExploreCartList = new List<Cart>();
                    Cart objCart = null;
                    // Builds one Cart entry per current match, all with the same quantity, so the
                    // explore page gets every record left after filtering.
                    foreach (var item in filteredRS_ACRotaryModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Rotary Switches";
                        objCart.Family = "Panel Accessories";
                        // Convert.ToInt32 throws on non-numeric text; the exception goes to the
                        // catch and no page is pushed.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        ExploreCartList.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(ExploreCartList, "AC Rotary Switches"));
                }
                else
                {
                    // With a single match, the tap opens the project and section popup instead. It
                    // also disables and dims mainStack so only the popup takes input until
                    // btnokayAddtoCart_Clicked restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }
        #endregion

        /// <summary>
        /// Runs on every property change of lstCount but only reads Text. For example, "1" gives
        /// Add to Cart, while "0" or "3" gives Explore.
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
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        #region Project Name Selection
        /// <summary>
        /// Suggests existing project names by case-insensitive substring match, done by lowering
        /// both sides.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> projectList = new List<string>();
                    projectList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (projectList.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = projectList;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Every name contains the empty string, so cleared text would list all
                    // projects; this later check hides the list in that case.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// isSelectedfromProjectList records that the name came from the suggestion list rather
        /// than free typing.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting Text raises ProjectSelectEntry_TextChanged synchronously, which shows the
            // list again because the tapped name matches itself. Hiding it must therefore come
            // after this line.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        #endregion

        #region Section Name Selection
        /// <summary>
        /// Same suggestion logic as the project entry, applied to section names and their error
        /// label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    
                    List<string> sectionList = new List<string>();
                    sectionList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (sectionList.Count() > 0)
                    {
                        SectionNameList.ItemsSource = sectionList;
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
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // As with the project list, the assignment re-raises TextChanged, so the list is
            // hidden only afterwards.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        #endregion

        #region Cart Button Event

        /// <summary>
        /// Adds the current match to the cart under the typed project and section, after validation
        /// and a duplicate check.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only entries with status false are checked for duplicates, so the same
                    // catalogue number may be added again once earlier entries have a true status.
                    List<Cart> lstCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredRS_ACRotaryModel.FirstOrDefault().CATNO;

                    // A duplicate needs the same catalogue number, project name and section name.
                    // The same item under another section counts as a new entry.
                    var duplicateresults = lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (duplicateresults != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart instance is filled and passed to AddToCart on each pass. The
                        // popup is opened only when exactly one record matched, so normally this
                        // runs once.
                        foreach (var item in filteredRS_ACRotaryModel)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.SubFamily = "Rotary Switches";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Panel Accessories";
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            if ((xDiscount.Text != "" && xDiscount.Text != string.Empty))
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            objCartDB.AddToCart(objCart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Re-reads the cart after the add so the badge counts the new entry among
                        // the entries whose status is false.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int cartcount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(),
                            string.Format("{0}", cartcount),
                            Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: project, then section, then
        /// discount. Each failure hides the error labels of the earlier checks, so only one error
        /// label is shown at a time.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if ((ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null))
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
           
            // The discount range is half-open: 0 and 99.5 pass, while -1 and 100 fail. The value
            // checked is the discountValue field.
            if (discountValue < 0 || discountValue >= 100)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }

            // On success, all three error labels are hidden, including any left over from an
            // earlier failed attempt.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
        #endregion
        /// <summary>
        /// Runs each time the page appears, so the badge also refreshes after returning from the
        /// explore page or the cart.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstRS_ACRotaryModel == null || lstRS_ACRotaryModel.Count == 0)
                {
                    // DisplayAlert is not awaited, so PopAsync starts without waiting for the user
                    // to dismiss the alert.
                    DisplayAlert("Warning", "No Data in Ac Rotary Switches", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string actionmethodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, actionmethodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }
        /// <summary>
        /// Sets the toolbar badge to the number of cart entries whose status is false; it does
        /// nothing when the page has no toolbar items.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int cartcount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set; when called from
                // OnAppearing, this delay happens on the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(),
                string.Format("{0}", cartcount),
                Color.DarkRed, Color.White);
            }
        }
    }
}
