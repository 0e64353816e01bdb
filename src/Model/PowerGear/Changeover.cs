/*
 * Describes one catalogue row persisted with sqlite-net, with product, version, current rating and
 * auxiliary voltage all stored as text alongside the price and its IsMRPShown flag.
 */
using System;
using SQLite;

namespace CyleRa.Model.PowerGear
{
    public class Changeover
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string CurrentRating { get; set; }
        public string Auxillary_Voltage { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
