/*
 * Handles the submit tap on the protection relay page. In Explore mode it turns each filtered
 * relay into a cart entry and opens the shared explore page with them. Otherwise it shows the
 * popup over a dimmed, disabled main layout. Any exception is logged, not rethrown.
 */
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using CyleRa.Model.RelaysModel;
using CyleRa.CommonUtlity;

namespace CyleRa.View.Selection.Relays
{
    public partial class ProtectionRelayView : ContentPage
    {
        private void StackSubmitBtn(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    var exploreFilterItemsRelays_PR = new List<Cart>();
                    Cart exploreFilterItemsModelRelays_PR = null;
                    foreach (var RelaysPrItem in filteredRelays_PRList)
                    {
                        exploreFilterItemsModelRelays_PR = new Cart();
                        exploreFilterItemsModelRelays_PR.CATNO = RelaysPrItem.CATNO;
                        exploreFilterItemsModelRelays_PR.MRP = RelaysPrItem.MRP;
                        exploreFilterItemsModelRelays_PR.SubFamily = "Protection Relays";
                        exploreFilterItemsModelRelays_PR.Family = "Protection Relays";
                        // The label is parsed once per item. Non-numeric text throws a
                        // FormatException, which the catch below logs.
                        exploreFilterItemsModelRelays_PR.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreFilterItemsRelays_PR.Add(exploreFilterItemsModelRelays_PR);
                    }
                    // The push is not awaited. The return keeps the popup from also appearing in
                    // Explore mode.
                    Navigation.PushAsync(new SharedExploreItems(exploreFilterItemsRelays_PR, ""));
                    return;
                }
                // Disabling and fading mainStack leaves the popup as the only interactive area.
                AbsoluteLay.IsVisible = true;
                FramePopup.IsVisible = true;
                mainStack.IsEnabled = false;
                mainStack.Opacity = 0.1;
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
