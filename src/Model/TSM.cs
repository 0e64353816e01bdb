/*
 * Has the same columns as Capacitors, but as a separate class its rows are kept by sqlite-net in a
 * table of their own.
 */
using SQLite;

namespace CyleRa.Model
{
    public class TSM
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Family { get; set; }
        public string SubFamily { get; set; }
        public string Voltage { get; set; }
        public double? RatingKVAr { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
