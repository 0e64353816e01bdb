/*
 * Describes one catalogue row persisted with sqlite-net, with product, version and current rating
 * but no voltage or fuse fields; every value except the key and IsMRPShown is text.
 */
using SQLite;
using System;

namespace CyleRa.Model.PowerGear
{
    public class SparesAccModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string CurrentRating { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
