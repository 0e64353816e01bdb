/*
 * Drives a step-by-step product picker for control-gear accessories. Each picker's selection
 * narrows the full list lstControlGear_AccModel, fills the next picker with the distinct values
 * that remain, and reveals that picker's frame while hiding every frame below it. The narrowed
 * rows are kept in filteredControlGear_AccModel and their count in lstCount, which the other
 * handlers read: lstCount_PropertyChanged switches the action label between Explore and Add to
 * Cart, and the explore and add-to-cart handlers turn the filtered rows into Cart entries. When a
 * step leaves a single value it is picked automatically, so the chain can run down by itself. The
 * remaining handlers check the project, section and discount entries used by the add-to-cart
 * popup.
 */
using MeldaNix.ViewModels;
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
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear
{
    public partial class ControlGear_AccView : ContentPage
    {
        /// <summary>
        /// Handles a TypeOfAcc choice by keeping the rows that match it and the product, sub-family
        /// and group pickers, then offering their mounting types. A null SelectedItem leaves
        /// everything unchanged.
        /// </summary>
        private void xTypeOfAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                // If sender is not a Picker, the as cast gives null and reading SelectedItem
                // throws, which the catch below logs.
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    this.filteredControlGear_AccModel = this.lstControlGear_AccModel.Where(delegate (ControlGear_AccModel s)
                    {
                        // string.Equals(object) is false when the argument is null or not a
                        // string, so an empty upstream picker lets no row through. A row whose own
                        // field is null throws instead and ends in the catch.
                        return s.TypeOfAcc.Equals(selectedOption) && s.TypeOfProduct.Equals(this.xProduct.SelectedItem) && s.SubFamily.Equals(this.xSubFamily.SelectedItem) && s.Groups.Equals(this.xGroups.SelectedItem);
                    }).ToList<ControlGear_AccModel>();
                    // The count label is rewritten at every step, and lstCount_PropertyChanged
                    // reacts to it, so the action reads Add to Cart once exactly one row is left.
                    this.lstCount.Text = this.filteredControlGear_AccModel.Count<ControlGear_AccModel>().ToString();
                    // Values are ordered by the key PadNumbers returns for each one, then
                    // duplicates are removed, so three rows that share two mounting types give two
                    // picker entries.
                    this.lststrTypeOfMonting = this.filteredControlGear_AccModel
                                                .Select((ControlGear_AccModel s) => s.TypeOfMonting)
                                                .OrderBy((string s) => PadNumbers(s))
                                                .Distinct<string>().ToList<string>();
                    // The list is empty only when no row matched. In that case the picker and the
                    // frames keep their previous state.
                    bool hasMountingTypes = this.lststrTypeOfMonting != null && this.lststrTypeOfMonting.Count > 0;
                    if (hasMountingTypes)
                    {
                        this.xTypeOfMonting.ItemsSource = this.lststrTypeOfMonting;
                        // The mounting frame is shown and every later step is hidden, so values
                        // picked further down under an earlier filter leave the screen until the
                        // chain is walked again.
                        this.FrameTypeOfMounting.IsVisible = true;
                        this.FrameControlGearFrame.IsVisible = false;
                        this.FrameCoilVoltage.IsVisible = false;
                        this.FrameADDOnCombinations.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                        // With exactly one option the picker is set for the user. When that
                        // changes its index, xTypeOfMonting_SelectedIndexChanged runs and the
                        // chain continues one level down. The ?. makes a null list count as not
                        // single.
                        bool isSingleMountingType = this.lststrTypeOfMonting?.Count == 1;
                        if (isSingleMountingType)
                        {
                            this.xTypeOfMonting.SelectedItem = this.lststrTypeOfMonting.FirstOrDefault<string>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The declaring type name, not the method's own name, is what gets logged as the
                // method name.
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Same pattern one level down: filters on the mounting choice plus every picker above it,
        /// and offers the Frame values of the rows that are left.
        /// </summary>
        private void xTypeOfMonting_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    this.filteredControlGear_AccModel = this.lstControlGear_AccModel.Where(delegate (ControlGear_AccModel s)
                    {
                        // Each handler repeats all upstream conditions against the full list
                        // instead of narrowing the previous result, so the outcome depends only on
                        // the pickers' current selections.
                        return s.TypeOfMonting.Equals(selectedOption) && s.TypeOfAcc.Equals(this.xTypeOfAcc.SelectedItem) && s.TypeOfProduct.Equals(this.xProduct.SelectedItem) && s.SubFamily.Equals(this.xSubFamily.SelectedItem) && s.Groups.Equals(this.xGroups.SelectedItem);
                    }).ToList<ControlGear_AccModel>();
                    this.lstCount.Text = this.filteredControlGear_AccModel.Count<ControlGear_AccModel>().ToString();
                    this.lststrFrames = this.filteredControlGear_AccModel
                                         .Select((ControlGear_AccModel s) => s.Frame)
                                         .OrderBy((string s) => PadNumbers(s))
                                         .Distinct<string>().ToList<string>();
                    bool hasFrames = this.lststrFrames != null && this.lststrFrames.Count > 0;
                    if (hasFrames)
                    {
                        // Shows the frame picker and hides the coil voltage, add-on,
                        // recommended-product and MCD sections, while the frames above stay as
                        // they are.
                        this.xFrame.ItemsSource = this.lststrFrames;
                        this.FrameControlGearFrame.IsVisible = true;
                        this.FrameCoilVoltage.IsVisible = false;
                        this.FrameADDOnCombinations.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                        // A single frame is selected at once, which runs
                        // xFrame_SelectedIndexChanged.
                        bool isSingleFrame = this.lststrFrames?.Count == 1;
                        if (isSingleFrame)
                        {
                            this.xFrame.SelectedItem = this.lststrFrames.FirstOrDefault<string>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filters on the frame and all earlier choices, then fills xCoilVoltage with the distinct
        /// coil voltages of the matching rows.
        /// </summary>
        private void xFrame_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    this.filteredControlGear_AccModel = this.lstControlGear_AccModel.Where(delegate (ControlGear_AccModel s)
                    {
                        return s.Frame.Equals(selectedOption) && s.TypeOfMonting.Equals(this.xTypeOfMonting.SelectedItem) && s.TypeOfAcc.Equals(this.xTypeOfAcc.SelectedItem) && s.TypeOfProduct.Equals(this.xProduct.SelectedItem) && s.SubFamily.Equals(this.xSubFamily.SelectedItem) && s.Groups.Equals(this.xGroups.SelectedItem);
                    }).ToList<ControlGear_AccModel>();
                    this.lstCount.Text = this.filteredControlGear_AccModel.Count<ControlGear_AccModel>().ToString();
                    this.lststrCoilVoltage = this.filteredControlGear_AccModel
                                              .Select((ControlGear_AccModel s) => s.CoilVoltage)
                                              .OrderBy((string s) => PadNumbers(s))
                                              .Distinct<string>().ToList<string>();
                    bool hasCoilVoltages = this.lststrCoilVoltage != null && this.lststrCoilVoltage.Count > 0;
                    if (hasCoilVoltages)
                    {
                        this.xCoilVoltage.ItemsSource = this.lststrCoilVoltage;
                        // Coil voltage becomes visible, and the add-on step and the result
                        // sections are hidden again.
                        this.FrameCoilVoltage.IsVisible = true;
                        this.FrameADDOnCombinations.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                        // A single voltage is selected at once, which runs
                        // xCoilVoltage_SelectedIndexChanged.
                        bool isSingleCoilVoltage = this.lststrCoilVoltage?.Count == 1;
                        if (isSingleCoilVoltage)
                        {
                            this.xCoilVoltage.SelectedItem = this.lststrCoilVoltage.FirstOrDefault<string>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filters on the coil voltage and every earlier choice, seven conditions in all, and
        /// offers the AddOnCombination values that remain as the last step of the chain.
        /// </summary>
        private void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    this.filteredControlGear_AccModel = this.lstControlGear_AccModel.Where(delegate (ControlGear_AccModel s)
                    {
                        return s.CoilVoltage.Equals(selectedOption) && s.Frame.Equals(this.xFrame.SelectedItem) && s.TypeOfMonting.Equals(this.xTypeOfMonting.SelectedItem) && s.TypeOfAcc.Equals(this.xTypeOfAcc.SelectedItem) && s.TypeOfProduct.Equals(this.xProduct.SelectedItem) && s.SubFamily.Equals(this.xSubFamily.SelectedItem) && s.Groups.Equals(this.xGroups.SelectedItem);
                    }).ToList<ControlGear_AccModel>();
                    this.lstCount.Text = this.filteredControlGear_AccModel.Count<ControlGear_AccModel>().ToString();
                    this.lststrAddOnCombinations = this.filteredControlGear_AccModel
                                                    .Select((ControlGear_AccModel s) => s.AddOnCombination)
                                                    .OrderBy((string s) => PadNumbers(s))
                                                    .Distinct<string>().ToList<string>();
                    bool hasAddOnCombinations = this.lststrAddOnCombinations != null && this.lststrAddOnCombinations.Count > 0;
                    if (hasAddOnCombinations)
                    {
                        this.xADDOnCombinations.ItemsSource = this.lststrAddOnCombinations;
                        this.FrameADDOnCombinations.IsVisible = true;
                        this.xRecommedProduct.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                        // A lone add-on combination is selected at once, which runs
                        // xADDOnCombinations_SelectedIndexChanged and can bring up the product
                        // details.
                        bool isSingleAddOnCombination = this.lststrAddOnCombinations?.Count == 1;
                        if (isSingleAddOnCombination)
                        {
                            this.xADDOnCombinations.SelectedItem = this.lststrAddOnCombinations.FirstOrDefault<string>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Final step: with all eight selections applied, a single matching row is shown as the
        /// recommended product, and any other count hides the result sections.
        /// </summary>
        private void xADDOnCombinations_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    this.filteredControlGear_AccModel = this.lstControlGear_AccModel.Where(delegate (ControlGear_AccModel s)
                    {
                        return s.AddOnCombination.Equals(selectedOption) && s.CoilVoltage.Equals(this.xCoilVoltage.SelectedItem) && s.Frame.Equals(this.xFrame.SelectedItem) && s.TypeOfMonting.Equals(this.xTypeOfMonting.SelectedItem) && s.TypeOfAcc.Equals(this.xTypeOfAcc.SelectedItem) && s.TypeOfProduct.Equals(this.xProduct.SelectedItem) && s.SubFamily.Equals(this.xSubFamily.SelectedItem) && s.Groups.Equals(this.xGroups.SelectedItem);
                    }).ToList<ControlGear_AccModel>();
                    this.lstCount.Text = this.filteredControlGear_AccModel.Count<ControlGear_AccModel>().ToString();
                    // The decision reads the count back from the label text, so only exactly "1"
                    // qualifies. For example, 0 or 3 rows fall to the else branch.
                    bool isSingleMatch = this.lstCount.Text == "1";
                    if (isSingleMatch)
                    {
                        ControlGear_AccModel objControlGear_AccModel = this.filteredControlGear_AccModel.FirstOrDefault<ControlGear_AccModel>();
                        this.xCATNO.Text = objControlGear_AccModel.CATNO;
                        this.xDescription.Text = objControlGear_AccModel.Description;
                        string objMRP = objControlGear_AccModel.MRP;
                        // TrimEnd with an empty character array strips trailing white space from
                        // Features. A null Features throws and is logged by the catch.
                        this.xFeatures.Text = objControlGear_AccModel.Features.TrimEnd(Array.Empty<char>());
                        this.xMRP.Text = objMRP.ToString();
                        this.xRecommedProduct.IsVisible = true;
                        this.FrameMCD.IsVisible = true;
                        // The chosen catalogue number is passed to UserBrowsingData.FillData with
                        // fixed family and sub-family labels, and only when exactly one product is
                        // found.
                        UserBrowsingData.FillData(objControlGear_AccModel.CATNO, "Controlgear", "Controlgear Accessories", null);
                    }
                    else
                    {
                        // Hiding here keeps an earlier product from staying on screen when a new
                        // combination matches zero rows or several.
                        this.xRecommedProduct.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Handles the action button, whose label lstCount_PropertyChanged sets. With Explore it
        /// lists all filtered rows on another page; otherwise it opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The branch rests on the visible text, so it must stay equal to the strings
                // lstCount_PropertyChanged writes.
                bool isExplore = this.LabelText.Text == "Explore";
                if (isExplore)
                {
                    List<Cart> objlstcartlist = new List<Cart>();
                    Cart objlstcart = null;
                    // A new Cart is created for each filtered row. These objects are only handed
                    // to SharedExploreItems and are not stored through objCartDB here.
                    foreach (ControlGear_AccModel objControlGear_AccModel in this.filteredControlGear_AccModel)
                    {
                        objlstcart = new Cart();
                        objlstcart.CATNO = objControlGear_AccModel.CATNO;
                        objlstcart.Description = objControlGear_AccModel.Description;
                        objlstcart.MRP = objControlGear_AccModel.MRP;
                        objlstcart.Features = objControlGear_AccModel.Features;
                        objlstcart.SubFamily = "Controlgear Accessories";
                        objlstcart.Family = "Controlgear";
                        // QuantityLabel holds the stepper value as text. Convert.ToInt32 throws on
                        // text it cannot parse, and then the catch logs it and no page opens.
                        objlstcart.Quantity = Convert.ToInt32(this.QuantityLabel.Text);
                        objlstcartlist.Add(objlstcart);
                    }
                    // The task from PushAsync is discarded, so the handler returns without waiting
                    // for the navigation to finish.
                    _ = base.Navigation.PushAsync(new SharedExploreItems(objlstcartlist, ""));
                }
                else
                {
                    // Shows the popup over the page, disables input on mainStack and dims it to
                    // 0.1 opacity until btnokayAddtoCart_Clicked or btnCancel_Clicked restores it.
                    this.AbsoluteLay.IsVisible = true;
                    this.FramePopup.IsVisible = true;
                    this.mainStack.IsEnabled = false;
                    this.mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The flag is set before the text is written. Assigning Text raises
        /// ProjectSelectEntry_TextChanged, which finds an exact match and leaves the list alone,
        /// and the next line then hides the list.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.isSelectedfromProjectList = true;
            this.ProjectSelectEntry.Text = e.Item.ToString();
            this.ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Offers project-name suggestions as the user types, matching without regard to case
        /// through ToLower. When lstStrProjectName is null, the error label is only hidden.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool hasProjectNames = this.lstStrProjectName != null;
            if (hasProjectNames)
            {
                List<string> projectNames = new List<string>();
                // existCount counts names equal to the text, and projectNames collects names
                // containing it. With names Alpha and Beta, typing "al" gives 0 and [Alpha], while
                // typing "ALPHA" gives 1.
                int existCount = this.lstStrProjectName.Where((string s) => s.ToLower().Equals(this.ProjectSelectEntry.Text.ToLower())).Count<string>();
                projectNames = this.lstStrProjectName.Where((string s) => s.ToLower().Contains(this.ProjectSelectEntry.Text.ToLower())).ToList<string>();
                bool isExactMatch = existCount > 0;
                // An exact match changes nothing, so whatever the list and error label showed
                // before stays on screen.
                if (!isExactMatch)
                {
                    bool hasSuggestions = projectNames.Count<string>() > 0;
                    if (hasSuggestions)
                    {
                        this.ProjectNameList.IsVisible = true;
                        this.errorProjectSelectEntry.IsVisible = false;
                        this.ProjectNameList.ItemsSource = projectNames;
                    }
                    else
                    {
                        this.errorProjectSelectEntry.IsVisible = false;
                        this.ProjectNameList.IsVisible = false;
                    }
                    // This check comes last because empty text is contained in every name and
                    // would otherwise show the full list. Here the error label wins and the list
                    // is hidden.
                    bool isEmpty = this.ProjectSelectEntry.Text == "";
                    if (isEmpty)
                    {
                        this.errorProjectSelectEntry.IsVisible = true;
                        this.ProjectNameList.IsVisible = false;
                    }
                }
            }
            else
            {
                this.errorProjectSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Section-name counterpart of ProjectSelectEntry_TextChanged, using lstStrSectionName,
        /// SectionNameList and errorSelectionSelectEntry with the same exact and partial matching
        /// that ignores case.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool hasSectionNames = this.lstStrSectionName != null;
            if (hasSectionNames)
            {
                List<string> sectionNames = new List<string>();
                int existCount = this.lstStrSectionName.Where((string s) => s.ToLower().Equals(this.SelectSectionEntry.Text.ToLower())).Count<string>();
                sectionNames = this.lstStrSectionName.Where((string s) => s.ToLower().Contains(this.SelectSectionEntry.Text.ToLower())).ToList<string>();
                bool isExactMatch = existCount > 0;
                if (!isExactMatch)
                {
                    bool hasSuggestions = sectionNames.Count<string>() > 0;
                    if (hasSuggestions)
                    {
                        this.SectionNameList.ItemsSource = sectionNames;
                        this.SectionNameList.IsVisible = true;
                        this.errorSelectionSelectEntry.IsVisible = false;
                    }
                    else
                    {
                        this.errorSelectionSelectEntry.IsVisible = false;
                        this.SectionNameList.IsVisible = false;
                    }
                    // Empty text overrides the suggestion branch above: the error is shown and the
                    // list is hidden.
                    bool isEmpty = this.SelectSectionEntry.Text == "";
                    if (isEmpty)
                    {
                        this.errorSelectionSelectEntry.IsVisible = true;
                        this.SectionNameList.IsVisible = false;
                    }
                }
            }
            else
            {
                this.errorSelectionSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Mirrors ProjectNameList_ItemTapped: the flag is set, the text assignment triggers
        /// SelectSectionEntry_TextChanged as an exact match, and the list is then hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.isSelectedfromSectionList = true;
            this.SelectSectionEntry.Text = e.Item.ToString();
            this.SectionNameList.IsVisible = false;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The explore and cart handlers read this text back with Convert.ToInt32, so a stepper
            // value of 3 becomes "3".
            this.QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Checks the discount as the user types and stores it in discountValue. errorDiscountLabel
        /// is shown unless the text is a number from 0 up to, but not including, 100.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern takes an optional minus sign, digits and an optional fraction with
                // at least one digit after the point, so "12.5" and "-3" pass while "5." and "abc"
                // fail. A null Text makes Regex.IsMatch throw, which the catch logs.
                bool isNumeric = Regex.IsMatch(this.xDiscount.Text, "^-?\\d+(?:\\.\\d+)?$");
                bool hasText = this.xDiscount.Text != "" && this.xDiscount.Text != string.Empty;
                if (hasText)
                {
                    if (isNumeric)
                    {
                        this.discountValue = Convert.ToDecimal(this.xDiscount.Text);
                        // Worked cases: "12.5" gives 12.5 and no error, "-3" passes the pattern
                        // but gives -3 and shows the error, and "100" is out of range as well.
                        bool isInRange = this.discountValue >= 0m && this.discountValue < 100m;
                        if (isInRange)
                        {
                            this.errorDiscountLabel.IsVisible = false;
                        }
                        else
                        {
                            this.errorDiscountLabel.IsVisible = true;
                        }
                    }
                    else
                    {
                        // -1 marks text that is not a number, and it also lies outside the
                        // accepted range.
                        this.discountValue = -1m;
                        this.errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty field counts as no discount: the value is 0 and the error is
                    // hidden.
                    this.discountValue = 0m;
                    this.errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Adds the filtered product to the cart for the chosen project and section. Nothing is
        /// added if ValidateFieldsInput fails or a pending entry with the same catalogue number,
        /// project and section already exists.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string CatNo;
            try
            {
                bool isValid = this.ValidateFieldsInput();
                if (isValid)
                {
                    Cart objCart = new Cart();
                    // Only entries whose status is false take part in the duplicate check.
                    List<Cart> lstCart = this.objCartDB.GetCartlist().Where((Cart s) => s.status.Equals(false)).ToList<Cart>();
                    // The catalogue number comes from the first filtered row. If the list is
                    // empty, FirstOrDefault gives null, reading CATNO throws, and the catch logs
                    // it.
                    CatNo = this.filteredControlGear_AccModel.FirstOrDefault<ControlGear_AccModel>().CATNO;
                    // Project and section are compared as typed and with case, unlike the
                    // suggestion lists.
                    Cart findCart = lstCart.Find((Cart s) => s.CATNO.Equals(CatNo) && s.ProjectName.Equals(this.ProjectSelectEntry.Text) && s.SectionName.Equals(this.SelectSectionEntry.Text));
                    bool isDuplicate = findCart != null;
                    if (isDuplicate)
                    {
                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The same objCart instance is refilled for each filtered row and passed
                        // to AddToCart each time, with status false like the entries checked
                        // above.
                        foreach (ControlGear_AccModel objControlGear_AccModel in this.filteredControlGear_AccModel)
                        {
                            objCart.CATNO = objControlGear_AccModel.CATNO;
                            objCart.Description = objControlGear_AccModel.Description;
                            objCart.MRP = objControlGear_AccModel.MRP;
                            objCart.Features = objControlGear_AccModel.Features;
                            objCart.Family = "Controlgear";
                            objCart.SubFamily = "Controlgear Accessories";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = this.ProjectSelectEntry.Text;
                            objCart.SectionName = this.SelectSectionEntry.Text;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(this.QuantityLabel.Text);
                            bool hasDiscount = this.xDiscount.Text != "" && this.xDiscount.Text != string.Empty;
                            if (hasDiscount)
                            {
                                objCart.DiscountPercentage = new double?(Convert.ToDouble(this.xDiscount.Text));
                            }
                            this.objCartDB.AddToCart(objCart);
                        }
                        // Hides the overlay, re-enables mainStack and sets its opacity to 0.9.
                        this.AbsoluteLay.IsVisible = false;
                        this.mainStack.IsEnabled = true;
                        this.mainStack.Opacity = 0.9;
                        // The cart is read again after adding so the badge counts the new entry:
                        // two pending entries plus this one show 3.
                        this.lstcart = this.objCartDB.GetCartlist().ToList<Cart>();
                        int lstcartCount = this.lstcart.Where((Cart s) => s.status.Equals(false)).Count<Cart>();
                        // The badge is drawn on the first toolbar item, and only when the page has
                        // one.
                        bool hasToolbarItems = base.ToolbarItems.Count > 0;
                        if (hasToolbarItems)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>(DependencyFetchTarget.GlobalInstance).SetBadge(this, base.ToolbarItems.First<ToolbarItem>(), string.Format("{0}", lstcartCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Closes the popup without adding anything: the overlay and frame are hidden, and
        /// mainStack gets full opacity and input back.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            this.AbsoluteLay.IsVisible = false;
            this.FramePopup.IsVisible = false;
            this.mainStack.IsEnabled = true;
            this.mainStack.Opacity = 1.0;
        }
        /// <summary>
        /// Runs on any property change of lstCount, not only Text, and sets the action label that
        /// OnStackGestureExploreTapped branches on. The null check skips calls made while lstCount
        /// is null.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool hasCountLabel = this.lstCount != null;
            if (hasCountLabel)
            {
                // Exactly one match offers Add to Cart, and zero, two or more matches offer
                // Explore.
                bool isSingleMatch = this.lstCount.Text == "1";
                if (isSingleMatch)
                {
                    this.LabelText.Text = "Add to Cart";
                }
                else
                {
                    this.LabelText.Text = "Explore";
                }
            }
        }
    }
}
