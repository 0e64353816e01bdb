/*
 * Describes one menu entry: its id, title, icon and the page type it links to.
 */
using System;

namespace CyleRa.View.HomePage
{
    public class MasterHomePageMenuItem
    {
        public MasterHomePageMenuItem()
        {
            // Object initializers run after this constructor, so a TargetType given there replaces
            // this default.
            TargetType = typeof(MasterHomePageDetail);
        }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }

        public Type TargetType { get; set; }

    }
}
