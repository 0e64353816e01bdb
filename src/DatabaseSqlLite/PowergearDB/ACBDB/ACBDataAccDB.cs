/*
 * Gives access to ACB accessory rows held in one table on App.connection. The constructor makes
 * sure the table exists, and each method is a single call on the connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB.ACBDB
{
    public class ACBDataAccDB
    {
        public ACBDataAccDB()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.ACBModel.DataAcc>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.ACBModel.DataAcc> GetDataAccList()
        {
            return (App.connection.Table<CyleRa.Model.PowerGear.ACBModel.DataAcc>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.ACBModel.DataAcc GetDataAcc(int id)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.ACBModel.DataAcc>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.ACBModel.DataAcc GetDataAccByCatNo(string catlogNumber)
        {
            // Matches the catalogue number exactly as stored. With no match, the caller receives
            // the default value, which is null for a class.
            return App.connection.Table<CyleRa.Model.PowerGear.ACBModel.DataAcc>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteDataAcc()
        {
            App.connection.DeleteAll<CyleRa.Model.PowerGear.ACBModel.DataAcc>();
        }
        public void AddDataAcc(CyleRa.Model.PowerGear.ACBModel.DataAcc objDataAcc)
        {
            // Insert adds a row without first looking up an existing Id or CATNO.
            App.connection.Insert(objDataAcc);
        }
    }
}
