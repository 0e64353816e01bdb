/*
 * Drives a cascading product-selection form for a cart. Each picker's handler reveals the frames
 * for the next step and tells the view model to capture that step's details. Choosing a new group,
 * or switching between HP rating and relay range, resets the other pickers and hides the later
 * frames. Tapping explore checks that the chosen product has description, MRP and features, resets
 * the form, saves the item with the stepper quantity to App.Database, logs an analytics event and
 * refreshes the cart counter. Project and section entries filter lists through the view model, and
 * a discount entry of 0 to 100 gates the overlay's okay button.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using eTechApp.Data.Repository.BradeNex;
using eTechApp.AddtionalAPICalls;
using CyleRa.Data.Repositories;
using CyleRa.Data.Repositories.BradeNex_DataBase;
using System.Diagnostics;
using Xamarin.Essentials;
using CyleRa.AddtionalAPICalls;
using CyleRa.Resources;
using System.ComponentModel;

namespace CyleRa.View.Selection.ControlGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MS_ISView : ContentPage
    {
        MS_ISViewModel _viewModel;

        public MS_ISViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Setting BindingContext inside the setter makes every replacement of the view
                // model rebind the XAML. Without it, the page would keep showing the old
                // instance's lists.
                _viewModel = value;
                BindingContext = _viewModel;
            }
        }

        public MS_ISView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Limits the quantity to whole numbers from 1 to 100, so a saved item never has a
            // quantity of zero.
            StepperQty.Minimum = 1;
            StepperQty.Maximum = 100;
            StepperQty.Increment = 1;
            // A fresh view model is bound each time the page appears, so earlier picker choices
            // and captured product fields are dropped.
            ViewModel = new MS_ISViewModel();

            base.OnAppearing();
        }

        //Added To selct the item or next page
        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the groups "HP Rating" and "Relay Range" show a follow-up frame. Any other
            // group hides both frames.
            if (ViewModel.SingleItem == "HP Rating") { FrameHPRating.IsVisible = true; } else { FrameHPRating.IsVisible = false; }
            if (ViewModel.SingleItem == "Relay Range") { FrameRelayRange.IsVisible = true; } else { FrameRelayRange.IsVisible = false; }

            // Resetting a picker can raise its own SelectedIndexChanged handler, which shows
            // frames. The frames are hidden after the resets so they end up closed, and
            // ClearProperties then drops the captured values.
            xHPRating.SelectedIndex = -1;
            xRelayRange.SelectedIndex = -1;
            FrameCoilVoltage.IsVisible = false;
            FrameFeeder.IsVisible = false;
            FrameContactorType.IsVisible = false;
            ViewModel.ClearProperties();
        }

        //Added To selct the item or next page
        private void xHPRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            // HP rating and relay range are alternatives, so choosing one clears the other. The HP
            // path only opens coil voltage, and feeder and contactor type wait for the coil
            // voltage handler.
            xRelayRange.SelectedIndex = -1;
            FrameCoilVoltage.IsVisible = true;
            FrameFeeder.IsVisible = false;
            FrameContactorType.IsVisible = false;
            ViewModel.CaptureHPRatingDetails();
        }

        //Added To selct the item or next page
        private void xRelayRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            xHPRating.SelectedIndex = -1;
            // The relay path opens coil voltage, feeder and contactor type at once instead of
            // waiting for a coil voltage choice.
            FrameCoilVoltage.IsVisible = true;
            FrameFeeder.IsVisible = true;
            FrameContactorType.IsVisible = true;
            ViewModel.CaptureRelayRangeDetails();
        }

        //Added To selct the item or next page
        private void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            FrameFeeder.IsVisible = true;
            FrameContactorType.IsVisible = true;
            ViewModel.CaptureCoilVoltageDetails();
        }

        //Added To selct the item or next page
        private void xContactorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Contactor type leads to starter type. Starter type in turn shows the recommended
            // product and the MCD frame.
            FrameStarterType.IsVisible = true;
            ViewModel.CaptureContactorTypeDetails();
        }

        //Added To selct the item or next page
        private void xFeeder_SelectedIndexChanged(object sender, EventArgs e)
        {
            FrameContactorType.IsVisible = true;
            ViewModel.CaptureFeederDetails();
        }

        //Added To selct the item or next page
        void xStarterType_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            xRecommedProduct.IsVisible = true;
            FrameMCD.IsVisible = true;
            ViewModel.CaptureStarterTypeDetails();
        }

        //Moves and Adds the records to the cart list
        async void OnStackGestureExploreTapped(object sender, EventArgs args)
        {
            try
            {
                // All three product fields must be non-empty. Otherwise the alert names the first
                // empty one, checked in the order description, MRP, features.
                if (!string.IsNullOrEmpty(ViewModel.M_Description) && !string.IsNullOrEmpty(ViewModel.M_MRP) && !string.IsNullOrEmpty(ViewModel.M_Features))
                {
                    // Clears the option lists, the picker selections and the frames, returning the
                    // form to the group step before the item is saved.
                    ViewModel.lstStrGroups.Clear();
                    ViewModel.lstStrHPRating.Clear();
                    ViewModel.lstStrRelayRange.Clear();
                    ViewModel.lstStrCoilVoltage.Clear();
                    ViewModel.lstStrFeeder.Clear();
                    ViewModel.lstStrContactorType.Clear();
                    xGroups.SelectedIndex = -1;
                    xHPRating.SelectedIndex = -1;
                    xRelayRange.SelectedIndex = -1;
                    xCoilVoltage.SelectedIndex = -1;
                    xFeeder.SelectedIndex = -1;
                    xContactorType.SelectedIndex = -1;
                    xStarterType.SelectedIndex = -1;
                    FrameGroups.IsVisible = true;
                    FrameHPRating.IsVisible = false;
                    FrameRelayRange.IsVisible = false;
                    FrameCoilVoltage.IsVisible = false;
                    FrameFeeder.IsVisible = false;
                    FrameContactorType.IsVisible = false;
                    FrameStarterType.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    //Added to Add item to the cart
                    int S_Qty = (int)StepperQty.Value;
                    // The first argument is always 1. The stepper's double value is cast to int,
                    // and the stepper's increment of 1 keeps it whole.
                    await App.Database.AddItem(1, ViewModel.M_CATNO, ViewModel.M_Description, ViewModel.M_MRP, ViewModel.M_Features, S_Qty);
                    // Packs catalogue number, quantity and MRP into one underscore-joined
                    // parameter. For example, "A1", 3 and "500" give "A1_3_500".
                    string[] arrParam = new string[2] { "1", ViewModel.M_CATNO + "_" + S_Qty + "_" + ViewModel.M_MRP };
                    await Analytics.TrackEventsAsync(Tracking.AddToCart, arrParam);
                    int Count = App.Database.GetItems().Count();
                    // "{0:00}" pads to two digits: 7 becomes "07", and 12 stays "12".
                    lstCount.Text = string.Format("{0:00}", Count);
                    // The product fields are blanked after being used for saving and tracking. A
                    // repeated tap without a new selection therefore fails the empty check.
                    ViewModel.M_CATNO = ViewModel.M_Description = ViewModel.M_MRP = ViewModel.M_Features = "";
                    ViewModel.clearAndSaveCartDetails();
                    if (Count > 0)
                    { StackSubmit.IsVisible = exploreCounts.IsVisible = true; }
                    await DisplayAlert("Message", "Item added to the cart", "OK");
                }
                else
                {
                    string strMessage = "";
                    if (string.IsNullOrEmpty(ViewModel.M_Description))
                    { strMessage = "Description should not be empty"; }
                    else if (string.IsNullOrEmpty(ViewModel.M_MRP))
                    { strMessage = "MRP should not be empty"; }
                    else if (string.IsNullOrEmpty(ViewModel.M_Features))
                    { strMessage = "Features should not be empty"; }
                    await DisplayAlert("Alert", strMessage + ". Please try selecting other options to get product", "OK");
                }
            }
            catch (Exception ex)
            {
                // Any exception from saving, tracking or counting is shown to the user as its
                // message instead of ending the handler.
                await DisplayAlert("Alert", ex.Message, "OK");
            }
        }

        //Event handler to ProjectNameList
        void ProjectNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // Setting the entry text raises TextChanged, which shows the list again. The list is
            // hidden after the text is set, and the overlay is closed once a project is chosen.
            var selectProject = e.Item as PROJMaster;
            ProjectSelectEntry.Text = selectProject.PROJECT;
            ProjectSelectEntry.Unfocus();
            ProjectNameList.IsVisible = false;
            selProject = selectProject.PROJECTID;
            AbsoluteLay.IsVisible = false;
        }

        //event handler to search entry project
        void ProjectSelectEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // An empty entry hides the list. Any other text queries the view model on every
            // keystroke and hides the error label.
            if (e.NewTextValue == "")
            {
                ProjectNameList.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
            }
            else
            {
                ProjectNameList.IsVisible = true;
                ProjectNameList.ItemsSource = ViewModel.GetProjectsList(e.NewTextValue);
                errorProjectSelectEntry.IsVisible = false;
            }
        }


        //event handler to search entry section
        void SelectSectionEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Works like the project search: empty text hides the section list, and other text
            // refills it from the view model.
            if (e.NewTextValue == "")
            {
                SectionNameList.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;

            }
            else
            {
                SectionNameList.IsVisible = true;
                SectionNameList.ItemsSource = ViewModel.getSectionNameList(e.NewTextValue);
                errorSelectionSelectEntry.IsVisible = false;
            }
        }

        //Event Handler to the SectionNameList
        void SectionNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // The list is hidden only after the text is set, because setting the text reopens it
            // through TextChanged. selSection keeps the row's ID, not its displayed name.
            var selectSection = e.Item as PROJLineItemsMaster;
            SelectSectionEntry.Text = selectSection.SECTION;
            selSection = selectSection.ID;
            SectionNameList.IsVisible = false;
            SelectSectionEntry.Unfocus();
        }

        //Valuechanged handler on stepper
        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            // "F0" shows the value with no decimals, so 3.0 displays as "3".
            QuantityLabel.Text = string.Format("{0:F0}", StepperQty.Value);
        }

        //Event Handler to manage cart item count
        private void lstCount_PropertyChanged(Object o, PropertyChangedEventArgs e)
        {
            try
            {
                // Recounts the stored items whenever the counter label changes. The submit area
                // and counter stay visible only while at least one item exists.
                if (App.Database.GetItems().Count() > 0)
                {
                    StackSubmit.IsVisible = exploreCounts.IsVisible = true;
                    lstCount.Text = string.Format("{0:00}", App.Database.GetItems().Count());
                }
                else
                {
                    StackSubmit.IsVisible = exploreCounts.IsVisible = false;
                    // "00" matches the two-digit format used when items exist.
                    lstCount.Text = "00";
                }
            }
            catch(Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        //btn okay add to cart
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {
            // The overlay closes only while the discount error is hidden. That is the case after a
            // valid entry, or if no invalid text was ever typed.
            if (errorDiscountLabel.IsVisible == false)
            {
                AbsoluteLay.IsVisible = false;
                 // The tracking task is discarded, not awaited, so closing the overlay does not
                 // wait on analytics.
                 _ = Analytics.TrackEventsAsync(Tracking.MSISOkayToAdd, null);
            }
            else
            { DisplayAlert("Message", "Please enter preferred discount percent", "OK"); }
        }

        //Event Handler to discount
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Clearing the entry does nothing, so the error label keeps its previous state.
            if (!string.IsNullOrEmpty(xDiscount.Text))
            {
                try
                {
                    // Convert.ToInt32 throws for text like "12.5" or "abc" and for values beyond
                    // int range. The catch turns those into the error label. Within range, both 0
                    // and 100 are accepted and 101 is rejected.
                    int discountPercent  = Convert.ToInt32(xDiscount.Text);
                    if (discountPercent>= 0 && discountPercent <=100)
                    {
                        ViewModel.FindDiscountedPrice(discountPercent);
                        errorDiscountLabel.IsVisible = false;
                    }
                    else
                    { errorDiscountLabel.IsVisible = true; }
                }
                catch(Exception ex)
                    {
                    errorDiscountLabel.IsVisible = true;
                    }
             }
               
        }

        //btn cancel
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            // Cancel closes the overlay without checking the discount and tracks the event without
            // awaiting it.
            _ = Analytics.TrackEventsAsync(Tracking.MSISCancelToAdd, null);
            AbsoluteLay.IsVisible = false;
        }
    }
}
