/*
 * Describes a sqlite-net row with an auto-incremented Id; ProductFamily, Functions, DeepFamily,
 * TimingRange and Output are text columns, and IsMRPShown is stored as integer 0 or 1.
 */
using SQLite;
namespace CyleRa.Model.PannelAcc_Model.Timers
{
    public class TimersModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ProductFamily { get; set; }
        public string Functions { get; set; }
        public string DeepFamily { get; set; }
        public string TimingRange { get; set; }
        public string Output { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
