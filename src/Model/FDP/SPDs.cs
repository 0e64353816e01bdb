/*
 * Maps one entry to a sqlite-net row whose Id is generated on insert.
 */
using SQLite;
namespace CyleRa.Model.FDP
{
    public class SPDs
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string SPDType { get; set; }
        public string Poles { get; set; }
        /// <summary>
        /// MAXDischargeCurrent_kA is text, so sorting by it follows character order: "100" comes
        /// before "20".
        /// </summary>
        public string MAXDischargeCurrent_kA { get; set; }
        public string Family { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public string Features { get; set; }
        public bool IsMRPShown { get; set; }
    }
}
