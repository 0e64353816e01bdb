/*
 * Describes one offer image stored through sqlite-net, with a name, a path, a string image field
 * and a byte array, plus creator, updater, date and status fields.
 */
using SQLite;
using System;

namespace CyleRa.Model
{
    public class OffersImageModel
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string OffersImageName { get; set; }
        public string OffersImagePath { get; set; }
        public string OffersImage { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// OfferImage (bytes) differs from OffersImage (string) by one letter; they are separate
        /// columns.
        /// </summary>
        public byte[] OfferImage { get; set; }

        public int MobileAppID { get; set; }
    }
}
