/*
 * Keeps price list product selections in the shared SQLite connection, and the constructor creates
 * the table. The list method copies every row into an ObservableCollection that callers can bind
 * to and change without touching the database. Updates, single deletes by key, full clears and
 * inserts write straight to the table.
 */
using CyleRa.Model.PriceList_ProductSelection;
using System.Collections.ObjectModel;

namespace CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql
{
    public class PriceList_ProductSelectionDB
    {
        public PriceList_ProductSelectionDB()
        {
            App.connection.CreateTable<PriceListProduct_SelectionModel>();
           
        }

        public ObservableCollection<PriceListProduct_SelectionModel> GetPriceList_ProductSelectionlist()
        {
            // Table returns a deferred query, so the rows are read only when the loop enumerates
            // it.
            var articleItems = App.connection.Table<PriceListProduct_SelectionModel>();
            ObservableCollection<PriceListProduct_SelectionModel> list = new ObservableCollection<PriceListProduct_SelectionModel>();
            // Rows are copied in the order SQLite returns them, which this query does not fix.
            foreach (var item in articleItems)
            {
                list.Add(item);

            }
            return list;
        }
        /// <summary>
        /// The int is used as the primary key value.
        /// </summary>
        public void DeleteFromPriceList_ProductSelectionById(int id)
        {
            App.connection.Delete<PriceListProduct_SelectionModel>(id);
        }
        public void UpdateFromPriceList_ProductSelection(PriceListProduct_SelectionModel objUpDatePriceListProduct_SelectionModel)
        {
            App.connection.Update(objUpDatePriceListProduct_SelectionModel);
        }
        public void DeleteAllProjectSelection()
        {
            App.connection.DeleteAll<PriceListProduct_SelectionModel>();
        }

        public void AddToPriceList_ProductSelection(PriceListProduct_SelectionModel objPriceListProduct_SelectionModel)
        {
            App.connection.Insert(objPriceListProduct_SelectionModel);
        }
    }
}
