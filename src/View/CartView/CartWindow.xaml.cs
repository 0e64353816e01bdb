/*
 * Shows the cart rows that have not yet been shared, grouped under "project / section" headers. A
 * row tap opens an overlay for changing that row's quantity or removing it, and a share button
 * exports all pending rows as a CSV file. Every change is written to CartDB first and the list is
 * then rebuilt from a fresh read by UpdateCartView, so what is on screen always comes from the
 * database. The overlay is opened by the tap handler, which sets selectedCart, and closed by
 * btnCancel_Clicked, which the OK and Remove handlers also call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.Interface;
using CyleRa.Services;
using ShareApp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.CartView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartWindow : ContentPage
    {
        CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Holds the row that the overlay edits. OK and Remove both act on it, so they depend on a
        /// row tap having set it first.
        /// </summary>
        private Cart selectedCart;

        public CartWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list is rebuilt each time the page comes into view, so rows added or changed
        /// elsewhere appear when the user returns.
        /// </summary>
        protected override void OnAppearing()
        {
            UpdateCartView();
        }

        /// <summary>
        /// Lists the pending rows (status false) grouped by project and section; shared rows
        /// (status true) stay in the table for the home page's Recently Shared Items.
        /// </summary>
        public void UpdateCartView()
        {
            try
            {
                lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                // Sorting before grouping keeps the groups in project-then-section order. For
                // example, rows A/S2, A/S1, B/S1 produce the headers "A / S1", "A / S2", "B / S1".
                CartList.ItemsSource = lstcart.OrderBy(s => s.ProjectName).ThenBy(s => s.SectionName)
                    .GroupBy(s => s.ProjectName + " / " + s.SectionName).ToList();
                NoItemLabel.IsVisible = lstcart.Count == 0;
                // The badge goes on the first toolbar item and is skipped when the page has none.
                // Its text is the pending-row count, for example "3".
                if (ToolbarItems.Count > 0)
                {
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(),
                        string.Format("{0}", lstcart.Count), Color.DarkRed, Color.White);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the list keeps whatever it showed before the failure.
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void CartList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            selectedCart = e.Item as Cart;
            // A tapped item that is not a Cart leaves selectedCart null and the overlay closed.
            if (selectedCart == null)
            {
                return;
            }
            xCATNO.Text = selectedCart.CATNO;
            // The label is set from the stepper after the stepper is loaded, so it shows the value
            // after any clamping the stepper applies to its range.
            StepperQty.Value = selectedCart.Quantity;
            QuantityLabel.Text = StepperQty.Value.ToString();
            AbsoluteLay.IsVisible = true;
            // Disabling and dimming the page behind the overlay stops list taps from replacing
            // selectedCart while it is being edited.
            mainStack.IsEnabled = false;
            mainStack.Opacity = 0.1;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void btnOk_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToInt32 rounds the stepper's double to the nearest whole number, with
                // halves going to even; for example, 2.5 becomes 2.
                selectedCart.Quantity = Convert.ToInt32(StepperQty.Value);
                objCartDB.UpdateFromCart(selectedCart);
                // Closing goes through the Cancel handler, which restores visibility, enablement
                // and opacity together.
                btnCancel_Clicked(sender, e);
                UpdateCartView();
                DependencyService.Get<ToastMessage>().Show("Quantity is updated.");
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnRemove_Clicked(object sender, EventArgs e)
        {
            try
            {
                objCartDB.DeleteFromCartById(selectedCart.Id);
                btnCancel_Clicked(sender, e);
                // After the delete, the overlay closes and the list is rebuilt, so the removed row
                // disappears and the badge count drops by one.
                UpdateCartView();
                DependencyService.Get<ToastMessage>().Show("Item is removed from cart.");
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Undoes the three changes the tap handler made. selectedCart keeps its value.
            AbsoluteLay.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Saves the pending rows to a CSV file, hands its path to the share sheet and marks the
        /// rows shared (status true).
        /// </summary>
        private async void btnShare_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Rows are read again here instead of taken from the displayed list, so the export
                // covers what the database holds at the moment of sharing.
                lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                if (lstcart.Count == 0)
                {
                    await DisplayAlert("Warning", "No items in cart to share", "Ok");
                    return;
                }
                var csv = new StringBuilder();
                csv.AppendLine("CATNO,Description,MRP,Quantity,Discount(%),Project,Section");
                foreach (var item in lstcart)
                {
                    // Each field is wrapped in double quotes with any inner quotes doubled, and
                    // null becomes an empty field. For example, Lamp "red" is written as "Lamp
                    // ""red""". Commas inside a field therefore stay within one column.
                    csv.AppendLine(string.Join(",", new[] { item.CATNO, item.Description, item.MRP, item.Quantity.ToString(),
                        Convert.ToString(item.DiscountPercentage), item.ProjectName, item.SectionName }
                        .Select(s => "\"" + (s ?? "").Replace("\"", "\"\"") + "\"")));
                }
                // The file name is Cart_ followed by the local time in yyyyMMdd_HHmmss form, so
                // shares made in different seconds get different names.
                string filePath = await DependencyService.Get<ISaveFile>().SaveFiles(
                    "Cart_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv", Encoding.UTF8.GetBytes(csv.ToString()));
                await DependencyService.Get<IShare>().Show("Cart", "Cart items", filePath);
                // Rows are marked shared only after both the save and the share calls have
                // returned. If either throws, the catch runs first and the rows stay pending.
                foreach (var item in lstcart)
                {
                    item.status = true;
                    objCartDB.UpdateFromCart(item);
                }
                // The rebuilt list no longer contains the rows just marked shared, so the cart
                // shows them gone and the badge drops accordingly.
                UpdateCartView();
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
