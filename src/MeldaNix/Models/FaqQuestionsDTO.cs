/*
 * One FAQ question row in the local SQLite table, which holds its answers both as objects and as
 * JSON text.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;
using MeldaNix.CommonUtility;

namespace MeldaNix.Models
{
    public class FaqQuestionsDTO:BaseModel
    {
        /// <summary>
        /// The local row key, assigned by SQLite; FaqQuestionID is the separate identifier that the
        /// view model matches on.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int ID { get; set; }
        public int FaqQuestionID { get; set; }
        public string FaqQuestionName { get; set; }
        public string FaqQuestionDescription { get; set; }
        /// <summary>
        /// The view model writes JSON into faqAnswersDTO itself before inserting, and reads it back
        /// when this list is null.
        /// </summary>
        [TextBlob(nameof(faqAnswersDTO))]
        public List<FaqAnswersDTO> lstFaqAnswersDTO { get; set; }
        public string faqAnswersDTO { get; set; }
        [TextBlob(nameof(objFaqAnswersDTOText))]
        public FaqAnswersDTO objFaqAnswersDTO { get; set; }
        public string objFaqAnswersDTOText { get; set; }
        public bool IsUpdated { get; set; }
    }
}
