/*
 * Shows grouped cart data as an expandable list: the constructor loads the source groups once, and
 * UpdateListContent rebuilds a display copy in which only expanded groups carry their Cart rows.
 * HeaderTapped flips one source group's Expanded flag and rebuilds the whole display list.
 */
using CyleRa.CommonUtlity;
using CyleRa.Model;
using CyleRa.Services;
using CyleRa.ViewModel;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CyleRa.View.GroupHeaderDemo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SampleExpandable : ContentPage
    {
        /// <summary>
        /// Source groups from the view model; they keep the Expanded flags and all Cart items.
        /// </summary>
        private ObservableCollection<RecentlySharedModel> _allGroups;
        /// <summary>
        /// Display copies rebuilt on each update, one per source group and in the same order.
        /// </summary>
        private ObservableCollection<RecentlySharedModel> _expandedGroups;
        RecentSharedViewModel objRecentSharedViewModel = new RecentSharedViewModel();
        public bool IsCalledFromPageLoad = false;
        public SampleExpandable()
        {
            InitializeComponent();
            _allGroups = objRecentSharedViewModel.FillListData();
            UpdateListContent();
        }

        void HeaderTapped(object sender, EventArgs args)
        {
            // The tapped button's CommandParameter is a display copy, so its index in
            // _expandedGroups is also its source group's index in _allGroups, because both lists
            // share one order.
            int expanded = _expandedGroups.IndexOf((RecentlySharedModel)((Button)sender).CommandParameter);

            _allGroups[expanded].Expanded = !_allGroups[expanded].Expanded;

            UpdateListContent();
        }

        private void UpdateListContent()
        {
            // A new collection is assigned even when _allGroups is null or empty, but ItemsSource
            // then keeps its earlier value.
            _expandedGroups = new ObservableCollection<RecentlySharedModel>();


            if (_allGroups != null)
            {
                if (_allGroups.Count > 0)
                {
                    foreach (RecentlySharedModel group in _allGroups)
                    {

                        // The copy takes Expanded before the page-load reset below, so the reset
                        // only shows on the next rebuild.
                        RecentlySharedModel objgroup = new RecentlySharedModel(group.ProjectName, group.SectionName, group.Expanded);
                        if (IsCalledFromPageLoad)
                        {
                            group.Expanded = false;
                        }
                        // The count always comes from the source, so a collapsed header still
                        // shows its size; for example, two items give a count of 2 and no rows.
                        objgroup.CategoryItemCount = group.lstCartItems.Count;
                        // If group B is expanded and holds three items, its copy gets three new
                        // Cart objects. A collapsed group's copy stays empty.
                        if (group.Expanded)
                        {
                            Cart listviewitem = null;
                            foreach (Cart groupitem in group.lstCartItems)
                            {
                                listviewitem = new Cart();
                                listviewitem.ProjectName = groupitem.ProjectName;
                                listviewitem.SectionName = groupitem.SectionName;
                                listviewitem.CATNO = groupitem.CATNO;
                                listviewitem.MRP = groupitem.MRP;                                
                                listviewitem.Quantity = groupitem.Quantity;
                                listviewitem.Family = groupitem.Family;
                                listviewitem.SubFamily = groupitem.SubFamily;
                                objgroup.Add(listviewitem);
                            }

                        }
                        _expandedGroups.Add(objgroup);

                    }

                    GroupedView.ItemsSource = _expandedGroups;
                }

            }

        }

    }
}
