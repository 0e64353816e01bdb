/*
 * Stores one accessory entry as a sqlite-net row; Id is the auto-incremented key and every other
 * column but IsMRPShown is text.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.Accessories
{
    public class LensCapModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string GeneralDescription { get; set; }
        public string Color { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
