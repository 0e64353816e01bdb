/*
 * Describes one row of a sqlite-net table keyed by an auto-incremented Id; Type, Voltage and
 * Family are plain text columns, and IsMRPShown is stored as 0 or 1.
 */
using System;
using SQLite;
namespace CyleRa.Model.FDP
{
    public class CommSolutions
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        public string Voltage { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
