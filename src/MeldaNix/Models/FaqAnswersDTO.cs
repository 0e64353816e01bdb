/*
 * One answer to an FAQ question; the question view model deserialises lists of these from stored
 * JSON text.
 */
using MeldaNix.CommonUtility;

namespace MeldaNix.Models
{
    public class FaqAnswersDTO:BaseModel
    {
        public int? FaqAnsID { get; set; }
        public int MobileAppID { get; set; }
        public string FaqName { get; set; }
        public string FaqAnswerDescription { get; set; }
        public int? FaqQuestionID { get; set; }
    }
}
