/*
 * Describes one sqlite-net row keyed by an auto-incremented Id; its columns match RS_ACRotaryModel
 * property for property, but sqlite-net names each table after its class, so the two sets of rows
 * are stored apart.
 */
using System;
using SQLite;
namespace CyleRa.Model.PannelAcc_Model.LoadSwitchesModel
{
    public class PanelAcc_LoadSwitch
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string RotarySwitch { get; set; }
        public string Functions { get; set; }
        public string ProgrameeCode { get; set; }
        /// <summary>
        /// CurrentInA is text, so ordering by it compares characters rather than amounts.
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
