/*
 * Maps one entry to a sqlite-net table; Id is the auto-incremented key.
 */
using System;
using SQLite;
namespace CyleRa.Model.FDP
{
    public class RCCB
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string RCCB_Rating_A { get; set; }
        public int Poles { get; set; }
        /// <summary>
        /// Sensitivity_mA is text, so it must be parsed before numeric comparison; ordered as text,
        /// "100" comes before "30".
        /// </summary>
        public string Sensitivity_mA { get; set; }
        public string Type { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
