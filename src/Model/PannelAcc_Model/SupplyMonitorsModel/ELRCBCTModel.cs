/*
 * Maps one entry to a sqlite-net table whose key is an auto-incremented Id.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel
{
    public class ELRCBCTModel
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Functions { get; set; }
        public string Voltage { get; set; }
        public string Output { get; set; }
        /// <summary>
        /// Dimension is text, so any size inside it must be parsed before comparing.
        /// </summary>
        public string Dimension { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
