/*
 * Shows a menu page beside a detail page. Selecting a menu item creates a page of that item's
 * type, shows it in a new navigation stack and closes the menu.
 */
using System;
using Xamarin.Forms;

namespace CyleRa.View.HomePage
{
    public class MasterHomePage : MasterDetailPage
    {
        MasterHomePageMaster masterPage = new MasterHomePageMaster();

        public MasterHomePage()
        {
            Master = masterPage;
            Detail = new NavigationPage(new MasterHomePageDetail());
            masterPage.ListView.ItemSelected += ListView_ItemSelected;
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MasterHomePageMenuItem;
            if (item == null)
                return;

            var page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = item.Title;
            Detail = new NavigationPage(page);
            IsPresented = false;
            // Clearing the selection lets the same item be chosen again. The null selection event
            // this raises returns early above.
            masterPage.ListView.SelectedItem = null;
        }
    }
}
