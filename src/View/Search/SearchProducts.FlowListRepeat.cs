/*
 * Runs the product search page's switching between a text list, an image grid and a details panel.
 * The constructor only fills localized texts. A tap on an ordinary product (or a selected
 * category) opens the details panel, with an image file name derived from the item name. A tap on
 * an "all" entry or an Id of 0 instead refills the list or grid with entries from
 * _globalCategioryDataSearch whose names contain the tapped name. The layout switch, the back
 * handler and the tap handlers share the panels' IsVisible flags, flowList and static DataResource
 * values.
 */
namespace CyleRa.View.Search
{
    using System;
    using Xamarin.Forms;
    using System.Collections.Generic;
    using CyleRa.Services.Configuration;
    using CyleRa.Services.Constants;
    using CyleRa.CommonUtlity;
    using DLToolkit.Forms.Controls;
    using Xamarin.Essentials;
    using CyleRa.Services.Configuration.SQLiteDataOperations;
    using CyleRa.Services.Configuration.RestServices;
    using System.ComponentModel;
    using Plugin.DeviceInfo;
    using CyleRa.Services.TelemetryService;
    using CyleRa.Model;
    using CyleRa.Services.Configuration.SessionConfig;
    using CyleRa.Services.GlobalizationResourceManager;

    /// <summary>
    /// This class handles SearchProducts
    /// </summary>
    public partial class SearchProducts : ContentPage
    {
        #region Data Member
        private List<SearchProductPicker> _categoryItemSource;
        private List<SearchProductPicker> _searchTypesItemSource;
        private List<SearchProductSelectionClass> _searchSeriesSource;
        private List<SearchProductItemClass> _searchByFamilySource;
        /// <summary>
        /// Backs the image grid: assigned as FlowItemsSource and refilled in place by
        /// Clear/AddRange or FilterKeyWordCollection.
        /// </summary>
        private FlowObservableCollection<SearchProduct> flowList = new FlowObservableCollection<SearchProduct>();
        private bool _layoutModeSetting;
        private SearchProductEmptyState emptyState;
        private PickerNoUnderline  _pickerCategory;
        /// <summary>
        /// Selection flags; only byFamilySelect is explicitly initialized, but bool fields start
        /// false anyway.
        /// </summary>
        bool seriesSelect, productTypeSelect, byFamilySelect = false;
        /// <summary>
        /// When true, a tap is read as a category pick from _categorylListView rather than as a
        /// product from the tapped row.
        /// </summary>
        bool isCategory = false;
        #endregion 
        #region Item Templates
        /// <summary>
        /// Text item template of the search list
        /// </summary>
        private readonly DataTemplate _searchItemTemplate = new DataTemplate(CreateItemCell);
        /// <summary>
        /// Text item template of the category list
        /// </summary>
        private readonly DataTemplate _categoryItemTemplate = new DataTemplate(CreateItemCell);

