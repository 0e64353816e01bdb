/*
 * Defines a sqlite-net row keyed by an auto-incremented Id; Poles is an integer column, while the
 * rating and MRP are stored as text.
 */
using SQLite;
namespace CyleRa.Model.FDP
{
    public class Isolators
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Isolators_Rating_A { get; set; }
        public string Family { get; set; }
        public int Poles { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
