/*
 * Stores sync details for a family, sub-family and child: a table name, item count, status and
 * audit dates.
 */
using SQLite;
using System;

namespace CyleRa.Model.SyncDataModel
{
	public class SyncDataFromDBModel
	{
        /// <summary>
        /// ID is not auto-incremented, so the caller must set it; a plain Insert with an existing
        /// ID fails the unique and primary key constraints.
        /// </summary>
        [Unique, PrimaryKey]
        public int ID { set; get; }

        public string FamilyName { get; set; }

        public string SubFamilyName { get; set; }

        public string SubFamilyChildName { get; set; }

        public DateTime UpdatedDate  { get; set; }

        public int? ItemCount { set; get; }

        public DateTime CreatedDate { set; get; }

        public int? CreatedBy { set; get; }

        public int? UpdatedBy { set; get; }

        public int? Status { set; get; }

        public string SyncTableName { set; get; }
    }
}
