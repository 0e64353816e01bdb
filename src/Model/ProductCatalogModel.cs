/*
 * Defines three catalogue shapes: ProductFamily and ProductSubFamily are sqlite-net tables, while
 * CatalogueView has no key attribute and serves as a display model. Sub-families point back to a
 * family only by matching FamilyName text.
 */
using SQLite;

namespace CyleRa.Model
{
    public class ProductFamily
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string FamilyName { get; set; }
        /// <summary>
        /// Despite its name this is a string; the byte form is kept separately in
        /// FamilyImagURLBytesData.
        /// </summary>
        public string FamilyImagURL { get; set; }
        public int FamilyPriority { get; set; }
        public byte[] FamilyImagURLBytesData { get; set; }
    }

    public class CatalogueView
    {
        public int id { get; set; }
        public string ItemName { get; set; }
        public byte[] ItemImageURL { get; set; }
        public int ItemPriority { get; set; }
        public string ExtFrameColour { get; set; }
        public string ExtFrameHeight { get; set; }
        public string MidStackColour { get; set; }
        public string MidFrameSize { get; set; }
        public string InternalFrameWidth { get; set; }
        public string SubFamilyName { get; set; }

        public string FamilyName { get; set; }
    }

    public class ProductSubFamily
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        /// <summary>
        /// The link to the parent family is this text alone, with no foreign key, so renaming a
        /// family leaves its sub-families unmatched.
        /// </summary>
        public string FamilyName { get; set; }
        public string SubFamilyName { get; set; }
        public string SubFamilyImagURL { get; set; }
        public byte[] SubFamilyImagURLInByte { get; set; }
        public int SubFamilyPriority { get; set; }
        public string ReferenceTableName { get; set; }

    }
}
