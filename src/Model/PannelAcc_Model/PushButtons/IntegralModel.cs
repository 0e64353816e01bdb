/*
 * Maps one entry to a sqlite-net row keyed by an auto-incremented Id; besides the text descriptors
 * it carries CA, Number and the int T.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.PushButtons
{
    public class IntegralModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Product { get; set; }
        public string Family { get; set; }
        public string Illuminated_NonIlluminated { get; set; }
        public string Head { get; set; }
        public string Handle { get; set; }
        public string Color { get; set; }
        public string ContactArrangement { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string CA { get; set; }
        /// <summary>
        /// T is an int, so a new instance stores 0 unless it is set before insert.
        /// </summary>
        public int T { get; set; }
        public string Number { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
