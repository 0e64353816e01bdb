/*
 * sqlite-net row type keyed by an auto-increment Id. Groups, Auxiliary_Contact, AC_DC,
 * Coil_Voltage and SubFamily are text, plus CATNO, description, MRP, features and an IsMRPShown
 * flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.ControlGear
{
    public class ControlContactors
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Groups { get; set; }

        public string Auxiliary_Contact { get; set; }

        public string AC_DC { get; set; }

        public string Coil_Voltage { get; set; }


        public string SubFamily { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }
    }
}
