/*
 * Fetches the discontinued products list from the DiscontinuedProductsAPI endpoint and passes each
 * row to DiscontinuedDBSql.AddToDiscontinued. The method is async void, so callers cannot await it
 * or learn whether it worked.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.DiscontinuedProducts;
using CyleRa.Model.DiscontinueProductsModel;
using System;
using System.Collections.Generic;

namespace CyleRa.WebServiceCall
{
    public class DiscontinuedProductWebServiceCall
    {
        public async void GetDiscontinuedProductList()
        {
            List<DiscontinueModel> objDiscontinueModelsList = new List<DiscontinueModel>();
            DiscontinuedDBSql objDiscontinuedDBSql = new DiscontinuedDBSql();
            try
            {
                ConsumeRestAPIs<DiscontinueModel> consumeRest = new ConsumeRestAPIs<DiscontinueModel>();
                objDiscontinueModelsList = await ConsumeRestAPIs<DiscontinueModel>.GetAsync("DiscontinuedProductsAPI");
                // No delete precedes the inserts, so fetched rows are added to whatever the table
                // already holds. A null or empty list adds nothing, and a caught exception ends
                // the method silently.
                if (objDiscontinueModelsList != null && objDiscontinueModelsList.Count > 0)
                {
                    foreach (var item in objDiscontinueModelsList)
                    {
                        objDiscontinuedDBSql.AddToDiscontinued(item);
                    }
                }

            }
            catch (Exception)
            {

            }

        }
    }
}
