/*
 * Holds one banner stored locally through sqlite-net, with both a path string and the raw image
 * bytes in BannerImage, plus integer and boolean status flags.
 */
using SQLite;

namespace CyleRa.Model
{
    public class BannerModel
    {
        /// <summary>
        /// ID is the local key; BannerImageID is a separate nullable field, so the two need not
        /// match.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public int? MobileAppID { get; set; }
        public int? BannerImageID { get; set; }
        public string BannerImageTitle { get; set; }
        public string BannerImagePath { get; set; }
        public string BannerImageRedirectionUrl { get; set; }
        public byte[] BannerImage { get; set; }
        /// <summary>
        /// A nullable int rather than a bool, so it can also be left unset.
        /// </summary>
        public int? IsAlreadyExists { get; set; }
        public bool IsUpdated { get; set; }

        public int? IsBannerImageLive { get; set; }

    }
}
