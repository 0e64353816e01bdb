/*
 * Checks the page's project, section and discount inputs, and on appearing leaves the page when
 * the accessory list is null or empty. Otherwise it reloads the cart from objCartDB and shows the
 * number of entries with status false as a badge on the first toolbar item.
 */
using System;
using System.Linq;
using System.Threading;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.Model.ControlGear;
using CyleRa.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear
{
    public partial class ControlGear_AccView : ContentPage
    {
        /// <summary>
        /// Stops at the first failing check, in the order project, section, discount; returns true
        /// only when all three pass, and then hides every error label.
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
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }


        protected override void OnAppearing()
        {
            try
            {
                // The null test comes first so that Count is never read on a null list.
                if (lstControlGear_AccModel == null || lstControlGear_AccModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Controlgear Accessories", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception)
            {
            }
        }
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            // Counts the entries whose status is false; for example, statuses false, true, false
            // give a badge of "2".
            int badgeView = lstcart.Where(s => s.status.Equals(false)).Count();
            // The badge goes on the first toolbar item, so it is set only when at least one item
            // exists.
            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", badgeView), Color.DarkRed, Color.White);
            }
        }
    }
}
