/*
 * Shapes one sub-catalogue item for display, pairing its name, image byte array and priority with
 * frame colour and size strings and its family and sub-family names.
 */
namespace CyleRa.Model
{
    public class MySubCatalogView
    {
        public int Id { get; set; }
        public string SubItemName { get; set; }
        public byte[] SubItemImageURL { get; set; }
        public int SubItemPriority { get; set; }
        public string SubExtFrameColour { get; set; }
        public string SubExtFrameHeight { get; set; }
        public string SubMidStackColour { get; set; }
        public string SubMidFrameSize { get; set; }
        public string SubInternalFrameWidth { get; set; }
        public string SubFamilyName { get; set; }
        public string FamilyName { get; set; }
    }
}
