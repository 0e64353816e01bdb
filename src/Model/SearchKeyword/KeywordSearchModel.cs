/*
 * Links one keyword to a family, sub-family and sub-family child in a sqlite-net table keyed by an
 * auto-incremented Id.
 */
using SQLite;

namespace CyleRa.Model.SearchKeyword
{
    public class KeywordSearchModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Family { get; set; }

        public string SubFamily { get; set; }

        public string SubFamilyChild { get; set; }

        public string KeyWord { get; set; }
    }
}
