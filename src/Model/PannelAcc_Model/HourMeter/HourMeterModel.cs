/*
 * Stores one row of a sqlite-net table keyed by an auto-incremented Id; every other property
 * except the IsMRPShown flag is a string, so Voltage and MRP are stored as text and need parsing
 * for arithmetic.
 */
using SQLite;
namespace CyleRa.Model.PannelAcc_Model.HourMeter
{
   public class HourMeterModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ProductFamily  { get; set; }
        public string Functions  { get; set; }
        public string Bezel  { get; set; }
        public string Voltage  { get; set; }
        public string CATNO  { get; set; }
        public string Description  { get; set; }
        public string MRP  { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features  { get; set; }
    }
}
