/*
 * Maps one entry to a sqlite-net table row keyed by an auto-incremented Id, with IsMRPShown stored
 * as an integer 0 or 1.
 */
using SQLite;
namespace CyleRa.Model.FDP
{
    public class TimeSwitches
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string TimeSwitchType { get; set; }
        public string Voltage { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
