/*
 * Maps one entry to a sqlite-net table keyed by an auto-incremented Id.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.Timers
{
    public class EM1000Model
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ProductFamily { get; set; }
        /// <summary>
        /// TimingRange and Delay are text, so a range written inside them must be parsed before any
        /// numeric check.
        /// </summary>
        public string TimingRange { get; set; }
        public string Voltage { get; set; }
        public string Contact { get; set; }
        public string Mounting { get; set; }
        public string Delay { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
