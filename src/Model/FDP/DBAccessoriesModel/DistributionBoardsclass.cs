/*
 * sqlite-net row type keyed by an auto-increment Id. DBType, IP, Way, Incoming_Ratingmodules and
 * Family are text columns, alongside CATNO, description, MRP, features and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.FDP.DBAccessoriesModel
{
    public class DistributionBoardsclass
    {
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        public string DBType { get; set; }

        public string IP { get; set; }

        public string Way { get; set; }

        public string Incoming_Ratingmodules { get; set; }

        public string Family { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }
    }
}
