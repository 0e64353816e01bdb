/*
 * Stores one entry as a sqlite-net row keyed by an auto-incremented Id.
 */
using System;
using SQLite;
namespace CyleRa.Model.FDP
{
    public class RCBO
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string RCBO_Rating_A { get; set; }
        /// <summary>
        /// Poles is an int stored as INTEGER, whereas the rating and Sensitivity are text, so only
        /// Poles compares numerically.
        /// </summary>
        public int Poles { get; set; }
        public string Sensitivity { get; set; }
        public string Type { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
