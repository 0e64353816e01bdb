/*
 * Describes one catalogue row persisted with sqlite-net, with family, coil voltage, rating and
 * price fields under an auto-incremented Id.
 */
using SQLite;

namespace CyleRa.Model
{
    public class CapacitorDutyContactor
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Family { get; set; }
        public string SubFamily { get; set; }
        public string Coil_Voltage { get; set; }
        /// <summary>
        /// A nullable double and the only numeric attribute here; coil voltage and price stay text.
        /// </summary>
        public double? RatingKVAr { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
