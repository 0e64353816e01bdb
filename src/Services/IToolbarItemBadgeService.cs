/*
 * Declares setting a colored text badge on a page's toolbar item.
 */
using Xamarin.Forms;

namespace CyleRa.Services
{
    public interface IToolbarItemBadgeService
    {
        void SetBadge(Page page, ToolbarItem item, string value, Color backgroundColor, Color textColor);
    }
}
