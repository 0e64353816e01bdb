/*
 * Defines a sqlite-net row type whose Id is the key SQLite fills on insert.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.Indicatinglamps
{
    public class LEDIntrigatorModel
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        /// <summary>
        /// Diameter and Voltage are text, so numeric filtering must parse them; compared as text,
        /// "8" orders after "22".
        /// </summary>
        public string Diameter { get; set; }
        public string Voltage { get; set; }
        public string Color { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
