/*
 * Describes one wire accessories catalogue row persisted with sqlite-net, carrying Groups, product
 * line colour and product type, with the price stored as text.
 */
using SQLite;

namespace CyleRa.Model.WireAccessories
{
    public class WireAccessoriesData
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Groups { get; set; }
        public string ProductLineColor { get; set; }
        public string ProductType { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
