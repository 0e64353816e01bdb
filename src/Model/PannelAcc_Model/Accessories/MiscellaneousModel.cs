/*
 * Holds a sqlite-net row with an auto-incremented Id, the IsMRPShown flag, and text columns for
 * GeneralDescription, Description, CATNO, MRP and Features.
 */
using SQLite;
namespace CyleRa.Model.PannelAcc_Model.Accessories
{
    public class MiscellaneousModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string GeneralDescription { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
