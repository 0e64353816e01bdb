/*
 * Maps one entry to a sqlite-net row keyed by Id, which SQLite assigns on insert.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.PushButtons
{
    public class ActuatorsModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Family { get; set; }
        /// <summary>
        /// IlluminatedOrNonIlluminated is a string rather than a bool, so queries must match its
        /// stored text exactly, including case.
        /// </summary>
        public string IlluminatedOrNonIlluminated { get; set; }
        public string Head { get; set; }
        public string Handle { get; set; }
        public string Color { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }

}
