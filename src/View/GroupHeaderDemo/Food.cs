/*
 * Plain data holder for a food entry's name, description and icon.
 */
namespace CyleRa.View.GroupHeaderDemo
{
    public class Food
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
    }
}
