/*
 * Maps one entry to a sqlite-net row keyed by an auto-incremented Id.
 */
using SQLite;

namespace CyleRa.Model.FDP
{
    public class MCB
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string MCB_Rating_A { get; set; }
        /// <summary>
        /// Poles is text here, unlike the int Poles columns elsewhere, so comparing or summing it
        /// needs parsing first.
        /// </summary>
        public string Poles { get; set; }
        public string Curve { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
