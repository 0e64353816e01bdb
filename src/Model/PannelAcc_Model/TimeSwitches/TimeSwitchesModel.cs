/*
 * Maps one entry to a sqlite-net row keyed by Id, assigned by SQLite on insert.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.TimeSwitches
{
    public class TimeSwitchesModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ProductFamily { get; set; }
        /// <summary>
        /// DigitalAnalog is a string, not a bool, so queries must match its stored text exactly.
        /// </summary>
        public string DigitalAnalog { get; set; }
        public string Functions { get; set; }
        public string Output { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
