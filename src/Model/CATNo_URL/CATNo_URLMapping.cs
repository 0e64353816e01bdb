/*
 * sqlite-net row pairing a CATNO text with a URL text under an auto-increment Id.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CyleRa.Model.CATNo_URL
{
    public class CATNo_URLMapping
    {
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        public string CATNO { get; set; }

        public string URL { get; set; }
    }
}
