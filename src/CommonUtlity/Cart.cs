/*
 * SQLite row for one cart line: product identity and price text, the quantity, the project and
 * section it is filed under, the owning user, and whether it has been sent to the server.
 */
using SQLite;
using System;

namespace CyleRa.CommonUtlity
{
    public class Cart
    {
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }
        public string CATNO { get; set; }
        public string MRP { get; set; }
        public string Family { get; set; }
        public string SubFamily { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public string ProjectName { get; set; }
        public string SectionName { get; set; }
        public DateTime ItemAddedDate { get; set; }
        public bool status { get; set; }
        /// <summary>
        /// This is nullable, so a row with no discount stores null rather than zero.
        /// </summary>
        public double? DiscountPercentage { get; set; }
        public int? UserId { get; set; }
        public string UserName { get; set; }
        public string Features { get; set; }
        public bool IsSavedToServer { get; set; }
        public int? ProjectNameCount { get; set; }
        public int? SectionNameCount { get; set; }
    }
}
