/*
 * Carries one recent item for display as five labelled fields plus an action string, each field
 * paired with a label and a bool visibility flag.
 */
using System;

namespace CyleRa.Model
{
    public class RecentSharedItemModel
    {
        public string primaryField1Value { get; set; }
        public string Field2Value { get; set; }

        public string Field3Value { get; set; }

        public string Field4Value { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset value defaults to DateTime.MinValue.
        /// </summary>
        public DateTime DatetimeField5Value { get; set; }

        public string ActionField6Value { get; set; }


        public string primaryField1Label { get; set; }
        public string Field2Label { get; set; }
        public string Field3Label { get; set; }
        public string Field4Label { get; set; }
        public string DatetimeField5Label { get; set; }
        public bool primaryField1Visibiltiy { get; set; }
        public bool Field2Visibility { get; set; }
        public bool Field3Visibility { get; set; }
        public bool Field4Visibility { get; set; }
        public bool DatetimeField5Visibiltiy { get; set; }
    }
}
