/*
 * Describes one sqlite-net row keyed by an Id that SQLite fills on insert.
 */
using SQLite;
namespace CyleRa.Model.PannelAcc_Model.RotratSwitches
{
    public class RS_DCRotaryModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Functions { get; set; }
        /// <summary>
        /// Spelled ProgrammeCode here, so the column name differs from the ProgrameeCode column of
        /// the AC rotary row and queries must use this spelling.
        /// </summary>
        public string ProgrammeCode { get; set; }
        public string Currents { get; set; }
        public string Voltage { get; set; }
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
