/*
 * Describes one sqlite-net row keyed by an Id that SQLite assigns on insert.
 */
using SQLite;

namespace CyleRa.Model.PannelAcc_Model.Accessories
{
    public class MetalPlateModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string GeneralDescription { get; set; }
        /// <summary>
        /// Size is text, so comparing sizes numerically needs parsing first.
        /// </summary>
        public string Size { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