        /// <summary>
        /// Creates a cell showing the bound item as bold centered text
        /// </summary>
        /// <returns></returns>
        private static ViewCell CreateItemCell()
        {
            // Both item templates share this factory, so each row gets its own label and layout
            // instance.
            var itemLabel = new Label
            {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Binding "." binds to the item itself, so the label shows the item's string form.
            itemLabel.SetBinding(Label.TextProperty, new Binding("."));

            var itemLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(5),
                Padding = new Thickness(10)
            };
            itemLayout.Children.Add(itemLabel);

            return new ViewCell
            {
                View = itemLayout
            };
        }
        #endregion
        #region Constructor
        /// <summary>
        /// This creates initialization of HomeMenu Module.
        /// </summary>
        public SearchProducts()
        {
            InitializeComponent();
           
            _lblListProducts.Text = GlobalResources.ListAllProducts;
            // The asterisks in these resource strings are stripped before display.
            _lblSearchProductsSeries.Text = GlobalResources.SeriesSearch.Replace("*","");
            _lblSearchProductsType.Text = GlobalResources.ProductTypesSearch.Replace("*", "");
            _lblSearchProductsFamily.Text = GlobalResources.FamilySearch.Replace("*", "");
            _btnReset.Text = GlobalResources.ResetFilter;
                // One placeholder text is shared by all four keyword entry fields.
                txtFilterKeyword.Placeholder= _seriesKeyword.Placeholder= _productTypeKeyword.Placeholder= _byFamilyKeyword.Placeholder= GlobalResources.PlaceHolderKeyword;
            _lblCategory.Text = GlobalResources.CategoryText;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Handles the deatils visiblity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SearchProductListViewItemTapped(object sender, ItemTappedEventArgs e)
        {
            SearchProduct itemTapped = e.Item as SearchProduct;
            // Details open in category mode with a selection, or for a real product. A real
            // product has a non-zero Id and a name that is none of the "all" entries. Anything
            // else is treated as a group and filters the list below.
            if ((isCategory && _categorylListView.SelectedItem != null) || (itemTapped.Id != 0 && itemTapped.Name != LocalConstant.All 
            && itemTapped.Name!=LocalConstant.AllSeries && itemTapped.Name!=LocalConstant.AllFamily && itemTapped.Name!=LocalConstant.AllProductTypes))
            {
                _searchDetailsPanel.IsVisible = true;
                _viewProductsSearch.IsVisible = false;
                string imageName="";
                if(!isCategory)
                {
                    if(itemTapped.ProductSizesAvail!=null)
                    {
                     // The last comma-separated size becomes a suffix. For example, Name "X" with
                     // "A,B,C" gives "X (C)". With "A,B," the last part is empty, so only "X" is
                     // used.
                     var Series=itemTapped.ProductSizesAvail.Split(',');
                     if(Series!=null && Series.Length>0)
                     {
                         var SeriesResult=Series[Series.Length-1];
                        if(!string.IsNullOrEmpty(SeriesResult)) 
                        {
                        DataResource.searchSelectedItem=itemTapped.Name+" ("+SeriesResult+")";
                        }
                        else
                        {
                            DataResource.searchSelectedItem=itemTapped.Name;
                        }
                     }
                     else
                     {
                          DataResource.searchSelectedItem=itemTapped.Name;
                     }
                    }
                    else
                    {
                         DataResource.searchSelectedItem=itemTapped.Name;
                    }
                   // Builds the image file name. For example, "X (C)" becomes "X _C)", then "X
                   // _C", then "X__C".
                   imageName=DataResource.searchSelectedItem.Replace("(", "_").Replace(")", String.Empty).Replace(" ", "_");
                }
                else
                {
                    var cateogrySelectedItem=_categorylListView.SelectedItem as SearchProductCategoryPicker;
                    // A real category name drives both the label and the image. An empty or
                    // ValueZero category stores the raw value in SelectedPickerDetails and shows
                    // the Category filter-type text.
                    if(!String.IsNullOrEmpty(cateogrySelectedItem.Category) && cateogrySelectedItem.Category!=LocalConstant.ValueZero)
                    { 
                       DataResource.SelectedCategoryDetails=cateogrySelectedItem.Category;
                       DataResource.searchSelectedItem=DataResource.SelectedCategoryDetails;
                       imageName=DataResource.searchSelectedItem.Replace("(", "_").Replace(")", String.Empty).Replace(" ", "_");
                    }
                    else
                    {
                       DataResource.SelectedPickerDetails=cateogrySelectedItem.Category;
                       DataResource.searchSelectedItem=LocalConstant.SearchFilterType.Category;
                       imageName=cateogrySelectedItem.Category;
                    }
                }
                try{
                        // A blank imageName falls back to the selected text with "
                        // (SelectBoldText)" removed and spaces turned into underscores. Only the
                        // non-blank branch sets the image row height to 150.
                        if (!string.IsNullOrWhiteSpace(imageName))
                        {
                            _productImageSearch.Source = ImageSource.FromFile(imageName + LocalConstant.PngImage);
                            _lblProductSearch.Text = DataResource.searchSelectedItem;
                            ImageHeightS.Height = 150;
                        }
                        else
                        {
                            string subItemName = DataResource.searchSelectedItem.Replace(" (" + DataResource.SelectBoldText + ")", string.Empty);
                            _productImageSearch.Source = ImageSource.FromFile(subItemName.Replace(" ", "_") + LocalConstant.PngImage);
                            _lblProductSearch.Text = subItemName;
                        }
                    }
                    catch
                    {
                        // Any exception while resolving the image leaves the carousel image as the
                        // picture.
                        _productImageSearch.Source = ImageSource.FromFile(LocalConstant.CarouselImage);
                    }
                
            }
            else
            {
                // Group entries keep the layout-mode indicator visible; its icon shows checked in
                // image mode.
                _setMode.IsVisible = true;
                if (_LayoutSwitch.IsToggled)
                {
                    _setMode.Source = LocalConstant.Checked;
                }
                else
                {
                    // In list mode the grid's tap handler is detached, and flowList is filtered to
                    // the matching names.
                    _flowListViewSearch.FlowItemTapped -= FlowListViewSearch_FlowItemTapped;
                    // string.Contains is ordinal and case-sensitive. A tapped "Pump" matches "Pump
                    // A" and "Mini Pump" but not "pump".
                    List<SearchProduct> sortedList = _globalCategioryDataSearch.FindAll(x => x.Name.ToString().Contains(itemTapped.Name));
                    flowList.FilterKeyWordCollection(sortedList);
                }

                if (_LayoutSwitch.IsToggled)
                {
                    _searchListViewPanel.IsVisible = false;
                    _flowListViewPanelSearch.IsVisible = true;

                    // In image mode flowList is rebuilt from scratch, so earlier filter results
                    // don't linger.
                    List<SearchProduct> itemList = _globalCategioryDataSearch.FindAll(x => x.Name.ToString().Contains(itemTapped.Name));
                    flowList.Clear();
                    flowList.AddRange(itemList);

                    // The grid cell template is recreated on every group tap. Android reads the
                    // font size from the Large resource key, and other platforms read it from
                    // Regular.
                    _flowListViewSearch.FlowColumnTemplate = new DataTemplate(() =>
                {
                    var titleSearch = new Label
                    {
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        FontSize = (Device.RuntimePlatform == Device.Android) ? (double)Application.Current.Resources[LocalConstant.Large] : (double)Application.Current.Resources[LocalConstant.Regular],
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Center
                    };

                titleSearch.SetBinding(Label.TextProperty, new Binding("."));
                
                        return new ViewCell
                        {
                            View = titleSearch
                        };
                });

                    // The handler is attached before the source is set, so grid taps open the
                    // details panel.
                    _flowListViewSearch.FlowItemTapped += FlowListViewSearch_FlowItemTapped;
                    _flowListViewSearch.FlowItemsSource = flowList;
                }
                else
                {
                    _searchListViewPanel.IsVisible = true;
                    _flowListViewPanelSearch.IsVisible = false;

                    // FindAll returns a new list, so the list view gets a fresh source for each
                    // tap.
                    _searchListView.ItemsSource = _globalCategioryDataSearch.FindAll(x => x.Name.ToString().Contains(itemTapped.Name));
                    _LayoutSwitch.IsToggled = false;
                    _setMode.IsVisible = false;
                }
            }
        }
        /// <summary>
        ///  Handle the seeries of tapped 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FlowListViewSearch_FlowItemTapped(object sender, FlowItemTappedEventArgs e)
        {
            // Grid taps skip the size-suffix logic and derive the image name from Name alone,
            // using the same "(" to "_" transform.
            _searchDetailsPanel.IsVisible = true;
            _viewProductsSearch.IsVisible = false;

            var itemTappedSearch = e.Item as SearchProduct;
            // A tapped grid item that is not a SearchProduct gives a null itemTappedSearch here.
            _productImageSearch.Source = ImageSource.FromFile(itemTappedSearch.Name.Replace("(", "_").Replace(")", String.Empty).Replace(" ", "_") + LocalConstant.PngImage);
            _lblProductSearch.Text = itemTappedSearch.Name;
        }
        /// <summary>
        ///  Hanldes a layout switch of Images or List search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ChangeLayoutMode(object sender, ToggledEventArgs e)
        {
            // The choice is kept locally and also stored in ResourceData.Current.LayoutModeSearch,
            // as either Images or ListText.
            _layoutModeSetting = e.Value;
            if (_layoutModeSetting)
            {
                _setMode.Source = LocalConstant.Checked;
                ResourceData.Current.LayoutModeSearch = LocalConstant.Images;
                _searchListViewPanel.IsVisible = false;
                _flowListViewPanelSearch.IsVisible = true;
            }
            else
            {
                _setMode.Source = LocalConstant.Unchecked;
                ResourceData.Current.LayoutModeSearch = LocalConstant.ListText;
                _searchListViewPanel.IsVisible = true;
                _flowListViewPanelSearch.IsVisible = false;
            }
        }
        /// <summary>
        /// Handles the detail of view back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleOnSearchBackClick(object sender, EventArgs e)
        {
            // Leaving either the details panel or the products view always returns to the text
            // list with the mode indicator shown.
            if (_searchDetailsPanel.IsVisible || _viewProductsSearch.IsVisible)
            {
                _searchListViewPanel.IsVisible = true;
                _setMode.IsVisible = true;
                _flowListViewPanelSearch.IsVisible = false;
            }

            // Only one step is undone per back press: details first, then the products view. The
            // flags read here are still those from before this press, because the block above
            // changes neither of them.
            if (_searchDetailsPanel.IsVisible)
            {
                // The indicator icon is resynced with the switch, because it may have been changed
                // while details were shown.
                if (_LayoutSwitch.IsToggled)
                {
                    _setMode.Source = LocalConstant.Checked;
                }
                else
                {
                    _setMode.Source = LocalConstant.Unchecked;
                }      
                _searchDetailsPanel.IsVisible = false;
            }
            else if(_viewProductsSearch.IsVisible)
            {
                _viewProductsSearch.IsVisible = false;
            }
            else if(!_searchDetailsPanel.IsVisible && !_viewProductsSearch.IsVisible)
            {
                // With both panels hidden, back returns to the products view, turns the switch
                // off, hides the indicator, and reloads the page data through OnPageLoad.
                _viewProductsSearch.IsVisible = true;
                _LayoutSwitch.IsToggled = false;
                _setMode.IsVisible = false;              
                OnPageLoad(this, EventArgs.Empty);
            }
        }  
#endregion
    }
}
