/*
 * sqlite-net row type keyed by an auto-increment Id. It holds SCPD, Curve, Pole and Rating as
 * text, alongside CATNO, description, MRP, features and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
   public class SCPDModel
    {
        /// <summary>
        /// Attribute order has no effect; this is the same key setup as [PrimaryKey,
        /// AutoIncrement].
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        public string SCPD { get; set; }

        public string Curve { get; set; }

        public string Pole { get; set; }

        public string Rating { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }
    }
}
