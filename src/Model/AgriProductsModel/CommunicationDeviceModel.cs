/*
 * sqlite-net row type for a communication device entry, keyed by an auto-increment Id. Product,
 * region, CATNO, description, MRP and features are text, with an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
   public class CommunicationDeviceModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Product { get; set; }

        public string Region { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }

    }
}
