/*
 * Maps one entry to a sqlite-net table whose auto-incremented Id is its key; Poles is kept as an
 * integer while CurrentRating and MRP stay text.
 */
using SQLite;

namespace CyleRa.Model.FDP
{
    public class FDP_MCCB
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string MCCBType { get; set; }
        public string CurrentRating { get; set; }
        public int Poles { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
