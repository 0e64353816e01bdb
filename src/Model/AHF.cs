/*
 * Describes one catalogue row stored through sqlite-net, which by default maps the class to a
 * table of the same name.
 */
using SQLite;

namespace CyleRa.Model
{
    public class AHF
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Family { get; set; }
        public string SubFamily { get; set; }
        /// <summary>
        /// Nullable, so a row with no rating stores NULL rather than zero.
        /// </summary>
        public double? Rating_A { get; set; }
        public string Wattage { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
