/*
 * Stores one entry as a sqlite-net row keyed by Id, which SQLite assigns on insert.
 */
using System;
using SQLite;

namespace CyleRa.Model.FDP.DBAccessoriesModel
{
    public class DBAccessories
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        public string DBType { get; set; }
        /// <summary>
        /// NumberOfWays_Mods is text, so ordering by it compares characters: "12" sorts before "4".
        /// </summary>
        public string NumberOfWays_Mods { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
