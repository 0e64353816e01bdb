/*
 * Maps one entry to a sqlite-net table keyed by an auto-incremented Id, with Product, Family,
 * Voltage and Color as text columns alongside CATNO and MRP.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.LEDHolders
{
  public class LEDHoldersModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Family { get; set; }
        public string Voltage { get; set; }
        public string Color { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
