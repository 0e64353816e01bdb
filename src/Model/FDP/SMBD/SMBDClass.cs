/*
 * Describes one row of a sqlite-net table, keyed by an Id that SQLite generates on insert.
 */
using SQLite;

namespace CyleRa.Model.FDP.SMBD
{
    public class SMBDClass
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string SMBDRating { get; set; }
        /// <summary>
        /// NoOf250AOutgoing and NoOf100AOutgoing are text, so adding them needs parsing first.
        /// </summary>
        public string NoOf250AOutgoing { get; set; }
        public string NoOf100AOutgoing { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
