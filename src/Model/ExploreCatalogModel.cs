/*
 * Pairs a name with raw icon image bytes and declares no table key.
 */
namespace CyleRa.Model
{
    public class ExploreCatalogModel
    {
        public byte[] ImageIconSource { get; set; }
        public string Name { get; set; }
    }
}
