/*
 * Describes one catalogue row persisted with sqlite-net, adding fuse type and pole count to
 * product, version and current rating, all kept as text, the pole count included.
 */
using SQLite;
using System;

namespace CyleRa.Model.PowerGear
{
    public class SDF
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string Current_Rating { get; set; }
        public string Type_of_Fuse { get; set; }
        public string No_of_Poles { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
