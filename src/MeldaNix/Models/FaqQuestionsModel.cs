/*
 * Represents one FAQ question as an observable collection of its answer items, so a grouped list
 * can bind to the question header and its answers together. The Expanded flag drives a derived
 * icon file name. Each change to it is raised both on the class's own PropertyChanged event and on
 * the collection's inherited property notification.
 */
using SQLite;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MeldaNix.Models
{
    public class FaqQuestionsModel : ObservableCollection<FaqAnswersDTO>
    {
        /// <summary>
        /// sqlite-net maps ID to an auto-incrementing primary key stored in a column named "_ID".
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("_ID")]
        public int ID { get; set; }
        public int FaqQuestionID { get; set; }

        public string FaqQuestionName { get; set; }
        public string FaqQuestionDescription { get; set; }
        /// <summary>
        /// This list is separate from the items the collection itself holds, and nothing here
        /// copies one into the other.
        /// </summary>
        public List<FaqAnswersDTO> lstFaqAnswersModel { get; set; }
        private bool _expanded;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Built from the description alone, so a description of "Reset" gives "Ques: Reset". It is
        /// read-only and raises no change notification.
        /// </summary>
        public string QuestionTitleWithItemCount { get { return string.Format("Ques: {0}", FaqQuestionDescription); } }

        public FaqQuestionsModel(int FaqQuestionID, string questionTitle, string faqQuestionDescription, bool expanded)
        {
            this.FaqQuestionID = FaqQuestionID;
            this.FaqQuestionName = questionTitle;
            this.FaqQuestionDescription = faqQuestionDescription;
            // Assigned through the property, so passing true raises Expanded and StateIcon.
            // Passing false matches the field's default, so no event is raised.
            this.Expanded = expanded;
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded != value)
                {
                    _expanded = value;
                    OnPropertyChanged("Expanded");
                    // StateIcon is computed from Expanded, so it must be announced here too, or a
                    // bound icon would keep showing the old image.
                    OnPropertyChanged("StateIcon");
                }
            }
        }

        public string StateIcon
        {
            get
            {
                if (!Expanded)
                {
                    return "collapsed.png";
                }
                return "expanded.png";
            }
        }

        public int QuestionCount { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var propChanged = PropertyChanged;
            if (propChanged != null)
                propChanged(this, new PropertyChangedEventArgs(propertyName));
            // Also raises the inherited collection event, because listeners that subscribe through
            // INotifyPropertyChanged on ObservableCollection receive that event rather than the
            // public one declared above.
            base.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }


    }
}
