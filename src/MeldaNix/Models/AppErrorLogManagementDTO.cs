/*
 * One application error record, which is either posted to the error web service or inserted into
 * the local SQLite table. It inherits the creator, updater, timestamp and status fields from
 * BaseModel.
 */
using SQLite;
using MeldaNix.CommonUtility;

namespace MeldaNix.Models
{
    public class AppErrorLogManagementDTO : BaseModel
    {
        public int ID { get; set; }
        public int AppLogID { get; set; }
        public string LogName { get; set; }
        public string MobileCompanyName { get; set; }
        public string MobileModelNumber { get; set; }

        public int? UserID { get; set; }
        public string MobileNumber { get; set; }
        /// <summary>
        /// The view model fills this with the device platform name as text, not a network address.
        /// </summary>
        public string MachineIPAddress { get; set; }
        public string StackTrackMessage { get; set; }
        public string StackTrackError { get; set; }
        public string InnerException { get; set; }
        public string MethodNameAndAction { get; set; }

        public int? MobileAppID { get; set; }
        public decimal? AppCrashedMobileCompanyCount { get; set; }
        public bool IsUpdated { get; set; }
    }
}
