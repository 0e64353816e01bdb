/*
 * Stores RS_ACRotaryModel rows in SQLite using App.connection. The constructor creates the table
 * when absent, so it has to run before any member reads from or writes to it.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.RotratSwitches; 

namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.RotratSwitchesDB
{
    public class RS_ACRotrayDB
    {
        public RS_ACRotrayDB()
        {
            App.connection.CreateTable<RS_ACRotaryModel>();
        }

        public IEnumerable<RS_ACRotaryModel> GetRS_ACRotaryList()
        {
            // Copies all rows into a list; no filtering or ordering is applied.
            return (App.connection.Table<RS_ACRotaryModel>().Select(t => t)).ToList();
        }

        public RS_ACRotaryModel GetRS_ACRotary(int id)
        {
            return App.connection.Table<RS_ACRotaryModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// The first row with this exact CATNO is returned, or null when there is none.
        /// </summary>
        public RS_ACRotaryModel GetRS_ACRotaryByCATNO(string CATNumber)
        {
            return App.connection.Table<RS_ACRotaryModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        /// <summary>
        /// Deletes all rows, leaving an empty table ready for new inserts.
        /// </summary>
        public void DeleteRS_ACRotaryModel()
        {
            App.connection.DeleteAll<RS_ACRotaryModel>();
        }

        public void AddRS_ACRotaryModel(RS_ACRotaryModel objRS_ACRotaryModel)
        {
            App.connection.Insert(objRS_ACRotaryModel);
        }
    }
}
