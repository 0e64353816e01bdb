/*
 * Handles one step of picking a voltage supply monitor and adding it to a cart. A picker change
 * filters the full model list on ten picker values and writes the match count into lstCount.
 * lstCount's property-change handler then sets the action label to Add to Cart or Explore. Tapping
 * the action either opens an explore page built from the filtered models or opens a popup for
 * project, section, quantity and discount. Confirming the popup validates the inputs, rejects an
 * open cart entry that is already there, stores the item and refreshes the toolbar badge count.
 * filteredVoltageMonitoringModel, discountValue and lstcart are shared across these handlers, so
 * the filter step must run before either action.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Threading;
using static CyleRa.CommonUtlity.BrowsingData.UserBrowsingData;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    public partial class VoltageMonitoringView : ContentPage
    {

        /// <summary>
        /// Despite its name, this is the one shown handler that recomputes the filter, and it reads
        /// all ten pickers, not only xAsymmetry. A model passes only when each of its ten
        /// properties equals the matching picker's SelectedItem. A picker with nothing selected
        /// yields null, Equals(null) is false, and the count becomes 0.
        /// </summary>
        private void xAsymmetry_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler does nothing when the sender picker is cleared, so
                // filteredVoltageMonitoringModel and lstCount keep their previous values.
                if ((sender as Picker).SelectedItem != null)
                {
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel
                                              .Where(s => s.Asymmetry.Equals(this.xAsymmetry.SelectedItem)
                                                      && s.OffDelay.Equals(this.xOffDelay.SelectedItem)
                                                      && s.OnDelay.Equals(this.xOnDelay.SelectedItem)
                                                      && s.Output.Equals(this.xOutput.SelectedItem)
                                                      && s.Voltage.Equals(this.xVoltage.SelectedItem)
                                                      && s.DeepFamily.Equals(this.xDeepFamily.SelectedItem)
                                                      && s.Type.Equals(this.xTypes.SelectedItem)
                                                      && s.ProtectionParameters.Equals(this.xProtectionParameters.SelectedItem)
                                                      && s.Functions.Equals(this.xFunction.SelectedItem)
                                                      && s.Product.Equals(this.xProduct.SelectedItem))
                                              .ToList();

                    // Setting lstCount.Text raises lstCount_PropertyChanged, which switches
                    // LabelText between Add to Cart and Explore, so this line also drives the
                    // action button.
                    lstCount.Text = filteredVoltageMonitoringModel.Count().ToString();
                    // Only a single match fills the product card. With 0 or several matches, the
                    // card fields keep whatever they held before.
                    if (filteredVoltageMonitoringModel.Count == 1)
                    {
                        // This query repeats the same ten-way filter and runs again for each field
                        // below. With exactly one match, FirstOrDefault always returns that model,
                        // so all four values come from the same record.
                        string CATNO = lstVoltageMonitoringModel.Where(s => s.Asymmetry.Equals(this.xAsymmetry.SelectedItem)
                                                                                                   && s.OffDelay.Equals(this.xOffDelay.SelectedItem)
                                                                                                   && s.OnDelay.Equals(this.xOnDelay.SelectedItem)
                                                                                                   && s.Output.Equals(this.xOutput.SelectedItem)
                                                                                                   && s.Voltage.Equals(this.xVoltage.SelectedItem)
                                                                                                   && s.DeepFamily.Equals(this.xDeepFamily.SelectedItem)
                                                                                                   && s.Type.Equals(this.xTypes.SelectedItem)
                                                                                                   && s.ProtectionParameters.Equals(this.xProtectionParameters.SelectedItem)
                                                                                                   && s.Functions.Equals(this.xFunction.SelectedItem)
                                                                                                   && s.Product.Equals(this.xProduct.SelectedItem)).FirstOrDefault().CATNO;
                        xCATNO.Text = CATNO;
                        string Description = lstVoltageMonitoringModel.Where(s => s.Asymmetry.Equals(this.xAsymmetry.SelectedItem)
                                                                                                    && s.OffDelay.Equals(this.xOffDelay.SelectedItem)
                                                                                                    && s.OnDelay.Equals(this.xOnDelay.SelectedItem)
                                                                                                    && s.Output.Equals(this.xOutput.SelectedItem)
                                                                                                    && s.Voltage.Equals(this.xVoltage.SelectedItem)
                                                                                                    && s.DeepFamily.Equals(this.xDeepFamily.SelectedItem)
                                                                                                    && s.Type.Equals(this.xTypes.SelectedItem)
                                                                                                    && s.ProtectionParameters.Equals(this.xProtectionParameters.SelectedItem)
                                                                                                    && s.Functions.Equals(this.xFunction.SelectedItem)
                                                                                                    && s.Product.Equals(this.xProduct.SelectedItem)).FirstOrDefault().Description;
                        xDescription.Text = Description;
                        string MRP = lstVoltageMonitoringModel.Where(s => s.Asymmetry.Equals(this.xAsymmetry.SelectedItem)
                                                                                                && s.OffDelay.Equals(this.xOffDelay.SelectedItem)
                                                                                                && s.OnDelay.Equals(this.xOnDelay.SelectedItem)
                                                                                                && s.Output.Equals(this.xOutput.SelectedItem)
                                                                                                && s.Voltage.Equals(this.xVoltage.SelectedItem)
                                                                                                && s.DeepFamily.Equals(this.xDeepFamily.SelectedItem)
                                                                                                && s.Type.Equals(this.xTypes.SelectedItem)
                                                                                                && s.ProtectionParameters.Equals(this.xProtectionParameters.SelectedItem)
                                                                                                && s.Functions.Equals(this.xFunction.SelectedItem)
                                                                                                && s.Product.Equals(this.xProduct.SelectedItem)).FirstOrDefault().MRP;
                        xMRP.Text = MRP.ToString();
                        var Features = lstVoltageMonitoringModel.Where(s => s.Asymmetry.Equals(this.xAsymmetry.SelectedItem)
                                                                                                && s.OffDelay.Equals(this.xOffDelay.SelectedItem)
                                                                                                && s.OnDelay.Equals(this.xOnDelay.SelectedItem)
                                                                                                && s.Output.Equals(this.xOutput.SelectedItem)
                                                                                                && s.Voltage.Equals(this.xVoltage.SelectedItem)
                                                                                                && s.DeepFamily.Equals(this.xDeepFamily.SelectedItem)
                                                                                                && s.Type.Equals(this.xTypes.SelectedItem)
                                                                                                && s.ProtectionParameters.Equals(this.xProtectionParameters.SelectedItem)
                                                                                                && s.Functions.Equals(this.xFunction.SelectedItem)
                                                                                                && s.Product.Equals(this.xProduct.SelectedItem)).FirstOrDefault().Features;
                        // TrimEnd removes trailing whitespace from the features text before it is
                        // shown.
                        xFeatures.Text = Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Receives the single match's catalogue number, plus fixed family,
                        // sub-family and category strings that match the Cart fields used
                        // elsewhere in this page.
                        FillData(CATNO, "Panel Accessories", "Supply Monitors", "Voltage");
                    }
                }
            }
            catch (Exception ex)
            {

                // DeclaringType.Name gives the type name, not the method name, so both of the
                // first two logged values name the page class.
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// LabelText is the switch. Explore navigates to a list of every filtered model, and any
        /// other text opens the add-to-cart popup over a dimmed, disabled main stack.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {

                if (LabelText.Text == "Explore")
                {
                    // These Cart objects exist only to be passed to the explore page. Nothing here
                    // writes them to objCartDB.
                    List<CyleRa.CommonUtlity.Cart> filteredListCart = new List<CyleRa.CommonUtlity.Cart>();
                    CyleRa.CommonUtlity.Cart cart = null;
                    foreach (var item in filteredVoltageMonitoringModel)
                    {
                        cart = new CyleRa.CommonUtlity.Cart();
                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.SubFamily = "Supply Monitors";
                        cart.Family = "Panel Accessories";
                        // QuantityLabel holds the stepper's value as text. Convert.ToInt32 throws
                        // on text such as 2.5, and the catch then logs it and skips navigation.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        filteredListCart.Add(cart);
                    }
                    // PushAsync is not awaited, so the handler returns before the navigation
                    // completes.
                    Navigation.PushAsync(new SharedExploreItems(filteredListCart, "Voltage"));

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

                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// PropertyChanged fires for any property of the label, not only Text, so the label text is
        /// re-evaluated on each change. The comparison is an exact string match against "1".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount is Label)
                {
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

                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        /// <summary>
        /// Filters project names case-insensitively by substring, so typing "sub" lists "Substation
        /// A" and "SUB-2". Typing in the box also hides the project error label.
        /// </summary>
        void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    this.errorProjectSelectEntry.IsVisible = false;
                    List<string> names = new List<string>();
                    // When the text is empty, Contains("") is true for each name, so every name is
                    // selected here. The empty-text check below then hides the list.
                    names = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (names.Count() > 0)
                    {
                        this.ProjectNameList.IsVisible = true;
                        this.ProjectNameList.ItemsSource = names;
                    }
                    else
                    {
                        this.ProjectNameList.IsVisible = false;
                    }
                    // This check comes after the count branch, so it overrides that branch when
                    // the box is cleared.
                    if (ProjectSelectEntry.Text == "")
                    {
                        this.ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {

                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting Text raises ProjectSelectEntry_TextChanged, which matches the chosen name and
        /// shows the list again. The hide on the following line must therefore come after the
        /// assignment.
        /// </summary>
        void ProjectNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            this.ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Works the same way as the project search, but against lstStrSectionName and the section
        /// list and error label.
        /// </summary>
        void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    this.errorSelectionSelectEntry.IsVisible = false;
                    List<string> sections = new List<string>();
                    // When the text is empty, every section matches. The empty check below then
                    // hides the list.
                    sections = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (sections.Count() > 0)
                    {

                        this.SectionNameList.ItemsSource = sections;
                        this.SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        this.SectionNameList.IsVisible = false;
                    }
                    if (SelectSectionEntry.Text == "")
                    {
                        this.SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {

                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// As with the project list, assigning Text re-runs the section filter and shows the list,
        /// so the list is hidden only after the assignment.
        /// </summary>
        void SectionNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            this.SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Only open cart entries (status false) take part in the duplicate check. An entry counts
        /// as a duplicate when its catalogue number, project name and section name all match the
        /// current ones. On success, the item is stored, the overlay closes, and the badge shows
        /// the new count of open entries.
        /// </summary>
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {            
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    var result = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // This takes the catalogue number of the first filtered model. The popup is
                    // reached through the Add to Cart label, which is set when lstCount reads "1",
                    // so on that path there is one model.
                    string objCatNo = filteredVoltageMonitoringModel.FirstOrDefault().CATNO;
                    if (result.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart instance is reused on every pass of this loop and passed to
                        // AddToCart each time. On the single-match path, the loop body runs once.
                        foreach (var item in filteredVoltageMonitoringModel)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Description = item.Description;
                            cart.MRP = item.MRP;
                            cart.Features = item.Features;
                            cart.SubFamily = "Supply Monitors";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.Family = "Panel Accessories";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Because "" and string.Empty are equal, this test is true whenever
                            // the text is not empty. With no discount text, DiscountPercentage is
                            // left at whatever the new Cart holds.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // ValidateFieldsInput has already confirmed that the text parses
                                // as a decimal within range, so this conversion works on validated
                                // text.
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }
                        // Only the overlay is hidden here; FramePopup's visibility is not changed.
                        // The main stack comes back at opacity 0.9, whereas the cancel button
                        // restores 1.
                        AbsoluteLay.IsVisible = false;                        
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // The cart is read again after the insert, so the badge count includes the
                        // item just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var count = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is attached to the first toolbar item and is skipped when the
                        // page has none.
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

                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The checks run in order and only the first failure is shown, with earlier error labels
        /// hidden. The discount range uses the value stored by xDiscount_TextChanged, and the
        /// current entry text must also parse as a number.
        /// </summary>
        public bool ValidateFieldsInput()
        {

            // Either a null or an empty project name fails. Whitespace-only text passes.
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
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

            // Examples: a stored 99.5 passes, while 100 or -1 fails. Text of "-" fails TryParse
            // even if discountValue still holds an earlier valid number.
            if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out _)))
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
        /// With no models loaded, the page warns and leaves. DisplayAlert is not awaited, so
        /// PopAsync starts without waiting for the alert to be dismissed.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstVoltageMonitoringModel == null || lstVoltageMonitoringModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Voltage", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    UpdatSelectionView();
                }

            }
            catch (Exception ex)
            {

                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Counts open cart entries (status false) from the local cart store and shows that number
        /// as the badge on the first toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            try
            {
                lstcart = objCartDB.GetCartlist().ToList();
                var count = lstcart.Where(s => s.status.Equals(false)).Count();
                if (ToolbarItems.Count > 0)
                {
                    // This blocks the calling thread for 300 ms before the badge is set. When
                    // called from OnAppearing, that is the UI thread.
                    Thread.Sleep(300);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                }


            }
            catch (Exception ex)
            {

                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Reverses the popup opening in OnStackGestureExploreTapped and adds nothing to the cart.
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
            // The stepper's double value becomes the label text, for example 3 becomes "3".
            // OnStackGestureExploreTapped and btnokayAddtoCart_Clicked later parse that text as an
            // int.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue in step with the entry and shows the error label for out-of-range or
        /// non-numeric text. ValidateFieldsInput reads the stored value later. Empty text resets
        /// the discount to 0.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // The pattern is not anchored, so it matches any text that contains a digit, such
                // as "a5". decimal.TryParse is what rejects such text.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"-?\d+(?:\.\d+)?");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric == true && decimal.TryParse(xDiscount.Text, out decimal parsedDiscount))
                    {
                        // Text the pattern let through but that does not parse as a whole goes
                        // to the else branch and shows the error label.
                        discountValue = parsedDiscount;
                        // For example, "12.5" stores 12.5 and hides the error, while "150" stores
                        // 150 and shows it. The out-of-range value is still stored, so validation
                        // rejects it later.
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
                        // When parsing fails, discountValue keeps its last value.
                        // ValidateFieldsInput separately re-checks that the text parses.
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
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
    }

}
