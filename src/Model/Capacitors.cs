/*
 * Describes one catalogue row persisted with sqlite-net, with family, voltage, rating and price
 * fields under an auto-incremented Id.
 */
using SQLite;

namespace CyleRa.Model
{
    public class Capacitors
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Family { get; set; }
        public string SubFamily { get; set; }
        public string Voltage { get; set; }
        /// <summary>
        /// A nullable double, so a missing rating is stored as NULL rather than zero.
        /// </summary>
        public double? RatingKVAr { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
