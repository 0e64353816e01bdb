/*
 * Holds a list of people and expands whichever one is selected. Setting Selectedperson to a new
 * value hides the previous person's entry and shows the new one, by finding the matching list item
 * by id and setting its IsVisible. PreviousSelectedPerson remembers the last selection between
 * changes.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace CyleRa.View.ExpandableListView
{
    public class ListViewPageModel
    {
        public ObservableCollection<Person> PersonList { get; set; }
        private Person PreviousSelectedPerson { get; set; }
        private Person _selectedPerson { get; set; }
        public Person Selectedperson
        {
            get
            {
                return _selectedPerson;
            }
            set
            {
                // Assigning the same person again changes nothing, so it does not re-toggle the
                // entry.
                if (_selectedPerson != value)
                {
                    _selectedPerson = value;
                    ExpandorCollapseSelectedItem();
                }
            }
        }

        private void ExpandorCollapseSelectedItem()
        {
            if (PreviousSelectedPerson != null)
            {
                // Matching by id updates the instance held in PersonList, even if the selected
                // object is a different instance with the same id.
                PersonList.Where(t => t.id == PreviousSelectedPerson.id).FirstOrDefault().IsVisible = false;
            }
            if (Selectedperson != null)
            {
                PersonList.Where(t => t.id == Selectedperson.id).FirstOrDefault().IsVisible = true;
            }
            // This is recorded after both updates, so the next change collapses this entry.
            // Selecting null collapses the previous entry and clears this record.
            PreviousSelectedPerson = Selectedperson;
        }
        public ListViewPageModel()
        {

            PersonList= new ObservableCollection<Person>()
            {
                new Person(){id=1,FirstName="John",LastName="Doe",City="Sampletown",MobileNo="5550100100" },
                new Person(){id=2,FirstName="Jane",LastName="Roe",City="Othertown",MobileNo="5550100100" },
                };


        }
    }
}
