/*
 * Stores one entry as a sqlite-net row keyed by an auto-incremented Id.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.Buzzer
{
    public class BuzzerModel
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Voltage { get; set; }
        public string Square_Round { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        /// <summary>
        /// ProductFamily is declared after MRP, but sqlite-net matches columns by name when
        /// reading, so declaration order does not affect loads.
        /// </summary>
        public string ProductFamily { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
