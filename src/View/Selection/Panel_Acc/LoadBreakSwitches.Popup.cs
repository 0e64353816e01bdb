/*
 * Handles the cart badge and the quantity and discount controls of a popup on this page. The badge
 * counts cart entries whose status is false. Closing the popup hides its overlay and frame and
 * makes the main content usable again. Discount text is checked on each change, and the result is
 * stored in discountValue.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MeldaNix.Models;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    public partial class LoadBreakSwitches : ContentPage
    {
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();

            // Only entries with status false are counted, so a cart of 5 entries with 2 unfinished
            // shows the badge "2".
            int count = lstcart.Where(s => s.status.Equals(false)).Count();

            // The badge goes on the first toolbar item, so it is skipped when the page has no
            // toolbar items.
            if (ToolbarItems.Count > 0)
            {
                // This blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Cancel undoes the popup's effect: the main stack is enabled again and its opacity is
        /// restored to 1.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            ((AbsoluteLay)).IsVisible = false;
            FramePopup.IsVisible = false;
            ((mainStack)).IsEnabled = true;
            ((mainStack)).Opacity = 1;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number matches; other
                // text marks discountValue as out of range, so validation refuses it.
                bool isNum = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");

                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNum)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);

                        // The valid range is 0 to just under 100: "99.5" hides the error, while
                        // "100" and "-3" show it.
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
                    // Empty text hides the error and means no discount.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the type and method names rather than passed out of
                // the event handler.
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
    }
}
