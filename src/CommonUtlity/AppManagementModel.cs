/*
 * Holds one app's record for the SQLite table and for data binding: its identity, name and
 * package, icon and splash images as paths or raw bytes, install and update flags, and a selection
 * flag.
 */
using System;
using SQLite;

namespace CyleRa.CommonUtlity
{
    public class AppManagementModel
    {
        /// <summary>
        /// SQLite generates the key on insert and stores it in a column named _ID.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        [Column("_ID")]
        public int ID { get; set; }
        public int MobileAppID { get; set; }
        public string AppName { get; set; }
        public string AppIconPath { get; set; }
        public Byte[] AppIconByteData { get; set; }
        public Byte[] SplashScreenImageByteData { get; set; }
        public string SplashScreenImagePath { get; set; }
        public string SplashScreenTagLine { get; set; }
        public string AppPackageName { get; set; }
        public Boolean IsAppUpdated { get; set; }
        public int? IsAlreadyExists { get; set; }
        public Boolean IsAppInstalled { get; set; }
        public string AppDetails { get; set; }

        /// <summary>
        /// Read-only label derived from IsAppInstalled: "Open" when installed, otherwise "Install".
        /// </summary>
        public string IsAppInstalledStatusBindingtext
        {
            get
            {
                if (IsAppInstalled == true)
                {
                    return "Open";
                }
                else
                {
                    return "Install";
                }
            }
        }
        public int? IsCurrentAppIsContiner { get; set; }
       public bool IsChecked { get; set; }
    }
}
