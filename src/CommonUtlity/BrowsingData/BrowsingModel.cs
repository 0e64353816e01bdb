/*
 * SQLite row for one catalog browsing event: the family, subfamily and item viewed, who viewed it,
 * on what device, and whether the row has been uploaded yet.
 */
using SQLite;
using System;

namespace CyleRa.CommonUtlity.BrowsingData
{
    public class BrowsingModel
    {
        /// <summary>
        /// SQLite assigns Id on insert, so new rows leave it at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string FamilyName { get; set; }
        public string SubFamilyName { get; set; }
        public string SubFamilyChildName { get; set; }
        public DateTime BrowsingDate { get; set; }
        public string CATNO { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public bool Status { get; set; }
        public bool IsSavedToServer { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceName { get; set; }
        public string Platform { get; set; }
        public string DeviceType { get; set; }
        public int Count { get; set; }
    }
}
