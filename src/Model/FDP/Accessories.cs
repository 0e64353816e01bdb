/*
 * Holds one catalogue entry as a sqlite-net row; each public property becomes a column, and every
 * descriptive value, MRP included, is stored as text.
 */
using System;
using SQLite;
namespace CyleRa.Model.FDP
{
    public class Accessories
    {
        /// <summary>
        /// Id is 0 on a new instance until SQLite assigns the next key on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        public string Voltage { get; set; }
        public string Family { get; set; }
        public string Suitable { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
