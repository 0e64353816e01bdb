/*
 * Carries up to twelve generic fields for display, each spread across three parallel properties
 * with the same number: a value, a label and a visibility setting. Slot N is read as FieldNValue,
 * FieldNLabels and FieldNVisibility together. Nothing in the class ties these together, so callers
 * must keep the numbering aligned across all three groups.
 */
namespace CyleRa.Model
{
    public class Hierarchy
    {
        /// <summary>
        /// Values for slots 1 to 12; no defaults are set, so an unused slot is simply null.
        /// </summary>
        public string Field1Value { get; set; }
        public string Field2Value { get; set; }
        public string Field3Value { get; set; }

        public string Field4Value { get; set; }
        public string Field5Value { get; set; }

        public string Field6Value { get; set; }
        public string Field7Value { get; set; }

        public string Field8Value { get; set; }
        public string Field9Value { get; set; }

        public string Field10Value { get; set; }
        public string Field11Value { get; set; }
        public string Field12Value { get; set; }

        /// <summary>
        /// Label text for each slot, matched to its value by number, e.g. Field3Labels names
        /// Field3Value.
        /// </summary>
        public string Field1Labels { get; set; }
        public string Field2Labels { get; set; }
        public string Field3Labels { get; set; }
        public string Field4Labels { get; set; }
        public string Field5Labels { get; set; }
        public string Field6Labels { get; set; }
        public string Field7Labels { get; set; }
        public string Field8Labels { get; set; }
        public string Field9Labels { get; set; }
        public string Field10Labels { get; set; }
        public string Field11Labels { get; set; }

        public string Field12Labels { get; set; }

        /// <summary>
        /// Visibility is stored as a string here, not a bool, so whatever reads it has to parse or
        /// compare the text.
        /// </summary>
        public string Field1Visibility { get; set; }
        public string Field2Visibility { get; set; }
        public string Field3Visibility { get; set; }
        public string Field4Visibility { get; set; }
        public string Field5Visibility { get; set; }
        public string Field6Visibility { get; set; }
        public string Field7Visibility { get; set; }
        public string Field8Visibility { get; set; }
        public string Field9Visibility { get; set; }
        public string Field10Visibility { get; set; }
        public string Field11Visibility { get; set; }

        public string Field12Visibility { get; set; }

    }
}
