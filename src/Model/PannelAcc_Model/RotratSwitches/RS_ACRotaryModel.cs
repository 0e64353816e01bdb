/*
 * Describes one sqlite-net row with an auto-incremented Id; its properties are the same as
 * PanelAcc_LoadSwitch, yet each class gets its own table, so rows saved through one are not read
 * through the other.
 */
using System;
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.RotratSwitches
{
    public class RS_ACRotaryModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string RotarySwitch { get; set; }
        public string Functions { get; set; }
        public string ProgrameeCode { get; set; }
        /// <summary>
        /// CurrentInA is text, so ordered as text "100" sorts before "25".
        /// </summary>
        public string CurrentInA { get; set; }
        public string Type { get; set; }
        public string Mounting { get; set; }
        public string Knob { get; set; }
        public string Color { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
