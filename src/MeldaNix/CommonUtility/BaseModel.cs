/*
 * Shared audit fields for stored and sent models: who created and last updated a record, when, and
 * a status number.
 */
using System;

namespace MeldaNix.CommonUtility
{
    public class BaseModel
    {
        public int? CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public int? Status { get; set; }
    }
}
