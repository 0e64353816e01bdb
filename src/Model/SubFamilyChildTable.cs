/*
 * Describes one sub-family child stored with sqlite-net, linked to its parents by FamilyName and
 * SubFamilyName text, and holding image text and byte fields.
 */
using SQLite;

namespace CyleRa.Model
{
    public class SubFamilyChildTable
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string FamilyName { get; set; }
        public string SubFamilyName { get; set; }
        public string SubFamilyChildName { get; set; }
        public string SubFamilyChildImageURL { get; set; }
        public byte[] SubFamilyChildImagURLInByte { get; set; }
        public int Priority { get; set; }
        public string ReferenceTableName { get; set; }
    }
}
