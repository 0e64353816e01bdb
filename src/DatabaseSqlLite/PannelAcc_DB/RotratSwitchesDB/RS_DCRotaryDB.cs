/*
 * Manages RS_DCRotaryModel rows on the SQLite connection shared through App. Building an instance
 * creates the table if it is missing; after that, every member works on that one table.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;

namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.RotratSwitchesDB
{
    public class RS_DCRotaryDB
    {
        public RS_DCRotaryDB()
        {
            App.connection.CreateTable<RS_DCRotaryModel>();
        }

        public IEnumerable<RS_DCRotaryModel> GetRS_DCRotaryList()
        {
            // Returns every row as a list, which is empty rather than null when the table has no
            // rows.
            return (App.connection.Table<RS_DCRotaryModel>().Select(t => t)).ToList();
        }

        public RS_DCRotaryModel GetRS_DCRotary(int id)
        {
            return App.connection.Table<RS_DCRotaryModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Matches CATNumber against CATNO exactly and returns one row, or null when nothing
        /// matches.
        /// </summary>
        public RS_DCRotaryModel GetRS_DCRotaryByCATNO(string CATNumber)
        {
            return App.connection.Table<RS_DCRotaryModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteRS_DCRotaryModel()
        {
            App.connection.DeleteAll<RS_DCRotaryModel>();
        }

        /// <summary>
        /// Inserts as a new row without checking for an existing CATNO.
        /// </summary>
        public void AddRS_DCRotaryModel(RS_DCRotaryModel objRS_DCRotaryModel)
        {
            App.connection.Insert(objRS_DCRotaryModel);
        }
    }
}
