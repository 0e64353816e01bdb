/*
 * Builds the child items of one sub-family and shows them in a pop-up over the catalog page.
 * FillSubFamilyChildItems reads every child row from the SQLite table, keeps those whose
 * sub-family matches, and turns each into a MySubCatalogView. Each view gets fixed colours, sizes
 * taken from the screen height, and its image bytes. The list is bound to flowListViewChildItems,
 * and the pop-up opens only when at least one row matched. The two tap and click handlers handle
 * cart access, one reading the tap parameter and one opening the cart page.
 */
using CyleRa.DatabaseSqlLite;
using CyleRa.Model;
using CyleRa.View.CartView;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        public void FillSubFamilyChildItems(string SubFamilyName)
        {
            // A fresh list is made on every call, so items from an earlier sub-family are never
            // carried over.
            lstMySubCatalogView = new List<MySubCatalogView>();
            lstSubFamilyChildTable = objSubFamilyChildTableDB.GetSubFamilyChildTableList().ToList();
            // The match is exact and case-sensitive, and only the argument is trimmed, not the
            // stored names; a null argument throws at Trim.
            lstSubFamilyChildTable = lstSubFamilyChildTable.Where(s => s.SubFamilyName.Equals(SubFamilyName.Trim())).ToList();
            // With no match the method does nothing else: the pop-up stays hidden and the flow
            // list keeps whatever source it had before.
            if (lstSubFamilyChildTable.Count != 0)
            {
                foreach (SubFamilyChildTable subFamilyChildTable in lstSubFamilyChildTable)
                {

                    MySubCatalogView mySubCatalogView = new MySubCatalogView();
                    mySubCatalogView.SubExtFrameColour = "#ffffff";
                    mySubCatalogView.SubExtFrameHeight = Convert.ToString(ScreenHeight * 0.3);
                    mySubCatalogView.SubMidFrameSize = Convert.ToString(Convert.ToDouble(mySubCatalogView.SubExtFrameHeight) * 0.7);
                    mySubCatalogView.SubMidStackColour = "#024d87";
                    mySubCatalogView.Id = subFamilyChildTable.Id;
                    // Rows without stored image bytes fall back to the embedded base64 image
                    // below.
                    if (subFamilyChildTable.SubFamilyChildImagURLInByte != null)
                    {
                        mySubCatalogView.SubItemImageURL = subFamilyChildTable.SubFamilyChildImagURLInByte;
                    }
                    else
                    {
                        // This is decoded again for every row that lacks an image, so each such
                        // item gets its own array.
                        byte[] bDefaultImage = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAMkAAAD7CAMAAAD3qkCRAAAAY1BMVEX///+goKCbm5vDw8PCwb/5+fmjo6Oqqqr5+ffy8vC0tLS6urp2dnb8/PyampqWlpbS0tJ8fHze3t6Li4uFhYXj4+ORkZHV1dXLy8vt7e2GhoZ/f3/Hx8dxcXHg4OC8vLxsbGzEtqbWAAAHzElEQVR4nO2da5uCqhpAEw8yooB4QclG9///lUfASi2rqSmcvd/1YZ5Sx1hxfyna7QAAAAAAAAAAAAAAAAAAAADgKtn/fHBgv29COfo8PMJvMEGBBwiYgAmYgAmYgMkfMIney+dMIhy/k68Efczk9+8+A0weBEyeAEweBEyewLcJi3WMf2Xa7dcEZyRAQdTnv+Di1aRD3J5HguqXX8qnSSZOJ1H0sopHk5wHwUTl68WX8mcSk9mIn78abvNnUk+zxORK/NpL+TNZTsJ4/dpLeTPBJFiYHF57KW8mcbQwQf36bR6pQv7yZGnCw9W7xI90N95MGFnWk2b1LqFI7r+UvxofLk1W3/cOBTy/+1L+TKqFCV2rDK4c3k2cPxMWzjoUUd1MIr/RHkwu82Ky+6ITFZ6t3WLsQcW98uVzBBknfDzNg9VuUR/vEN0ZA3gd1bOa2HXBIFmt7fh0h3vly/Oc8auqmya/0Vs05xKIbpcv37PfO1TTRuH2ku62TeYj/1vjmY2bsH4+8ufdjYs3ZqJnaV1OYW72j9sywYRPOki99BhGmeuj4k2Z4GTIhJMKu7IgxldHApsyGccvY2LZZdkyiVztHzdkwg5j0l33oq+J3AhcbMjk3Akala/l/OWostZ+bcdkEv5Cg0p4NUtulK/NmMynK3G+uvyNVmbJWzGZt7iILCMvE1bK10ZM4pVacZXrgddtmOArXceNTLkaGduECUt+IrIyU96EyWo7tQa5Ur62YHL4qcjVKN8GTK6OSu6ALsuXf5PuCZGhmb5IrHeTy6H7Q1y2X75N4ujJz7JdjO89mzwtMtxvMSj2vB7/k659wTK279ekf+Vjkovy5dOENeJaCh9l0X55NGHZSyLL8uXR5Jkecc6sf/Rn0r3+JRs+TbK/FdOEJi9CEzoJentc0/qN+09u4ruP/z3A5EHA5AnA5EHA5AnA5EEmJoThrzfCPmfyQcAETMAETMAETMDk7SZedil5h0kW+qB5w84xAAAAAAAAAAAAAAAAAAAAAPBvAB9XA9jahnCrJzYGUuN2EV2xsv9ArVZ3xtgURSvcW56nKztgZOn6Tjhboihbty3Puon8IyY8kPZj10eTjgreT/fDcHmiSZ4TEdW7KkEicd+OzQgXdPxOpk64IJQQU0TZIVLRx4tkgaqWmwejSS+DMFFyUmecSZXuFSFFG+wDGsnCqOA2omQvbZJzqfpeSWU2+4iLMqIopZ824bvQJtWZ1KnZ4gKj9rzAeTRJhkO6LEx2HaT5ohwzOvFemIelGM5iXph/Q3tzTZLe34Hpl00YU2U8mjDU2qPVpJYfTex7T6RJK5PkdJqk+HR9kw5lrRuLqfxwpgwmgwQZTeJjEtNzUmcmNLWZJc+fO7RHcnc2MyaJrLs8z6sCfbYfMibD+5o7kyod909R52TcMOl6QpXJJdwG5nlgCiVpvy2p8GCC9wpbk/xkwu+b6FJGfc9tecukaBphr4nSjwqcsCa7RvaVMdHHFqd9oHSpUp+PcDG0wtXkko/jTHZR2cvBBKvCHtXp+Vu8ayba1SV35FCy49c1mtTP6GY00ft9a5qcxDU8VJ53hlgzwdLWDZKaG9C2rnRsz+GycP/84YHnaLILW2uCVXvQFU0nX3xdLV2RJHVNyjYcCplupUxTZTfGy2UR5nmDXt/V90eUyplg9W2Tiqn8/i6m5aP5x5h09u+O/mNNvtHObLooU0n1/rvZsUDkXZ4FrppVQZqm8h2/cfRDfjAfweMfIt1zUYzJx/41noJx11DsePFHDU7QtMGMxU36wMad2waTtlBqX65uhfmH0He2+QMAAACAYUwYmUkU7hd7i+KkmT5Z33/8czB9u1Oj32ZWhZWYH47356nlcBb9fsJ+TN8WN1W03dMdCz4/HBczk+ANKfsphWofKBp/wCSXGVfmATuOAO0Dhs+rK+bP0YQdDxuT05OTCfM4OaEFS2ycWwtXp7UaqnKDilJQm6pOmdCoM9FElEVkQ6WDScaHa+y8fTTB4XCa+BpLSjrG7Bh30dTwW+9YRJomkraSuxijM6lF2PSlNDH6WLUqHK6x4SJngoWkWd/u/ahkabVjojQPGxeXPleIxCZ5amLRpakhcWFjkbWNQDoT0lan058nMHUkSU0SYhuX1ufYinO4MGHC/M+xxgetHk106YonKX3UldgWrMrFRaL9ULkP6SncVV81YXhmEpr1FmtSS2K/zIRKH8UrdOlWextXTbsdQzbFuCZCKHlhYla1RCkmJjYkZk0OUgkD/3S0yzDUcmpwC1l4yBptVxZjU3fz8MIklPyQ12qaJ5k57UxSjzPgSiqLcFHtoNg1rckkYs0u6knlllhmpas3TbgrXZ6CwhYqx7exMEtbQ1o6ZFokJgobGl2auAD2rMZjWzDHGu+vo8fFceDXu+SWfG+j3FFr2t9maZLbPNHFxITa0uhaYTpG+V/8/apnqE9LipVbmCLSBRLztqQ9UqX5iEQ9mgzVHAcShbRQ5dCzx/uSmpViG68be8ZIqqSnxYu/+vQMSXCqo1Fg3smcj4HEjigRxgc1tM6d/akTTOzYvheKdBqp4f9yytXwxF6OiW3GWRYphdZ/qcMPNm+uhBXZ5Pi10389OAwAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAPBf4f8bOo6uHzpbgAAAAABJRU5ErkJggg==");
                        mySubCatalogView.SubItemImageURL = bDefaultImage;
                    }
                    mySubCatalogView.SubItemName = subFamilyChildTable.SubFamilyChildName;
                    mySubCatalogView.SubItemPriority = subFamilyChildTable.Priority;
                    mySubCatalogView.FamilyName = subFamilyChildTable.FamilyName;
                    mySubCatalogView.SubFamilyName = subFamilyChildTable.SubFamilyName;
                    lstMySubCatalogView.Add(mySubCatalogView);

                }
                //Pop-Up using Absolute Layout
                flowListViewChildItems.FlowItemsSource = lstMySubCatalogView;
                // The pop-up is drawn by showing the absolute layout over the page.
                StackPopup.IsVisible = true;
                AbsoluteLay.IsVisible = true;
                // The main grid is dimmed to 0.1 and disabled so taps cannot reach it while the
                // pop-up is open.
                Maingrid.Opacity = 0.1;
                Maingrid.IsEnabled = false;
            }
        }
        public void OnBtnGoToCartTapped(object sender, TappedEventArgs args)
        {
            // The tap's parameter is read as a string; a null parameter becomes an empty string.
            string strCartClass = Convert.ToString(args.Parameter);
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Each click pushes a new CartWindow onto the navigation stack. The task is not
            // awaited, so the handler returns before the page transition completes.
            Navigation.PushAsync(new CartWindow());
        }
    }
}
