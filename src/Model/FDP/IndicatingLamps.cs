/*
 * Stores one lamp entry as a sqlite-net row; each public property is a column, and Id is generated
 * on insert.
 */
using SQLite;

namespace CyleRa.Model.FDP
{
    public class IndicatingLamps
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Color { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
