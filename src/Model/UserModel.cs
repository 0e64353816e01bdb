/*
 * Holds one user's account details in a sqlite-net table, with contact data, verification codes
 * and flags, a login token, segment settings and audit fields.
 */
using SQLite;
using System;

namespace CyleRa.Model
{
    public class UserModel
    {
        /// <summary>
        /// The key is stored in a column named _ID, so raw SQL must use that name instead of ID.
        /// </summary>
        [Column("_ID"), PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// UserID is separate from the local key ID and may be null.
        /// </summary>
        public int? UserID { get; set; }
        public string Name { get; set; }
        public string MobileNumber { get; set; }
        public string EmailID { get; set; }
        public string CompanyName { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string Location { get; set; }
        public string Address { get; set; }
        public string EmailVerificationCode { get; set; }
        public string MobileVerificationCode { get; set; }
        /// <summary>
        /// Verification states are nullable ints rather than bools, so null, zero and other values
        /// can all occur.
        /// </summary>
        public int? IsEmailVerified { get; set; }
        public int? IsPhoneNumberVerified { get; set; }
        public string LoginToken { get; set; }

        #region Segment-Config
        public string SegmentID { get; set; }
        public string SegmentName { get; set; }
        #endregion

        /// <summary>
        /// These two are plain ints, so they default to zero when not set.
        /// </summary>
        public int ISEmailAlreadyExist { get; set; }

        public int ISMobileAlreadyExist { get; set; }

        public bool IsUserUpdated { get; set; }

        public int? CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public int? Status { get; set; }
        public string MobileUniqueID { get; set; }

        public int? IsContainerLoggedIN { get; set; }
    }
}
