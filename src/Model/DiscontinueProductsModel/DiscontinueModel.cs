/*
 * sqlite-net row type linking a product group and a DiscountProduct to a SuggestedAltProduct,
 * under an auto-increment Id.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CyleRa.Model.DiscontinueProductsModel
{
   public class DiscontinueModel
    {
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }
        public string ProductGroup { get; set; }
        public string DiscountProduct { get; set; }
        public string SuggestedAltProduct { get; set; }
        /// <summary>
        /// This and the audit columns below are nullable, so rows may leave them empty.
        /// </summary>
        public int? Status { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }

    }
}
