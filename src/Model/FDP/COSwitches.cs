/*
 * Maps one switch entry to a sqlite-net table row, with Id generated by the database on insert.
 */
using SQLite;
namespace CyleRa.Model.FDP
{
    public class COSwitches
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ChangeOverSwitcheRating { get; set; }
        /// <summary>
        /// Poles is an int, so it is stored as INTEGER and sorts numerically, unlike the text
        /// columns beside it.
        /// </summary>
        public int Poles { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
