/*
 * Describes one sqlite-net row keyed by an auto-incremented Id; apart from Id and the IsMRPShown
 * flag, every column, including both NoOf columns and MRP, is stored as text.
 */
using System;
using SQLite;
namespace CyleRa.Model.FDP.SMBD
{
    public class SMDBAccessories
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        public string SMDBRating_A { get; set; }
        public string NoOf250AOutgoing { get; set; }
        public string NoOf100AOutgoing { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
