/*
 * Persists PanelAcc_LoadSwitch records in SQLite through App.connection. The constructor creates
 * the table when it is missing, after which the class lists all rows, finds one by Id or CATNO,
 * clears the table, or inserts a row.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;

namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.LoadBrreakSwitchsDB
{
    public class LBS_ACRotarySqlDB
    {
        public LBS_ACRotarySqlDB()
        {
            App.connection.CreateTable<PanelAcc_LoadSwitch>();
        }

        public IEnumerable<PanelAcc_LoadSwitch> GetPanelAcc_LoadSwitchList()
        {
            return (App.connection.Table<PanelAcc_LoadSwitch>().Select(t => t)).ToList();
        }

        /// <summary>
        /// Returns the row with this Id, or null when none exists.
        /// </summary>
        public PanelAcc_LoadSwitch GetPanelAcc_LoadSwitch(int id)
        {
            return App.connection.Table<PanelAcc_LoadSwitch>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// The CATNumber parameter is compared with the CATNO column; the first match is returned,
        /// or null if none matches.
        /// </summary>
        public PanelAcc_LoadSwitch GetPanelAcc_LoadSwitchListByCATNO(string CATNumber)
        {
            return App.connection.Table<PanelAcc_LoadSwitch>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeletePanelAcc_LoadSwitch()
        {
            App.connection.DeleteAll<PanelAcc_LoadSwitch>();
        }

        /// <summary>
        /// Inserts without checking whether a matching CATNO row is already stored.
        /// </summary>
        public void AddPanelAcc_LoadSwitch(PanelAcc_LoadSwitch objPanelAcc_LoadSwitch)
        {
            App.connection.Insert(objPanelAcc_LoadSwitch);
        }
    }
}
