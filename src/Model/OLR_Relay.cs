/*
 * Describes one catalogue row persisted with sqlite-net; unlike the sibling catalogue rows, it
 * carries Groups and Frames and keeps the ampere rating as text.
 */
using SQLite;

namespace CyleRa.Model
{
    public class OLR_Relay
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Groups { get; set; }
        public string SubFamily { get; set; }
        public string Frames { get; set; }
        public string Ampere_Rating { get; set; }
        public string CATNO { get; set; }
        public string MRP { get; set; }
        public string Description { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
