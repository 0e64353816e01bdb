/*
 * Keeps the cart badge current, closes the popup overlay, mirrors the quantity stepper into a
 * label and validates the discount entry. The discount handler stores its result in the shared
 * discountValue field, using -1 for non-numeric text.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.Services;

namespace CyleRa.View.Selection.Panel_Acc.RotratSwitchesView
{
    public partial class RS_DCRotaryView : ContentPage
    {
        public void UpdatSelectionView()
        {
            // Reloads the cart into lstcart and counts entries whose status is false; that count
            // becomes the badge text, so three such entries show "3".
            lstcart = objCartDB.GetCartlist().ToList();
            var countValue = lstcart.Where(s => s.status.Equals(false)).Count();
            // The badge goes on the first toolbar item, so nothing is set when the page has none.
            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", countValue), Color.DarkRed, Color.White);
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Hides the overlay and popup frame, then makes the main stack enabled and fully
            // opaque again.
            this.AbsoluteLay.IsVisible = false;
            this.FramePopup.IsVisible = false;
            this.mainStack.IsEnabled = true;
            this.mainStack.Opacity = 1;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus, digits and an optional fraction with at least one
                // digit, so "12.5" and "-3" match but "5." and "1e2" do not.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");

                if (!(xDiscount.Text == "" || xDiscount.Text == String.Empty))
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // An out-of-range number only shows the error, and discountValue keeps it,
                        // so "100" stores 100 with the label visible.
                        if (((discountValue < 0) || (discountValue >= 100)))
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
                    // Empty text means no discount and clears the error.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Failures, such as a digit string too large for decimal, are logged with the
                // class and method name.
                string strCurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

    }
}
