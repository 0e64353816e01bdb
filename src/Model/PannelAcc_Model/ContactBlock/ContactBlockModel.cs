/*
 * Maps one entry to a sqlite-net row; Id is generated on insert, Family and Functions are text
 * columns, and IsMRPShown is saved as 0 or 1.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.ContactBlock
{
    public class ContactBlockModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Family { get; set; }
        public string Functions { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
