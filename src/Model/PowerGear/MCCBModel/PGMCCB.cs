/*
 * Describes one sqlite-net row with an auto-incremented Id; all other columns except IsMRPShown
 * are text.
 */
using SQLite;
namespace CyleRa.Model.PowerGear.MCCBModel
{
    public class PGMCCB
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string CurrentRating { get; set; }
        public string Poles { get; set; }
        public string ICU { get; set; }
        public string ICS { get; set; }
        public string Release { get; set; }
        /// <summary>
        /// Concate holds whatever value is assigned; this class does not build it from the other
        /// columns.
        /// </summary>
        public string Concate { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
