/*
 * Stores one entry as a sqlite-net row with an auto-incremented Id.
 */
using SQLite;
namespace CyleRa.Model.PannelAcc_Model.PushButtonStation
{
   public class PushButtonStationModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ProductFamily { get; set; }
        public string Series { get; set; }
        /// <summary>
        /// Stations_Holes is text, so any count in it must be parsed before arithmetic.
        /// </summary>
        public string Stations_Holes { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
