/*
 * Describes one catalogue row persisted with sqlite-net; Steps, like the price, is kept as text
 * rather than as a number.
 */
using SQLite;

namespace CyleRa.Model
{
    public class APFC_Relay
    {
        /// <summary>
        /// sqlite-net fills Id from the new row id after each insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Family { get; set; }
        public string SubFamily { get; set; }
        public string Steps { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
