/*
 * Defines a sqlite-net row type with an auto-incremented Id.
 */
using SQLite;
namespace CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel
{
    public class FrequencyAndTempratureModel
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Functions { get; set; }
        public string Voltage { get; set; }
        public string Output { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        /// <summary>
        /// DeepFamily sits after MRP in declaration order, which only sets column order when
        /// sqlite-net creates the table; reads match columns by name.
        /// </summary>
        public string DeepFamily { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
