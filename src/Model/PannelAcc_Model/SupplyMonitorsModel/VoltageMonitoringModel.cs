/*
 * Stores one entry as a sqlite-net row keyed by an auto-incremented Id.
 */
using System;
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel
{
    public class VoltageMonitoringModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Functions { get; set; }
        public string ProtectionParameters { get; set; }
        public string Type { get; set; }
        public string DeepFamily { get; set; }
        public string Voltage { get; set; }
        public string Output { get; set; }
        /// <summary>
        /// OnDelay, OffDelay and Asymmetry are text, so ordering by them compares characters and
        /// "10" comes before "5"; parse them before any numeric check.
        /// </summary>
        public string OnDelay { get; set; }
        public string OffDelay { get; set; }
        public string Asymmetry { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
