/*
 * sqlite-net row type keyed by an auto-increment Id. It has a numeric Ampere_Rating, text columns
 * Groups, Poles, AC_DC, Coil_Voltage, AuxContacts and SubFamily, then description, CATNO, MRP,
 * features and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.ControlGear
{
    public class PowerContactors
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Groups { get; set; }

        public string Poles { get; set; }

        /// <summary>
        /// Nullable double, so missing ratings are stored as null and present ones sort
        /// numerically.
        /// </summary>
        public double? Ampere_Rating { get; set; }

        public string AC_DC { get; set; }

        public string Coil_Voltage { get; set; }

        public string AuxContacts { get; set; }

        public string SubFamily { get; set; }

        public string Description { get; set; }

        public string CATNO { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }

       

    }
}
