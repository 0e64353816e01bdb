/*
 * Drives a cascading selection over the DC rotary switch list. Each choice of current, voltage,
 * mounting, knob and color re-filters lstRS_DCRotaryModel by every value chosen so far, shows the
 * match count, fills the next picker with the distinct remaining values and hides the later steps.
 * When the color step leaves exactly one switch, its details appear, and lstCount_PropertyChanged
 * turns the action label from Explore to Add to Cart. Explore opens the matching rows in a shared
 * list page, while Add to Cart opens a popup whose project and section entries suggest known
 * names; Ok validates the entries and stores the item through objCartDB. Each handler with a try
 * block sends exceptions to AppErrorLogManagementViewModel.ApplicationError, so a failure leaves
 * the view in whatever state it had reached.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace CyleRa.View.Selection.Panel_Acc.RotratSwitchesView
{
    public partial class RS_DCRotaryView : ContentPage
    {
             #region Events

        /// <summary>
        /// Filters on the chosen current plus the product, function and programme code pickers,
        /// which must already hold values. A row whose compared property is null makes Equals
        /// throw, and the handler then ends in the catch.
        /// </summary>
        private void xCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // A row passes only when all four fields equal the picker values. When
                    // SelectedItem holds a string, string.Equals(object) compares the text, so
                    // equal values match even if they are different string instances.
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.Currents.Equals(selectedOption) && s.ProgrammeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();
                    // Values are sorted by the key PadNumbers builds from each one. Distinct then
                    // drops repeats and keeps the first-seen order, so the picker lists each
                    // voltage once, in that sorted order.
                    lstVoltage = filteredRS_DCRotaryModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // With no matching rows the list is empty. Neither the voltage frame nor the
                    // hiding of later frames runs, so those frames keep their previous visibility
                    // while the count shows 0.
                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lstVoltage;
                        FrameVoltage.IsVisible = true;

                        // A new current invalidates every later choice, so the steps after voltage
                        // and the detail and recommendation areas stay hidden until they are
                        // reached again.
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With only one value there is nothing to choose. Selecting it changes the
                        // picker's selection, which raises xVoltage_SelectedIndexChanged and
                        // carries the cascade on to mounting.
                        if (lstVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Same pattern one step further: narrows by voltage and the four earlier choices, then
        /// offers the mountings that remain.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.Voltage.Equals(selectedOption) && s.Currents.Equals(xCurrent.SelectedItem) && s.ProgrammeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();
                    lstMounting = filteredRS_DCRotaryModel.Select(s => s.Mounting).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstMounting != null && lstMounting.Count > 0)
                    {
                        xMounting.ItemsSource = lstMounting;
                        FrameMounting.IsVisible = true;

                        // Knob, color, details and recommendation depend on the mounting that is
                        // about to be chosen, so they are hidden here.
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single mounting is selected automatically, which runs
                        // xMounting_SelectedIndexChanged and moves on to the knob step.
                        if (lstMounting.Count == 1)
                        {
                            xMounting.SelectedItem = lstMounting.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds mounting to the five earlier criteria and fills the knob picker from the rows that
        /// survive.
        /// </summary>
        private void xMounting_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.Mounting.Equals(selectedOption) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Currents.Equals(xCurrent.SelectedItem) && s.ProgrammeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();
                    lstKnob = filteredRS_DCRotaryModel.Select(s => s.Knob).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstKnob != null && lstKnob.Count > 0)
                    {
                        xKnob.ItemsSource = lstKnob;
                        FrameKnob.IsVisible = true;

                        // Hides the color step and the results, since the knob they depend on is
                        // not chosen yet.
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // Auto-selecting the only knob fires xKnob_SelectedIndexChanged, so a
                        // fully determined path can run from here to the color step without a tap.
                        if (lstKnob.Count == 1)
                        {
                            xKnob.SelectedItem = lstKnob.FirstOrDefault();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Narrows by knob and all earlier choices, then offers the colors that remain.
        /// </summary>
        private void xKnob_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.Knob.Equals(selectedOption) && s.Mounting.Equals(xMounting.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Currents.Equals(xCurrent.SelectedItem) && s.ProgrammeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();
                    lstColor = filteredRS_DCRotaryModel.Select(s => s.Color).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstColor != null && lstColor.Count > 0)
                    {
                        xColor.ItemsSource = lstColor;
                        FrameColor.IsVisible = true;

                        // Details and recommendation only appear once a color is picked, so they
                        // are hidden when the knob changes.
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // Selecting the only color runs xColor_SelectedIndexChanged, which decides
                        // whether a single switch is left.
                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final step of the cascade: applies all eight criteria and shows details only when they
        /// identify one switch.
        /// </summary>
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = ((Picker)sender).SelectedItem;

                if (selectedOption != null)
                {
                    // The conditions are listed in a different order from the earlier handlers but
                    // cover the same eight fields, so the result is the set of rows matching every
                    // choice.
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.Color.Equals(selectedOption) && s.Knob.Equals(xKnob.SelectedItem) && s.Currents.Equals(xCurrent.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.ProgrammeCode.Equals(xProgrammeCode.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();

                    // Only a single match identifies one switch. For example, two rows that agree
                    // on all eight fields but differ in CATNO leave a count of 2, and the details
                    // stay hidden.
                    if (filteredRS_DCRotaryModel.Count == 1)
                    {
                        RS_DCRotaryModel selectedItem = filteredRS_DCRotaryModel.FirstOrDefault();
                        xDescription.Text = selectedItem.Description;
                        xMRP.Text = selectedItem.MRP.ToString();
                        xCATNO.Text = selectedItem.CATNO;
                        // TrimEnd drops trailing whitespace so the features text does not end in
                        // blank space.
                        xFeatures.Text = selectedItem.Features.TrimEnd();
                        FrameMCD.IsVisible = true;

                        xRecommedProduct.IsVisible = true;

                        // Records the viewed catalogue number together with its family, subfamily
                        // and page name.
                        UserBrowsingData.FillData(selectedItem.CATNO, "Panel Accessories", "Rotary Switches", "DC Rotary Switches");
                    }
                    else
                    {
                        // With zero or several matches, the details and recommendation are hidden,
                        // and the count is left for the Explore action to use.
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Acts on the label that lstCount_PropertyChanged maintains: Explore for any count other
        /// than 1, Add to Cart for exactly 1.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> exploreData = new List<Cart>();
                    Cart item = null;
                    // Copies every currently filtered row into a Cart, each with the same
                    // quantity. Nothing is stored here; the list only feeds the SharedExploreItems
                    // page.
                    foreach (var data in filteredRS_DCRotaryModel)
                    {
                        item = new Cart();
                        item.CATNO = data.CATNO;
                        item.Description = data.Description;
                        item.MRP = data.MRP;
                        item.Features = data.Features;
                        item.SubFamily = "Rotary Switches";
                        item.Family = "Panel Accessories";
                        // Convert.ToInt32 turns null text into 0 and throws FormatException on
                        // text that is not a number, which ends in the catch before navigation.
                        item.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreData.Add(item);
                    }
                    Navigation.PushAsync(new SharedExploreItems(exploreData, "DC Rotary Switches"));
                }
                else
                {
                    //Code for Popup page for adding to cart page
                    // The popup always opens; its Ok checks the catalogue number under the
                    // project and section entered there.
                    AbsoluteLay.IsVisible = true;

                    // Dims and disables the selection page behind the popup, so only the popup
                    // reacts to input until Ok restores the page.
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs on every property change of lstCount, not only Text. Checking the text keeps the
        /// label in step whenever a handler writes a new count: "3" gives Explore and "1" gives Add
        /// to Cart.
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
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #region Projectname

        /// <summary>
        /// Suggests existing project names as the user types, and clears the project error as soon
        /// as the text changes.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> pname = new List<string>();
                    // ToLower on both sides makes the substring match case-insensitive, so typing
                    // "ab" lists both "Lab" and "ABC". A null entry text throws here and lands in
                    // the catch.
                    pname = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (pname.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = pname;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // An empty entry matches every name through Contains. This check therefore
                    // runs after the filter, to hide the full list it would otherwise have shown.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting Text raises ProjectSelectEntry_TextChanged, which shows the list again because
        /// the chosen name matches itself. Hiding the list afterwards is what closes it.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The flag records that the name came from the suggestion list rather than from free
            // typing.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }


             #endregion

        #region SelectionName

        /// <summary>
        /// Mirrors the project suggestions for section names, using SelectSectionEntry and
        /// lstStrSectionName.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> sname = new List<string>();
                    // Case-insensitive substring match, as for projects; a null entry text throws
                    // and is logged by the catch.
                    sname = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (sname.Count() > 0)
                    {
                        SectionNameList.ItemsSource = sname;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }

                    // Placed after the filter because an empty text matches every section name and
                    // would otherwise leave the whole list showing.
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// As with projects, the text change re-shows the list, so it is hidden only after the
        /// chosen name is written.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }


        #endregion

        #endregion

        #region Popup Add Cart page

        /// <summary>
        /// Handles the popup's Ok: validates the entries, refuses a duplicate pending cart line,
        /// and otherwise writes the filtered switch to objCartDB and refreshes the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo; 
            try
            {
                if (ValidateFieldsInput())
                {
                    var item = new Cart();

                    // Only rows with status false are compared, so an item whose status is true
                    // does not block adding the same switch again.
                    List<Cart> lstCartDB = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                     objCatNo = filteredRS_DCRotaryModel.FirstOrDefault().CATNO;

                    // A duplicate needs the same catalogue number, project and section. The same
                    // switch under another section is added as a new line.
                    Cart searchedItem = lstCartDB.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    if (searchedItem != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The popup is reached through the Add to Cart label, which
                        // lstCount_PropertyChanged sets only when the count is 1.
                        foreach (var data in filteredRS_DCRotaryModel)
                        {
                            item.CATNO = data.CATNO;
                            item.Description = data.Description;
                            item.MRP = data.MRP;
                            item.Features = data.Features;
                            item.SubFamily = "Rotary Switches";
                            item.ItemAddedDate = DateTime.Now;
                            item.Family = "Panel Accessories";
                            item.ProjectName = ProjectSelectEntry.Text;
                            item.SectionName = SelectSectionEntry.Text;
                            // IsSavedToServer false and status false mark the line as local and
                            // pending. Status false is what the duplicate check and the badge
                            // count look for.
                            item.IsSavedToServer = false;
                            item.status = false;
                            item.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            // An empty discount box leaves DiscountPercentage at its default.
                            // Non-numeric text never gets here: ValidateFieldsInput refuses it.
                            if (xDiscount.Text != "")
                            {
                                item.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(item);

                        }

                        // Restores the page that OnStackGestureExploreTapped dimmed and disabled
                        // when it opened the popup.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true; ;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of pending lines after the insert; for
                        // example, 2 pending lines before the add become 3.
                        var len = (lstcart.Where(s => s.status.Equals(false))).Count();
                        // The badge is set only when the page has a toolbar item, because First
                        // throws on an empty collection.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", len), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks in a fixed order and reports only the first failure: project name, then section
        /// name, then discountValue. A null discountValue passes; otherwise the accepted range is 0
        /// up to but not including 100, so 99.5 passes and 100 fails.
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
                // Hides the project error so that, once the project is filled in, only the section
                // error shows.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            else if (discountValue != null)
            {
                // Negative values and values of 100 or more are refused with errorDiscountLabel
                // shown and the other two errors hidden.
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
            else
            {
                errorDiscountLabel.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                return true;
            }
        }

        #endregion

        #region Page overriden methods

        /// <summary>
        /// Without any rows there is nothing to filter, so the page warns and goes back instead of
        /// building the pickers; otherwise UpdatSelectionView sets up the view.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstRS_DCRotaryModel == null || lstRS_DCRotaryModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in DC Rotary Switches", "Ok");
                    // DisplayAlert is not awaited, so the pop starts right after the alert is
                    // requested, not after the user dismisses it.
                    Navigation.PopAsync();
                    return;
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #endregion
    }
}
