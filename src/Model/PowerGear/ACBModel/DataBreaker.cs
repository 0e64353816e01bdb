/*
 * Maps one entry to a sqlite-net table keyed by Id, which SQLite fills on insert; every other
 * column but IsMRPShown is text.
 */
using System;
using SQLite;
namespace CyleRa.Model.PowerGear.ACBModel
{
    public class DataBreaker
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Rating and BreakCap are strings, so as text "1000" sorts before "630"; parse them before
        /// comparing numerically.
        /// </summary>
        public string Rating { get; set; }
        public string Pole { get; set; }
        public string Version { get; set; }
        public string BreakCap { get; set; }
        public string Make { get; set; }
        public string Type { get; set; }
        public string Release { get; set; }
        public string Control_Voltage { get; set; }
        public string Frame { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
