/*
 * Stores one sqlite-net row keyed by an auto-incremented Id, with Make, Acc and Specs as text
 * columns beside CATNO, MRP and IsMRPShown.
 */
using SQLite;
namespace CyleRa.Model.PowerGear.ACBModel
{
    public class DataAcc
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Make { get; set; }
        public string Acc { get; set; }
        public string Specs { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown{ get; set; }
        public string Features { get; set; }
    }
}
