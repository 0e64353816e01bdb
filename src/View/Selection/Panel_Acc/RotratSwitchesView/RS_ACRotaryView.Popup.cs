/*
 * Handles the page's popup and discount input: cancel hides the overlay and restores the main
 * stack, the stepper copies its value to the quantity label, and discount text is parsed into the
 * shared discountValue field, with an error label shown for out-of-range or non-numeric input.
 */
using System;
using MeldaNix.ViewModels;
using Xamarin.Forms;
using System.Reflection;
using System.Text.RegularExpressions;


namespace CyleRa.View.Selection.Panel_Acc.RotratSwitchesView {
    public partial class RS_ACRotaryView : ContentPage {
        private void btnCancel_Clicked(object sender, EventArgs e) {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;

        }


        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e) {
            this.QuantityLabel.Text = e.NewValue.ToString();

        }


        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                // The pattern is anchored, so only text that is wholly a number matches;
                // any other text shows the error label.
                bool isMatch = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text skips parsing and counts as a zero discount with no error.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty) {
                    if (isMatch) {
                        discountValue = Convert.ToDecimal(this.xDiscount.Text);

                        // The accepted range is 0 up to but not including 100; for example "12.5"
                        // hides the error, while "100" or "-5" shows it.
                        if (discountValue < 0 || discountValue >= 100) {
                            errorDiscountLabel.IsVisible = true;
                        }
                        else {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else {
                        // Non-numeric text such as "abc" stores -1, so the stored value itself
                        // falls outside the accepted range.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else {
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex) {
                string CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Failures are logged, not rethrown, so the label and discountValue keep whatever
                // state they had before the failing step.
                AppErrorLogManagementViewModel.ApplicationError(
                    this.GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException)
                    );
            }





        }
    }
}
