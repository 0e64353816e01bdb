/*
 * Describes one relay catalogue row persisted with sqlite-net. It has more selection attributes
 * than the other catalogue rows: type, protections, phase, communication, display, auxiliary
 * supply, current rating and output contacts, all stored as text.
 */
using System;
using SQLite;

namespace CyleRa.Model.RelaysModel
{
    public class Relays_PRModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id  { get; set; }
        public string Type { get; set; }
        public string Protections { get; set; }
        public string Phase { get; set; }
        public string Communication { get; set; }
        public string Display { get; set; }
        public string AuxiliarySupply  { get; set; }
        public string CurrentRating { get; set; }
        public string OutputContacts { get; set; }
        public string Product { get; set; }
        public string CATNO { get; set; }
        public string MRP { get; set; }
        public string Description { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
