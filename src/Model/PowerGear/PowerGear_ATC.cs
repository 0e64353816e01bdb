/*
 * Describes one catalogue row persisted with sqlite-net; its voltage column is AuxiliaryVoltage,
 * whereas Changeover uses Auxillary_Voltage, so the column names differ between the two tables.
 */
using System;
using SQLite;

namespace CyleRa.Model.PowerGear
{
    public class PowerGear_ATC
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string CurrentRating { get; set; }
        public string AuxiliaryVoltage { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
