/*
 * Drives a cascading picker selection over the load break switch records in
 * lstPanelAcc_LoadSwitch, in the order Current, Type, Mounting, Knob, Color. Each picker handler
 * filters the full list by its own choice plus every earlier picker's selection, stores the
 * matches in filteredPanelAcc_LoadSwitch, writes their count to lstCount, and fills the next
 * picker while hiding all later stages. The count label's text switches the action button between
 * "Explore", which pushes every filtered record to a shared explore page, and "Add to Cart", which
 * opens a popup where project and section are picked with autocomplete, validated and saved
 * through objCartDB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using MeldaNix.ViewModels;

using CyleRa.CommonUtlity;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using System.ComponentModel;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using System.Reflection;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;

namespace CyleRa.View.Selection.Panel_Acc
{
    public partial class LoadBreakSwitches : ContentPage
    {
        /// <summary>
        /// Keeps records matching the chosen current together with the programme code, function and
        /// rotary switch already chosen in earlier pickers, then offers their distinct types in the
        /// Type picker.
        /// </summary>
        private void xCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                // A null selection leaves the filtered list, the count and all frames as they
                // were.
                if (selectedOption != null)
                {
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.CurrentInA.Equals(selectedOption) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    // Values are sorted by the key PadNumbers builds from each one and then
                    // de-duplicated; Distinct keeps the first occurrence in sequence order, so the
                    // sorted order survives.
                    lstType = filteredPanelAcc_LoadSwitch.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // When nothing matches, the Type picker keeps its old items and the later
                    // frames keep their visibility.
                    if (lstType != null && lstType.Count > 0)
                    {
                        xType.ItemsSource = lstType;
                        FrameType.IsVisible = true;
                        // Later stages are hidden because their earlier choices were made against
                        // a different filter and must be re-picked.
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single option is selected automatically; setting SelectedItem raises
                        // the Type picker's SelectedIndexChanged, so the chain moves on without a
                        // tap. For example, if only one type exists at the chosen current,
                        // xType_SelectedIndexChanged runs at once and fills Mounting.
                        if (lstType.Count == 1)
                        {
                            xType.SelectedItem = lstType.FirstOrDefault();
                        }
                    }
                   
                }
            }
            catch (Exception ex)
            {
                // Any exception, including Equals called on a null record property, is logged with
                // the page type name and the declaring type name instead of being thrown.
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            
        }
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Adds the Type condition to the earlier ones; every stage re-filters the full
                    // list using live picker selections rather than narrowing the previous
                    // filtered list.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.Type.Equals(selectedOption) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    // Distinct mountings of the matching records become the next picker's choices,
                    // in PadNumbers order.
                    lstMounting = filteredPanelAcc_LoadSwitch.Select(s => s.Mounting).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstMounting != null && lstMounting.Count > 0)
                    {
                        xMounting.ItemsSource = lstMounting;
                        FrameMounting.IsVisible = true;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // Auto-selecting the only mounting fires xMounting_SelectedIndexChanged,
                        // which continues the cascade.
                        if (lstMounting.Count == 1)
                        {
                            xMounting.SelectedItem = lstMounting.FirstOrDefault();
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
           

        }
        private void xMounting_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Adds the Mounting condition, so six picker values must all match.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.Mounting.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    // Knob values of the matches feed the Knob picker; the Color frame and product
                    // details stay hidden until a knob is chosen.
                    lstKnob = filteredPanelAcc_LoadSwitch.Select(s => s.Knob).OrderBy(s => PadNumbers(s)).Distinct().ToList();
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
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            

        }
        private void xKnob_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Adds the Knob condition to the six earlier ones before the distinct colours
                    // are collected.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.Knob.Equals(selectedOption) && s.Mounting.Equals(xMounting.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    lstColor = filteredPanelAcc_LoadSwitch.Select(s => s.Color).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstColor != null && lstColor.Count > 0)
                    {
                        xColor.ItemsSource = lstColor;
                        FrameColor.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single colour is selected directly, which runs
                        // xColor_SelectedIndexChanged and can reveal the product details.
                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();
                        }
                    }
                   
                }
            }
            catch (Exception ex)
            {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Final stage: all eight picker values must match a record.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.Color.Equals(selectedOption) && s.Knob.Equals(xKnob.SelectedItem) && s.CurrentInA.Equals(xCurrent.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.ProgrameeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();
                    // Details appear only when exactly one record remains; two or more matches
                    // hide the detail frame and the recommended products.
                    if (filteredPanelAcc_LoadSwitch.Count == 1)
                    {
                        var model = filteredPanelAcc_LoadSwitch.FirstOrDefault();
                        xDescription.Text = model.Description;
                        xMRP.Text = model.MRP.ToString();
                        xCATNO.Text = model.CATNO;
                        // Trailing whitespace is removed from the features text before display.
                        xFeatures.Text = model.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number under the "Panel Accessories" and
                        // "Load Break Switches" labels.
                        UserBrowsingData.FillData(model.CATNO, "Panel Accessories", "Load Break Switches");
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
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// The label text tested here is set by lstCount_PropertyChanged from the current match
        /// count.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (this.LabelText.Text == "Explore")
                {
                    var objCart = new List<Cart>();
                    Cart Objitem_c = null;
                    // A separate Cart object is built for each filtered record, all with the
                    // quantity from QuantityLabel; non-numeric quantity text makes Convert.ToInt32
                    // throw, and the exception is logged.
                    foreach (PanelAcc_LoadSwitch item in filteredPanelAcc_LoadSwitch)
                    {
                        Objitem_c = new Cart();

                        Objitem_c.CATNO = item.CATNO;
                        Objitem_c.Description = item.Description;
                        Objitem_c.MRP = item.MRP;
                        Objitem_c.Features = item.Features;
                        Objitem_c.SubFamily = "Load Break Switches";
                        Objitem_c.Family = "Panel Accessories";
                        Objitem_c.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCart.Add(Objitem_c);
                    }

                    // The push is not awaited, so the handler returns before navigation finishes.
                    Navigation.PushAsync(new SharedExploreItems(objCart, "AC Rotary Switches"));
                }
                else
                {
                    // With exactly one match the popup is shown, and the main stack is disabled
                    // and dimmed until btnokayAddtoCart_Clicked restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// PropertyChanged fires for any property of the label, not only Text, so the button label
        /// is recomputed each time.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (this.lstCount != null)
                {
                    // Only the exact text "1" gives "Add to Cart"; counts such as "0" or "12" give
                    // "Explore", and "0" would push an empty list.
                    if (lstCount.Text == "1")
                    {
                        this.LabelText.Text = "Add to Cart";
                    }
                    else
                    {
                        this.LabelText.Text = "Explore";
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filters known project names by case-insensitive substring, so typing "ab" matches "Lab
        /// Block".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // While the name list is still null, typing shows no suggestions and the error
                // label is not cleared.
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> autocomplete = new List<string>();
                    autocomplete = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (autocomplete.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = autocomplete;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // An empty entry matches every name through Contains, so the list is hidden
                    // explicitly afterwards.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Assigning Text raises TextChanged, which reopens the suggestion list, so the list is
            // hidden after the assignment.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Same autocomplete behaviour as the project entry, applied to section names and their
        /// error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> autocomplete = new List<string>();
                    autocomplete = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (autocomplete.Count() > 0)
                    {
                        SectionNameList.ItemsSource = autocomplete;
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
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // As with the project list, the Text assignment reopens the list, so it is hidden
            // afterwards.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Saves the single filtered record to the cart under the chosen project and section,
        /// unless an unsaved entry with the same catalogue number, project and section already
        /// exists.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            String objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    var objItemcart = new Cart();
                    // Only entries whose status is false take part in the duplicate check.
                    var lstCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredPanelAcc_LoadSwitch.FirstOrDefault().CATNO;
                    var filter = lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (filter != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The popup only opens when the count is "1", so this loop normally runs
                        // once, filling one Cart object with the record, the entered names, the
                        // quantity and the current time.
                        foreach (PanelAcc_LoadSwitch item in filteredPanelAcc_LoadSwitch)
                        {
                            objItemcart.CATNO = item.CATNO;
                            objItemcart.Description = item.Description;
                            objItemcart.MRP = item.MRP;
                            objItemcart.Features = item.Features;
                            objItemcart.SubFamily = "Load Break Switches";
                            objItemcart.ItemAddedDate = DateTime.Now;
                            objItemcart.Family = "Panel Accessories";
                            objItemcart.ProjectName = ProjectSelectEntry.Text;
                            objItemcart.SectionName = SelectSectionEntry.Text;
                            objItemcart.IsSavedToServer = false;
                            objItemcart.status = false;
                            objItemcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (!string.IsNullOrEmpty(xDiscount.Text))
                            {
                                objItemcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objItemcart);
                        }

                        // Hides the overlay and re-enables the main stack, reversing what
                        // OnStackGestureExploreTapped set.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        //*********** Cart Badge Update
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows how many cart entries still have status false, across
                        // every project and section.
                        int cartItemCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // A badge is set only when the page has a toolbar item, and it goes on the
                        // first one.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), $"{cartItemCount}", Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error is shown at a time.
        /// The project name must be non-empty, then the section name, then discountValue must lie
        /// in [0, 100): for example 99.5 passes and 100 or -1 fails.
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
                // Clears a project error left from an earlier attempt so only the section error
                // shows.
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
                // All three error labels are cleared on success.
                errorDiscountLabel.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                return true;
            }
        }
        /// <summary>
        /// Runs every time the page appears, including on return from the explore page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // An empty or null source list shows a warning and pops the page; neither call is
                // awaited.
                if (lstPanelAcc_LoadSwitch == null || lstPanelAcc_LoadSwitch.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Load Break Switches", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    // Only with data present is UpdatSelectionView called.
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

    }
}
