/*
 * Holds one person's contact details and a visibility flag, with no logic.
 */
namespace CyleRa.View.ExpandableListView
{
    public class Person
    {
        public int id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string City { get; set; }
        public string MobileNo { get; set; }
        public bool IsVisible { get; set; }
    }
}
