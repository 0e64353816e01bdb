/*
 * Stores one entry as a sqlite-net row keyed by an auto-incremented Id.
 */
using System;
using SQLite;

namespace CyleRa.Model.PowerGear
{
    public class SwitchDisconnectModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string CurrentRating { get; set; }
        /// <summary>
        /// NoOfPoles is text here, so it compares as characters and must be parsed before numeric
        /// use.
        /// </summary>
        public string NoOfPoles { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
