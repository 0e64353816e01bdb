/*
 * Holds one entry as a sqlite-net row; every property except Id and IsMRPShown is text, and Id is
 * assigned by SQLite on insert.
 */
using SQLite;
namespace CyleRa.Model.FDP
{
    public class ModularContactor
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ModularContactorRating { get; set; }
        public string NumberOfNo_NCContacts { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
