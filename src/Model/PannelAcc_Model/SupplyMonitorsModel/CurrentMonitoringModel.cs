/*
 * Stores one entry as a sqlite-net row keyed by an auto-incremented Id; Product, Functions,
 * FunctionTwo, Phase, Voltage, Output and DeepFamily are text columns, and IsMRPShown is saved as
 * 0 or 1.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel
{
    public class CurrentMonitoringModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Functions { get; set; }
        public string Phase { get; set; }
        public string Voltage { get; set; }
        public string FunctionTwo  { get; set; }
        public string Output { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string DeepFamily { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
