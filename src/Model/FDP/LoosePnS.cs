/*
 * Describes one row of a sqlite-net table keyed by an Id that SQLite generates on insert.
 */
using System;
using SQLite;
namespace CyleRa.Model.FDP
{
    public class LoosePnS
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        public string Rating_A { get; set; }
        /// <summary>
        /// Pins is an int and defaults to 0 on a new instance, so an unset count is saved as 0.
        /// </summary>
        public int Pins { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
