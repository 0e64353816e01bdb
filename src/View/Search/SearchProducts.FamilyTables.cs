/*
 * Keeps the product search page's local sub-family and sub-family child tables in step with the
 * server, and switches the page between catalogue-number search and keyword search.
 * FetchingFamilySubAndChild compares each table's local sync row with the matching row in
 * lstSyncDataFromServer. When a reload is due, it starts GetAllFillSubfamilyList or
 * GetAllSubFamilyChildTableList, which replace the whole local table and then call
 * UpdateSyncStampIfNewer. The search-type handler runs that check only in keyword mode while
 * online, and OnAppearing refreshes the offline label and the cart badge each time the page shows.
 * Each method with a catch logs the exception through AppErrorLogManagementViewModel and does not
 * rethrow.
 */
namespace CyleRa.View.Search
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using global::Xamarin.Essentials;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    using MeldaNix.ViewModels;
    using CyleRa.CommonUtlity;
    using CyleRa.DatabaseSqlLite;
    using CyleRa.DatabaseSqlLite.SyncData;
    using CyleRa.Model;
    using CyleRa.Model.SearchKeyword;
    using CyleRa.Model.SyncDataModel;
    using CyleRa.Services;
    using Plugin.Connectivity;

    public partial class SearchProducts : ContentPage
    {
        /// <summary>
        /// The cart badge counts only cart rows whose status is false, so 5 rows with 2 of them
        /// true show a badge of 3.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if ((CrossConnectivity.Current.IsConnected))
                {
                    this.xNoInterConnectionlbl.IsVisible = false;
                }
                else
                {
                    this.xNoInterConnectionlbl.IsVisible = true;
                }

                lstcart = objCartDB.GetCartlist().ToList();
                int cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                // The badge is drawn on the first toolbar item, so a page with no toolbar items
                // skips the badge entirely.
                if (ToolbarItems.Count > 0)
                {
                    Thread.Sleep(500);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
                }
            }
            catch (Exception ex)
            {
                // The name passed as the method name comes from the running method's declaring
                // type, not from the method itself.
                var strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Downloads the sub-family child rows and replaces the local table with them. Being async
        /// void, it returns to its caller at the await, so callers go on before the rows are stored
        /// and never see its exceptions, which are logged here instead.
        /// </summary>
        public async void GetAllSubFamilyChildTableList()
        {
            try
            {
                List<SubFamilyChildTable> lstData = new List<SubFamilyChildTable>();


                lstData = await ConsumeRestAPIs<SubFamilyChildTable>.GetAsync("SubFamilyChildTableAPI");

                // A null result leaves the local table and its sync stamp as they were, while a
                // non-null empty list clears the table and can still advance the stamp.
                if (lstData != null)
                {
                    // Every row is deleted before any insert, so the table becomes a full copy of
                    // the server list rather than a merge.
                    objSubFamilyChildTableDB.DeleteAllSubFamilyChildTable();
                    foreach (SubFamilyChildTable obj in lstData)
                    {
                        objSubFamilyChildTableDB.AddSubFamilyChildTable(obj);
                    }
                    // The stamp moves only after all inserts succeed; an exception partway through
                    // skips it, so the next check still sees the older local date and reloads
                    // again.
                    UpdateSyncStampIfNewer("PriceList_SubFamilyChildTable");
                }
            }
            catch (Exception ex)
            {
                var strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Decides for each table whether to reload: a reload is due when the server row has a
        /// later UpdatedDate, the local table is empty, or the local ItemCount differs from the
        /// stored row count. If either sync row for a table is missing, that table is left alone.
        /// </summary>
        public void FetchingFamilySubAndChild()
        {
            lstSyncDataFromDBModel = new List<SyncDataFromDBModel>();
            // Only the local sync rows are read here; lstSyncDataFromServer is used as already
            // set, and when it is null or empty neither table is checked.
            lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null)
            {
                if (lstSyncDataFromServer.Count > 0)
                {
                    SyncDataFromDBModel objLocalObj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamily");
                    SyncDataFromDBModel objServerObj = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamily");

                    if ((objServerObj != null) && (objLocalObj != null))
                    {
                        // Example: with equal dates, an ItemCount of 120 and 118 stored rows, the
                        // count test alone triggers the reload.
                        if (objServerObj.UpdatedDate > objLocalObj.UpdatedDate || objSubProductFamily.GetProductSubFamilyList().Count() == 0 || (objLocalObj.ItemCount != objSubProductFamily.GetProductSubFamilyList().Count()))
                        {
                            // The local sync stamp is advanced only when the server date is newer,
                            // and only after the download has stored the new rows. A reload
                            // triggered by an empty table or a count mismatch leaves the
                            // stored date and ItemCount unchanged.

                            if (IsInternetConnected)
                            {
                                // The download is started but not awaited, so the child-table
                                // check below runs while sub-family rows may still be arriving.
                                GetAllFillSubfamilyList();
                            }
                            else
                            {
                                // Returning here while offline also skips the child-table check
                                // below, even if that table needs a reload.
                                xNoInterConnectionlbl.IsVisible = true;
                                return;
                            }

                        }
                    }
                }
            }

            // Same test for the child table, made against the local sync list read above, which is
            // not reread after the sub-family download starts.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null)
            {
                if (lstSyncDataFromServer.Count > 0)
                {
                    SyncDataFromDBModel objLocalObj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamilyChildTable");
                    SyncDataFromDBModel objServerObj = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamilyChildTable");

                    if ((objServerObj != null) && (objLocalObj != null))
                    {
                        if (objServerObj.UpdatedDate > objLocalObj.UpdatedDate || objSubFamilyChildTableDB.GetSubFamilyChildTableList().Count() == 0 || (objLocalObj.ItemCount != objSubFamilyChildTableDB.GetSubFamilyChildTableList().Count()))
                        {

                            if (IsInternetConnected)
                            {
                                GetAllSubFamilyChildTableList();
                            }
                            else
                            {
                                xNoInterConnectionlbl.IsVisible = true;
                                return;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same replace-then-stamp steps as GetAllSubFamilyChildTableList, applied to the
        /// sub-family table and the PriceList_SubFamily stamp.
        /// </summary>
        public async void GetAllFillSubfamilyList()
        {
            try
            {
                List<ProductSubFamily> lstData = new List<ProductSubFamily>();



                lstData = await ConsumeRestAPIs<ProductSubFamily>.GetAsync("SubFamilyAPI");

                if (lstData != null)
                {
                    objSubProductFamily.DeleteAllProductSubFamily();
                    foreach (ProductSubFamily obj in lstData)
                    {
                        objSubProductFamily.AddProductSubFamily(obj);
                    }
                    UpdateSyncStampIfNewer("PriceList_SubFamily");
                }
            }
            catch (Exception ex)
            {
                var strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }




        /// <summary>
        /// Switches the search mode after a 500 ms pause under a loading dialog. Only keyword mode
        /// triggers the family-table check, and only when keyword data is already loaded and the
        /// device is online.
        /// </summary>
        private async void xSelectsearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                using (IProgressDialog dialog = UserDialogs.Instance.Loading("Please Wait..", null, null, true))
                {
                    dialog.Title = "Loading Items..";
                    await Task.Delay(500);
                    // A SelectedIndex of -1 makes this lookup throw; the catch then logs it, and
                    // the overlay and grid below are not restored.
                    string strSearchType = xSelectsearchType.Items[xSelectsearchType.SelectedIndex];
                    xSearchBarProducts.Placeholder = strSearchType;

                    // The mode is chosen by exact text, so any other item matches neither branch
                    // and only the shared cleanup below runs.
                    if (strSearchType == "Search by CATNO")
                    {
                        GetAllItems();
                        // An empty or null lstSearchToAdd after GetAllItems shows the connect
                        // prompt and a total of 0 instead of the item count.
                        if (lstSearchToAdd != null && lstSearchToAdd.Count > 0)
                        {
                            if ((CrossConnectivity.Current.IsConnected))
                            {
                                this.xNoInterConnectionlbl.IsVisible = false;
                            }
                            else
                            {
                                this.xNoInterConnectionlbl.IsVisible = true;
                                xlabelInternetConnection.Text = "No Internet Connection";
                                xlabelInternetConnection.VerticalTextAlignment = TextAlignment.Center;
                                xlabelInternetConnection.HorizontalTextAlignment = TextAlignment.Center;
                            }

                            xTotalCount.Text = "Total Items: " + lstSearchToAdd.Count.ToString();
                        }
                        else
                        {
                            xlabelInternetConnection.Text = "Please Connect to Internet";
                            xlabelInternetConnection.VerticalTextAlignment = TextAlignment.Center;
                            xlabelInternetConnection.HorizontalTextAlignment = TextAlignment.Center;

                            xTotalCount.Text = "Total Items: " + 0.ToString();
                        }

                        // Catalogue-number mode shows SearchListitems and hides FlowListviewList;
                        // keyword mode below does the reverse.
                        SearchListitems.IsVisible = true;
                        FlowListviewList.IsVisible = false;

                    }
                    else if (strSearchType == "Search by Keyword")
                    {
                        if (lstKeywordSearchModel != null && lstKeywordSearchModel.Count > 0)
                        {
                            if ((CrossConnectivity.Current.IsConnected))
                            {
                                // The family-table check runs before the label is hidden and may
                                // start downloads that finish after this handler returns.
                                FetchingFamilySubAndChild();
                                this.xNoInterConnectionlbl.IsVisible = false;
                            }
                            else
                            {
                                this.xNoInterConnectionlbl.IsVisible = true;
                                xlabelInternetConnection.Text = "No Internet Connection";
                                xlabelInternetConnection.VerticalTextAlignment = TextAlignment.Center;
                                xlabelInternetConnection.HorizontalTextAlignment = TextAlignment.Center;
                            }
                            xTotalCount.Text = "Total Items: " + lstKeywordSearchModel.Count.ToString();
                        }
                        else
                        {
                            xlabelInternetConnection.Text = "Please Connect to Internet";
                            xlabelInternetConnection.VerticalTextAlignment = TextAlignment.Center;
                            xlabelInternetConnection.HorizontalTextAlignment = TextAlignment.Center;

                            xTotalCount.Text = "Total Items: " + 0.ToString();
                        }
                        FlowListviewList.IsVisible = true;
                        SearchListitems.IsVisible = false;

                    }

                    // Reached on success in every mode: removes the overlay and re-enables the
                    // main grid before the loading dialog is hidden.
                    AbsoluteLay.IsVisible = false;
                    MainGrid.Opacity = 1;
                    MainGrid.IsEnabled = true;

                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ex)
            {
                var strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Copies the server sync row for strTableName into the local sync table only when both
        /// rows exist and the server date is strictly later, so equal dates or a missing row leave
        /// the local stamp alone. The local list is reread here, so it reflects writes made after
        /// FetchingFamilySubAndChild read it.
        /// </summary>
        private void UpdateSyncStampIfNewer(string strTableName)
        {
            SyncDataFromDBModel objServer = lstSyncDataFromServer?.FirstOrDefault(s => s.SyncTableName == strTableName);
            SyncDataFromDBModel objLocal = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList()?.FirstOrDefault(s => s.SyncTableName == strTableName);
            if (objServer != null && objLocal != null && objServer.UpdatedDate > objLocal.UpdatedDate)
            {
                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServer);
            }
        }

        /// <summary>
        /// Restores the main grid to full opacity and enables it, then moves focus to the
        /// search-type selector so a new mode can be picked.
        /// </summary>
        private void FilterIcon_Clicked(object sender, EventArgs e)
        {
            MainGrid.Opacity = 1;
            MainGrid.IsEnabled = true;
            xSelectsearchType.Focus();
        }


    }

}
