using CyleRa.Model;
using CyleRa.ViewModel;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.DeviceInfo;
using Plugin.LatestVersion;
using Plugin.Settings;
        ViewModel_Products _product;

        public Integral()
        {
            InitializeComponent();
            VMTicket._Cart = new List<Model_Ticket>();
            _product = new ViewModel_Products();
            _product.CurrentIndex = _product.GetIndex(ConvertColorName.GetAswColorName("pushbutton"), Variables.Product_MCD);

            BuildFormView();
        }
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            ProjectNameList = BuildSearchList(new DataTemplate(new ProjectNameItemTemplate().LoadDataTemplate));
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            errorSelectionSelectEntry = BuildErrorLabel();
            SectionNameList = BuildSearchList(new DataTemplate(new SectionNameItemTemplate().LoadDataTemplate));
        /// <summary>
        /// Runs once at construction. The product list must be loaded before initCounts and
        /// initExplore so that counts, price and explore visibility reflect the loaded data.
        /// </summary>
        void BuildFormView()
        {
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameQty();
            GetFrameRecommended();
            LoadProductList();
            initCounts();
            initExplore();
            buildForm();
        }

        /// <summary>
        /// Nothing can be priced until an illumination is chosen, so the price details stay hidden
        /// until then. The stepper, quantity label, order cart frame and total frame are hidden in
        /// both branches.
        /// </summary>
        void GetFrameQty()
        {
            
            if (xIlluminated.SelectedItem == null)
            {
                FrameMCD.IsVisible = false;
                StepperQty.IsVisible = false;
                QuantityLabel.IsVisible = false;
                FrameOrderCart.IsVisible = false;
                FrameTotalQTY.IsVisible = false;
                return;
            }
            else
            {
                FrameMCD.IsVisible = true;
                StepperQty.IsVisible = false;
                QuantityLabel.IsVisible = false;
                FrameOrderCart.IsVisible = false;
                FrameTotalQTY.IsVisible = false;

            }
        }
        /// <summary>
        /// The item count and total price are always recomputed, and shown only while
        /// selectedStatus is set.
        /// </summary>
        void initCounts()
        {
            lblCountText.Text = _product.GetItemCounts(_product._currentCart).ToString() + " Items";
            lblCountPrice.Text = "₹ " + _product.GetTotalPrice(true);
            if (selectedStatus)
            {
                lblCountText.IsVisible = true;
                lblCountPrice.IsVisible = true;
            }
            else
            {
                lblCountText.IsVisible = false;
                lblCountPrice.IsVisible = false;
            }
        }
        /// <summary>
        /// The explore bar is shown only when the shared ticket cart has entries; the count frame
        /// inside it is always hidden here.
        /// </summary>
        void initExplore()
        {
            exploreCounts.IsVisible = false;
            if (VMTicket._Cart.Count != 0)
            {
                StackSubmit.IsVisible = true;
            }
            else
            {
                StackSubmit.IsVisible = false;
            }
        }

        /// <summary>
        /// When HeightRequest changes, the request is set to the current rendered height.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Label.HeightRequestProperty.PropertyName)
            {
                ((Label)sender).HeightRequest = ((Label)sender).Height;
            }
        }

        /// <summary>
        /// If only one product exists it is auto-selected, which fires
        /// xProduct_SelectedIndexChanged before the rest of this method runs.
        /// </summary>
        void LoadProductList()
        {
            ProductList();
            _product.LoadFamilyList(Variables.productType);
            if (_product.lstProduct.Count() == 1)
            {
                xProduct.SelectedIndex = 0;
            }

            heightUpdateCall();
            // Both branches index element 0 of the family, illumination and wiring lists, so each
            // must be non-empty, or the load throws.
            if (xProduct.SelectedItem != null && Variables.newFamilyData != null && Variables.newIlluminatedData != null)
            { 
                IlluminatedValue.IsVisible = false;
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                var locResult = _product.completeData;
                _product.SingleItem = xProduct.SelectedIndex;
                _product.GetFamilyList(item.Key);
                xFamily.ItemsSource = _product.lstFamily;
                _product.filterData(Variables.newFamilyData, Variables.newIlluminatedData);
                _product.CurrentLevel = _product.LoadAccessoryValue(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, _product.lstWiring[0].Key, 1,item.Key,Variables.port,"pushbutton");
              
                lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                lstCount.BackgroundColor = Color.FromHex("#ffffff");
                lblQTY.Text = "Enter Quantity";
            }
            else if(xProduct.SelectedItem != null && Variables.newFamilyData != null)
            {
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                _product.SingleItem = xProduct.SelectedIndex;
                var locResult = _product.completeData;
                _product.GetFamilyList(item.Key);
                xFamily.ItemsSource = _product.lstFamily;
                // With no illumination data, the illumination choices are reduced to a single
                // "Non-illuminated" entry with key 4.
                _product.lstIlluminated = new List<KeyValuePair<int, string>>();
                _product.lstIlluminated.Add(new KeyValuePair<int, string>(4, "Non-illuminated"));
                xIlluminated.ItemsSource = _product.lstIlluminated;
                // Index 1 is past the end of the single-entry list just assigned.
                xIlluminated.SelectedIndex = 1;
                _product.filterData(Variables.newFamilyData, Variables.newIlluminatedData);
                _product.CurrentLevel = _product.LoadAccessoryValue(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, _product.lstWiring[0].Key, 1, item.Key);
                
                lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                lstCount.BackgroundColor = Color.FromHex("#ffffff");
                lblQTY.Text = "Enter Quantity";
            }
         
        }

        /// <summary>
        /// The explore row is 65 high with an empty current cart and 120 when the cart has items,
        /// leaving room for the totals.
        /// </summary>
        private void heightUpdateCall()
        {
            if (!_product._currentCart.Any())
            {
                exploreHeight.Height = 65;
            }
            else
            {
                exploreHeight.Height = 120;
            }
        }
        void ProductList()
        {
            _product.LoadProductList("pushbutton");
            xProduct.ItemsSource = _product.lstProduct;
        }
        /// <summary>
        /// Changing the product resets every downstream frame and recomputes counts, then rebuilds
        /// the family choices. The head list is cleared first so stale heads from the previous
        /// product are not reused.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            int count = 0;
            ClearGrid();
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameRecommended();
            initCounts();
            initExplore();
            _product._lstHead = new List<KeyValuePair<int, string>>();
            if (xProduct.SelectedItem != null)
            {
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                _product.SingleItem = xProduct.SelectedIndex;
                _product.GetFamilyList(item.Key);
                if (Variables.newFamilyData!=null)
                {
                    // Each family in the external family data that also appears in this product's
                    // families replaces the family list with just that family, so the last match
                    // wins, and count records whether any matched.
                    foreach (var family in Variables.newFamilyData)
                    {
                        if (_product.lstFamily.Any(c => c.Value == family.Value))
                        {
                            count = count + 1;
                            _product.lstbyFamy = new List<KeyValuePair<int, string>>();
                            _product.lstFamily = new List<KeyValuePair<int, string>>();
                            _product.lstFamily.Add(family);
                            _product.lstbyFamy.Add(family);


                            FrameHead.IsVisible = true;
                            _product._lstHead = null;

                            _product.lstIlluminated = new List<KeyValuePair<int, string>>();
                            _product.lstIlluminated.Add(new KeyValuePair<int, string>(4, "Non-illuminated"));
                            xIlluminated.ItemsSource = _product.lstIlluminated;
                            xIlluminated.SelectedIndex = 1;
                            _product.filterData(Variables.newFamilyData, Variables.newIlluminatedData);
                            _product.CurrentLevel = _product.LoadAccessoryValue(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, _product.lstWiring[0].Key, 1,item.Key, Variables.port, "pushbutton");
                        }
                    }
                }
                // With no matching family, the full family list is loaded and priced from the
                // first family, illumination and wiring entries; handle, colour and contact frames
                // are hidden until later choices show them again.
                if (count == 0)
                {
                    _product.GetFamilyList(item.Key);
                    xFamily.ItemsSource = _product.lstFamily;
                    _product.filterData(Variables.newFamilyData, Variables.newIlluminatedData);
                    _product.CurrentLevel = _product.LoadAccessoryValue(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, _product.lstWiring[0].Key, 1,item.Key);
                    FrameHandle.IsVisible = false;
                    FrameColor.IsVisible = false;
                    FrameContactArrangement.IsVisible = false;
                    // A single illumination option is selected automatically so the user is not
                    // asked to pick from one choice.
                    if (_product.lstIlluminated.Count == 1)
                    {
                        xIlluminated.SelectedIndex = 0;
                        _product.SingleItem3 = xIlluminated.SelectedIndex;
                        if (_product.lstFamily.Count == 1)
                        {
                            _product.SingleItem = xFamily.SelectedIndex;
                        }
                        if (Variables.newFamilyData == null)
                        {
                            _product.CurrentLevel = _product.LoadAccessoryValue(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, _product.lstWiring[0].Key, 1,item.Key, Variables.port, "pushbutton");
                            FrameHead.IsVisible = false;
                            
                            _product.lstIlluminated = new List<KeyValuePair<int, string>>();
                            _product.lstIlluminated.Add(new KeyValuePair<int, string>(4, "Non-illuminated"));
                            xIlluminated.ItemsSource = _product.lstIlluminated;
                            xIlluminated.SelectedIndex = 1;
                        }
                        else
                        {
                            _product.filterData(Variables.newFamilyData, Variables.newIlluminatedData);
                            _product.CurrentLevel = _product.LoadAccessoryValue(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, _product.lstWiring[0].Key, 1,item.Key, Variables.port, "pushbutton");
                            FrameHead.IsVisible = true;
                            _product._lstHead = null;
                            
                            _product.lstIlluminated = new List<KeyValuePair<int, string>>();
                            _product.lstIlluminated.Add(new KeyValuePair<int, string>(4, "Non-illuminated"));
                            xIlluminated.ItemsSource = _product.lstIlluminated;
                            xIlluminated.SelectedIndex = 1;
                            
                        }
                    }

                }
                
                FramePopup.IsVisible = false;
                // The displayed price is the MRP rounded to whole units; for example, 1234.5
                // becomes 1234, because decimal rounding is to even by default.
                lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                lstCount.BackgroundColor = Color.FromHex("#ffffff");
                ClearGrid();
                lblQTY.Text = "Enter Quantity";
                
            }


        }

        /// <summary>
        /// A family change refreshes the page frames, then shows the head picker only when the
        /// chosen family has head entries, and loads illumination options for that family.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameRecommended();
            initCounts();
            initExplore();
            _product._lstHead = new List<KeyValuePair<int, string>>();
            if (xFamily.SelectedItem != null)
            {
                int count = 0;
                _product.SingleItem = xFamily.SelectedIndex;
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                var item1 = (KeyValuePair<int, string>)xFamily.SelectedItem;
                if (Variables.newFamilyData != null)
                {

                    if (_product.lstHead.Any(c=>c.Key == item1.Key))
                    {
                        FrameHead.IsVisible = true;
                        _product._lstHead = null;
                        _product.GetHeadDescription(item1.Key);
                        xHead.ItemsSource = _product._lstHead;
                        
                    }
                    else
                    {
                        FrameHead.IsVisible = false;
                    }
                }
                if (count == 0)
                {
                    _product.GetIlluminatedList(item1.Key, _product.lstFamily[0].Key);
                    xIlluminated.ItemsSource = _product.lstIlluminated;
                    // One non-empty illumination option is selected automatically and priced at
                    // once; with several, the user must choose; with none, a "Non-illuminated"
                    // fallback is used.
                    if (_product.lstIlluminated.Count == 1 && _product.lstIlluminated[0].Value != "") 
                    {
                        xIlluminated.SelectedIndex = 0;
                        _product.SingleItem3 = xIlluminated.SelectedIndex;
                        if (Variables.newFamilyData == null)
                        {
                            _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1,item.Key,Variables.port);
                            IlluminatedValue.IsVisible = false;
                            FrameHead.IsVisible = false;
                        }
                        else
                        {
                            _product.filterData(Variables.newFamilyData, Variables.newIlluminatedData);
                            _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1,item.Key, Variables.port, "pushbutton");
                            IlluminatedValue.IsVisible = false;
                            FrameHead.IsVisible = true;
                            _product._lstHead = null;
                            _product.GetHeadDescription(item1.Key);
                            xHead.ItemsSource = _product._lstHead;
                        }
                    }
                    else if (_product.lstIlluminated.Count > 1)
                    {
                        ;
                    }
                    else
                    {
                        _product.lstIlluminated = new List<KeyValuePair<int, string>>();
                        _product.lstIlluminated.Add(new KeyValuePair<int, string>(4, "Non-illuminated"));
                        xIlluminated.ItemsSource = _product.lstIlluminated;
                        xIlluminated.SelectedIndex = 1;
                        Console.Write("Test:"+ xIlluminated);
                        _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port);
                        IlluminatedValue.IsVisible = false;
                        FrameHead.IsVisible = false;
                    }


                }



                FramePopup.IsVisible = false;
                // CurrentLevel may be null when nothing has been priced yet, so the price label is
                // updated only when a level exists.
                if (_product.CurrentLevel != null)
                {
                    lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP), 0));
                    lstCount.BackgroundColor = Color.FromHex("#ffffff");
                }
            }
        }

        /// <summary>
        /// An illumination change re-filters colours and handles, then decides head visibility.
        /// When the selected illumination is not in the filtered list, the family list falls back
        /// to the external family data.
        /// </summary>
        private void xIlluminated_SelectedIndexChanged(object sender, EventArgs e)
        {
            int count = 0;
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameRecommended();
            initCounts();
            initExplore();
            _product._lstHead = new List<KeyValuePair<int, string>>();
            if (xIlluminated.SelectedItem != null)
            {
                _product.SingleItem3 = xIlluminated.SelectedIndex;
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                var item1 = (KeyValuePair<int, string>)xFamily.SelectedItem;
                var item2 = (KeyValuePair<int, string>)xIlluminated.SelectedItem;
                if (Variables.newIlluminatedData!=null && Variables.newFamilyData!=null)
                {
                    _product.test(Variables.newIlluminatedData,Variables.newFamilyData,Variables.newCABColors,Variables.newCABHandels);
                    if (_product.lstIlluminate.Any(v =>v.Value == item2.Value))
                    {
                    }
                    else
                    {
                        _product.lstFamily = new List<KeyValuePair<int, string>>();
                        _product.lstFamily = Variables.newFamilyData;
                    }
                }
                if (count == 0)
                {
                    if (Variables.newFamilyData == null)
                    {
                        _product.filterData_CABColor(item2.Key, _product.lstFamily[0].Key);
                        if (_product._lstHead.Any() && Variables.newHead == null)
                        {
                            FrameHead.IsVisible = true;
                            xHead.ItemsSource = _product._lstHead;
                        }
                        else
                        {
                            FrameHead.IsVisible = false;
                        }

                        _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port, "pushbutton");

                    }
                    else
                    {

                        _product.GetHeadDescription(item1.Key);

                        // The head picker is shown when heads were already loaded or the family
                        // has head entries; otherwise it is hidden.
                        if (_product._lstHead==null && _product.lstHead.Any(v=>v.Key==item1.Key))
                        {
                            FrameHead.IsVisible = true;
                            _product.GetHeadDescription(item1.Key);
                            xHead.ItemsSource = _product._lstHead;
                        }
                        else if(_product._lstHead!=null)
                        {
                            FrameHead.IsVisible = true;
                            xHead.ItemsSource = _product._lstHead;
                        }
                        else
                        {
                            FrameHead.IsVisible = false;
                        }
                        _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port, "pushbutton");
                    }

                }
                else
                {
                    _product.test(Variables.newIlluminatedData,Variables.newFamilyData,Variables.newCABColors,Variables.newCABHandels);
                    _product.GetHeadDescription(item1.Key);
                   _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port, "pushbutton");
                }
                FramePopup.IsVisible = false;
                if (_product.CurrentLevel != null)
                {
                    lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP), 0));
                    lstCount.BackgroundColor = Color.FromHex("#ffffff");
                }
            }
        }

        /// <summary>
        /// Choosing a head loads handle options from the first by-family entry, and only when
        /// external head data exists; the handle frame shows only when options exist.
        /// </summary>
        private void xHead_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameRecommended();
            initCounts();
            initExplore();
            if (xHead.SelectedItem != null)
            {
                _product.SingleItem1 = xHead.SelectedIndex;
                if (Variables.newHead!=null)
                {
                    var item2 = (KeyValuePair<int, string>)xIlluminated.SelectedItem;
                    if (_product._lstHandle == null)
                    {
                        _product.filterData_CABHandle(item2.Key, _product.lstbyFamy[0].Value);
                        xHandle.ItemsSource = _product._lstHandle;
                        if (_product._lstHandle.Any())
                        {
                            FrameHandle.IsVisible = true;
                            xHandle.ItemsSource = _product._lstHandle;
                            _product.SingleItem2 = xHandle.SelectedIndex;
                            
                        }
                        else
                        {
                            FrameHandle.IsVisible = false;
                        }
                    }
                    else
                    {
                       
                        if (_product._lstHandle.Any())
                        {
                            FrameHandle.IsVisible = true;
                            xHandle.ItemsSource = _product._lstHandle;
                            _product.SingleItem2 = xHandle.SelectedIndex;
                        }
                        else if(_product.lstHandle.Any(v=>v.Key == _product.lstbyFamy[0].Key))
                        {
                            FrameHandle.IsVisible = true;
                            _product.GetHandleDescriptions(_product.lstbyFamy[0].Key);
                            xHandle.ItemsSource = _product._lstHandle;
                        }

                        else
                        {
                            FrameHandle.IsVisible = false;
                        }
                    }
                }
                else
                {
                    
                    _product.SingleItem2 = xHandle.SelectedIndex;
                }



            }
        }

        /// <summary>
        /// Choosing a handle loads its colours when the first family has handles. A single colour
        /// is selected and priced immediately; several wait for the user; none prices the current
        /// selection as it stands.
        /// </summary>
        private void xHandle_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameRecommended();
            initCounts();
            initExplore();
            if (xHandle.SelectedItem != null)
            {
                _product.SingleItem2 = xHandle.SelectedIndex;
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                var item4 = (KeyValuePair<int, string>)xHandle.SelectedItem;

                if (_product.lstHandle.Any(v=>v.Key == _product.lstFamily[0].Key))
                {
                    _product.GetHandleColor(item4.Key, _product.lstFamily[0].Key);
                    xColor.ItemsSource = _product._lstColor;
                    FrameColor.IsVisible = true;
                    if (_product._lstColor.Count == 1)
                    {
                        xColor.SelectedIndex = 0;
                        _product.SingleItem4 = xColor.SelectedIndex;
                        _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port,"pushbutton");
                        lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                        lstCount.BackgroundColor = Color.FromHex("#ffffff");
                    }
                    else if (_product._lstColor.Count > 1)
                    {
                        _product.SingleItem4 = xColor.SelectedIndex;
                    }
                    else
                    {
                        _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port, "pushbutton");
                        lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                        lstCount.BackgroundColor = Color.FromHex("#ffffff");
                    }
                }
                else
                {
                    _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port, "pushbutton");
                    lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                    lstCount.BackgroundColor = Color.FromHex("#ffffff");
                }

            }
        }

        /// <summary>
        /// Colour and contact changes store the index and reprice with the first family and
        /// illumination keys, then show the rounded MRP.
        /// </summary>
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameRecommended();
            initCounts();
            initExplore();
            if (xColor.SelectedItem != null)
            {
                _product.SingleItem4 = xColor.SelectedIndex;
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port, "pushbutton");
                lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                lstCount.BackgroundColor = Color.FromHex("#ffffff");
            }
        }

        private void xContactArrangement_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetFrameQty();
            GetFrameOrderCart();
            GetFrameRecommended();
            initCounts();
            initExplore();
            if (xContactArrangement.SelectedItem != null)
            {
                _product.SingleItem5 = xContactArrangement.SelectedIndex;
                var item = (KeyValuePair<int, string>)xProduct.SelectedItem;
                _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, item.Key, Variables.port, "pushbutton");
                lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                lstCount.BackgroundColor = Color.FromHex("#ffffff");
            }
        }

        #region Popup
        /// <summary>
        /// The project and section entries are bound to the view model's project and section
        /// properties; this runs after the product list has loaded.
        /// </summary>
        void buildForm()
        {
            // Pins the label's requested height to its measured height after every size change.
            lstCount.SizeChanged += (s, e) =>
            {
                lstCount.HeightRequest = lstCount.Height;
            };
            ProjectSelectEntry.BindingContext = _product;
            ProjectSelectEntry.SetBinding(Picker.ItemsSourceProperty, "lstProject");
            ProjectSelectEntry.SetBinding(Picker.SelectedItemProperty, "CurrentProject");
            SelectSectionEntry.BindingContext = _product;
            SelectSectionEntry.SetBinding(Picker.ItemsSourceProperty, "lstSection");
            SelectSectionEntry.SetBinding(Picker.SelectedItemProperty, "CurrentSection");
        }

        /// <summary>
        /// Every keystroke shows the project suggestions and re-runs the search, including for
        /// empty text, unlike the section search, which hides its list when the text is empty.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            ProjectNameList.IsVisible = true;
            var locResult = _product.completeData;
            ProjectNameList.ItemsSource = _product.SearchProject(e.NewTextValue);
        }

        /// <summary>
        /// Section data is reloaded and the list source is nulled before each search so stale
        /// matches are never shown while the new results are built.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            _product.GetSectionData();
            SectionNameList.ItemsSource = null;
            SelectSectionEntry.IsEnabled = true;
            if (e.NewTextValue != "")
            {
                SectionNameList.IsVisible = true;
                SectionNameList.ItemsSource = _product.SearchSection(e.NewTextValue);

            }
            else
            {
                SectionNameList.IsVisible = false;
            }

        }
        /// <summary>
        /// Tapped items are KeyValuePair&lt;int, string&gt;; only the value text is copied into the
        /// entry, and the key is not kept here.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var tappedItem = e.Item;
            var dataItem = (KeyValuePair<int, string>)tappedItem;
            ProjectSelectEntry.Text = dataItem.Value;
            errorProjectSelectEntry.IsVisible = false;
            ProjectNameList.IsVisible = false;

        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var tappedItem = e.Item;
            var dataItem = (KeyValuePair<int, string>)tappedItem;
            SelectSectionEntry.Text = dataItem.Value;
            errorSelectionSelectEntry.IsVisible = false;
            SectionNameList.IsVisible = false;

        }


        /// <summary>
        /// Mirrors the stepper value into the quantity label. The stepper is bounded to 1..199, so
        /// Convert.ToInt16 cannot overflow here. At 5 or more the discount entry appears, but only
        /// when Variables.Switch_I_NI is the string "true"; otherwise, and below 5, it stays
        /// hidden.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // this is the stepper for the quantity in the popup
            double value = e.NewValue;
            string sl_value = Convert.ToString(value);
            QuantityLabel.Text = sl_value;
            // Example: a stepper value of 5 gives "5", which parses to 5 and shows the discount
            // field if the switch allows it; a value of 4 hides it.
            if (Convert.ToInt16(sl_value) >= 5)
            {
                if (Variables.Switch_I_NI == "true")
                {
                    xDiscount.IsVisible = true;
                    errorDiscountLabel.IsVisible = true;
                }
                else
                {
                    xDiscount.IsVisible = false;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            else
            {
                xDiscount.IsVisible = false;
                errorDiscountLabel.IsVisible = false;
            }
        }

        /// <summary>
        /// Validates discount on every keystroke and gates the Ok button: empty text, non-integer
        /// text or a negative value disables it, as does anything above 100, so only whole numbers
        /// 0 to 100 inclusive re-enable it. Decimal input such as "12.5" fails int.TryParse and is
        /// rejected with the "greater than 0%" message.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // this entry tracks changes in the discount entry, giving real time validation
            int discount = 0;
            if (e.NewTextValue == "")
            {
                errorDiscountLabel.Text = "Discount field cannot be empty";
                errorDiscountLabel.IsVisible = true;
                btnokayAddtoCart.IsEnabled = false;
            }
            else if ((e.NewTextValue != null && !int.TryParse(e.NewTextValue, out discount)) || discount < 0)
            {
                errorDiscountLabel.Text = "Discount should be greater than 0%";
                errorDiscountLabel.IsVisible = true;
                btnokayAddtoCart.IsEnabled = false;
            }
            else if (discount > 100)
            {
                errorDiscountLabel.Text = "Discount should be less than 100%";
                errorDiscountLabel.IsVisible = true;
                btnokayAddtoCart.IsEnabled = false;
            }
            else
            {
                errorDiscountLabel.IsVisible = false;
                btnokayAddtoCart.IsEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Adds the current configuration to the cart. Project and section must be non-empty; the
        /// discount is required only while its entry is visible, which StepperQty_ValueChanged
        /// controls, so quantities below 5 never ask for a discount.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(ProjectSelectEntry.Text) || String.IsNullOrEmpty(SelectSectionEntry.Text))
            {
                DisplayAlert("Alert", "Please Enter Quantity, Project Name, and Section ", "Ok");
            }
            else if (xDiscount.IsVisible && (xDiscount.Text == null || xDiscount.Text == ""))
            {
                DisplayAlert("Alert", "Please Enter Quantity, Project Name, Section and Discount", "Ok");
            }
            else
            {
                // SaveOrder runs before any field is cleared, because the popup entries and
                // application properties are reset right after and would otherwise be lost for
                // this order.
                _product.SaveOrder("pushbutton");
                FramePopup.IsVisible = false;
                QuantityLabel.Text = "1";
                // Recomputes the price for the selected product's key, and the result is read back
                // through CurrentLevel below.
                var result = _product.Test_Value(_product.lstFamily[0].Key, _product.lstIlluminated[0].Key, 1, ((KeyValuePair<int, string>)xProduct.SelectedItem).Key, Variables.port, "pushbutton");

                lstCount.Text = Convert.ToString(Math.Round(Convert.ToDecimal(_product.CurrentLevel.MRP),0));
                lblQTY.Text = "Enter Quantity";
                // Both entries and the stored "section" and "project" properties are cleared so
                // the next add starts with no project or section carried over.
                SelectSectionEntry.Text = null;
                Application.Current.Properties["section"] = null;
                ProjectSelectEntry.Text = null;
                Application.Current.Properties["project"] = null;
                // Resetting to "0" rather than empty keeps the discount validator from showing the
                // empty-field error and disabling Ok the next time the popup opens.
                xDiscount.Text = "0";

                // Reloads the cart so the order list reflects the item just saved.
                _product.GetCurrentCart();
                if (_product._currentCart.Count > 0)
                {
                    FrameOrderCart.IsVisible = true;
                    lstOrder.ItemsSource = _product._currentCart;
                }

                FrameRecommended.IsVisible = false;
                GetFrameQty();
                GetFrameOrderCart();
                GetFrameQty();
                GetFrameOrderCart();
                GetFrameQty();
                GetFrameRecommended();
                initExplore();
                GetFrameQty();

            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            FramePopup.IsVisible = false;
            QuantityLabel.Text = "1";
            SelectSectionEntry.Text = null;
            ProjectSelectEntry.Text = null;
            xDiscount.Text = "0";
        }

        /// <summary>
        /// The shared ticket cart is replaced with a fresh empty list before the review page opens,
        /// so OverallReview starts from an empty VMTicket._Cart.
        /// </summary>
        private async void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            VMTicket._Cart = null;
            VMTicket._Cart = new List<Model_Ticket>();
            await Navigation.PushAsync(new OverallReview());
        }

        /// <summary>
        /// Removes the recommended frame from the main stack; Remove does nothing if it is not a
        /// child.
        /// </summary>
        void ClearGrid()
        {
            mainStack.Children.Remove(FrameRecommended);
        }

        /// <summary>
        /// Shows the order list only when the current cart has items and sizes it at 45 units per
        /// row; for example, 3 items request a height of 135.
        /// </summary>
        private void GetFrameOrderCart()
        {
            _product.GetCurrentCart();
            if (_product._currentCart.Count > 0)
            {
                FrameOrderCart.IsVisible = true;
                lstOrder.ItemsSource = _product._currentCart;
                int height = _product._currentCart.Count * 45;
                lstOrder.HeightRequest = height;
            }
            else
            {
                FrameOrderCart.IsVisible = false;
            }
        }

        private void GetFrameRecommended()
        {
        }

        /// <summary>
        /// Same reset and navigation as the explore bar, reached from the toolbar cart icon.
        /// </summary>
        private async void CartIcon_Clicked(object sender, EventArgs e)
        {
            VMTicket._Cart = null;
            VMTicket._Cart = new List<Model_Ticket>();
            await Navigation.PushAsync(new OverallReview());
        }
    }
}
