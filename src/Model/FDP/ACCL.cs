/*
 * Maps one row of a sqlite-net table named after the class; the library turns each public property
 * into a column, and SQLite fills Id on insert.
 */
using System;
using SQLite;
namespace CyleRa.Model.FDP
{
    public class ACCL
    {
        /// <summary>
        /// Id stays 0 on a new instance until the row is inserted and SQLite writes back the
        /// generated key.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        public string Main_GensetRating { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
