/*
 * Describes one sqlite-net row with an auto-incremented Id.
 */
using System;
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.CableDucts
{
    public class CableDuctsModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Type { get; set; }
        public string Slots { get; set; }
        public string Size { get; set; }
        /// <summary>
        /// CutLength and Size are text, so a query ordering by them compares characters and puts
        /// "100" before "25"; parse them before numeric use.
        /// </summary>
        public string CutLength { get; set; }
        public string Color { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
