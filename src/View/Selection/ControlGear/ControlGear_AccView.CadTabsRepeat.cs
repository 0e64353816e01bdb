using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CyleRa.Model.Cad_Models;
using CyleRa.Model.Models;
using CyleRa.ViewModel.CAD_VM;
        public int selectedindex = 0;
        public int ProjectID = 0;
        public int SectionID = 0;
        public ControlGear_AccView()
        {
            InitializeComponent();
        }
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            ProjectNameList.ItemTemplate = new DataTemplate(new ProjectNameItemTemplate { root = this }.LoadDataTemplate);
            SectionNameList.ItemTemplate = new DataTemplate(new SectionNameItemTemplate { root = this }.LoadDataTemplate);

        private void XTABTapped_Tapped(object sender, EventArgs e)
        {

            Navigation.PushAsync(new CadImagesView());
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AddToCart());
        }

        /// <summary>
        /// Copies the tapped row's fields into lstObj and lstobject and adds it to the cart through
        /// the same path as the popup's Ok button.
        /// </summary>
        private void Grid_Tapped(object sender, EventArgs e)
        {
            try
            {
                var lstsectionsitem = (ControlGear_AccessoriesModel)((Grid)sender).BindingContext;
                lstObj.SectionName = lstsectionsitem.SectionName;
                lstObj.ControlGearType = lstsectionsitem.ControlGearType;
               
         
                lstobject.SectionName = lstsectionsitem.SectionName;
                lstobject.Control_Gear = lstsectionsitem.ControlGearType;
                lstObj.Type_of_Acc = lstsectionsitem.Type_of_Acc;
                lstObj.UsingFrom = lstsectionsitem.UsingFrom;
                lstObj.TypeOfMounting = lstsectionsitem.TypeOfMounting;
                lstObj.SubFamily = lstsectionsitem.SubFamily;
                lstObj.Frame = lstsectionsitem.Frame;
                lstObj.CoilVoltage = lstsectionsitem.CoilVoltage;
                lstObj.ADDOnCombinations = lstsectionsitem.ADDOnCombinations;
                 addtocart();
                    FramePopup.IsVisible = false;
                
            }
            catch (Exception)
            {
                Mport.error("Control Gear Accessories", App.Current.MainPage);
            }
        }

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = true;
            FramePopup.IsVisible = true;
        }
     
        /// <summary>
        /// Handlers get null for the old or new text on the first set and when the text is cleared
        /// in code. Those cases are skipped, so no error label appears for them.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != null && e.OldTextValue != null)
            {
                if (ProjectSelectEntry.Text.Trim() == string.Empty)
                    return;

                try
                {
                    PopupProjectInfo LstItem = null;
                    if (ViewModel.Cart_list.CartActVM.popup_projname != null && ViewModel.Cart_list.CartActVM.popup_projname.Count > 0)
                    {
                        // Matching is a case-insensitive substring test on the trimmed text. "ab"
                        // matches "Lab A". The length test always holds once Contains succeeds.
                        LstItem = (
                           from items in ViewModel.Cart_list.CartActVM.popup_projname
                           where items != null &&
                                 items.ProjectName.ToLower().Contains(e.NewTextValue.ToLower().Trim()) &&
                                 items.ProjectName.Length >= e.NewTextValue.Trim().Length
                           select items).FirstOrDefault();
                    }
                    string strerror = "";


                    // Never true after the Trim check above, so strerror is decided only by
                    // whether a match was found.
                    if (ProjectSelectEntry.Text == "")
                        return;
                    else if (LstItem == null)
                    {
                        strerror = "No Project Found";
                    }

                    if (strerror != "")
                    {
                        errorProjectSelectEntry.IsVisible = true;
                        errorProjectSelectEntry.Text = strerror;
                        ProjectNameList.IsVisible = false;
                    }
                    else
                    {
                        errorProjectSelectEntry.IsVisible = false;
                        errorProjectSelectEntry.Text = "";
                        ProjectNameList.ItemsSource = ViewModel.Cart_list.CartActVM.popup_projname.Where(items => items != null && items.ProjectName.ToLower().Contains(e.NewTextValue.ToLower().Trim())).ToList();
                        ProjectNameList.IsVisible = true;
                    }
                }
                catch (Exception ex)
                {
                    Mport.error("Control Gear Accessories", App.Current.MainPage);
                }
            }


        }

        /// <summary>
        /// The tapped project's name is written into the project entry. The entry text is
        /// then matched exactly against the project list. When there is no match, both IDs are
        /// reset and the section entry is disabled. In both cases the product selection is cleared.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = (((PopupProjectInfo)e.Item).ProjectName);
            ((ListView)sender).IsVisible = false;


            string Name;
            Name = ProjectSelectEntry.Text;

            string ProjId;
            ProjId = "";

            ProjId = (from items in ViewModel.Cart_list.CartActVM.popup_projname where items != null && items.ProjectName == Name select items.ProjectName).FirstOrDefault();

            if (ProjId == null)
            {
                ProjectID = 0;

                SectionID = 0;
                ClearAll();
                if (SelectSectionEntry != null)
                {
                    SelectSectionEntry.Text = null;
                    SelectSectionEntry.IsEnabled = false;

                }
                if (exploreCounts != null)
                    exploreCounts.IsVisible = false;
            }
            else
            {

                // First() is safe here only because the FirstOrDefault query above, with the same
                // filter, returned a value.
                ProjectID = (from items in ViewModel.Cart_list.CartActVM.popup_projname where items != null && items.ProjectName == Name select items.ID).First();
                SectionID = 0;
                ClearAll();
                if (SelectSectionEntry != null)
                {

                    SelectSectionEntry.Text = null;
                    SelectSectionEntry.IsEnabled = true;
                }
                if (exploreCounts != null)
                    exploreCounts.IsVisible = false;

            }
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != null && e.OldTextValue != null)
            {
                if (SelectSectionEntry.Text.Trim() == string.Empty)
                    return;

                try
                {
                    ProjSections LstItem = null;
                    // Unlike the project list, proj_sections is not checked for null. A null list
                    // throws here and is reported through the catch.
                    if (ViewModel.Cart_list.CartActVM.proj_sections.Count > 0)
                    {
                        // Sections only match within the project whose name is currently in the
                        // project entry.
                        LstItem = (
                            from items in ViewModel.Cart_list.CartActVM.proj_sections
                            where items != null &&
                                  items.SectionName.ToLower().Contains(e.NewTextValue.ToLower().Trim()) &&
                                  items.SectionName.Length >= e.NewTextValue.Trim().Length && items.ProjectName == ProjectSelectEntry.Text
                            select items).FirstOrDefault();

                    }

                    string strerror = "";


                    if (SelectSectionEntry.Text == "")
                        return;
                    else if (LstItem == null)
                    {
                        strerror = "No Section Name Found";
                    }

                    if (strerror != "")
                    {
                        errorSelectionSelectEntry.IsVisible = true;
                        errorSelectionSelectEntry.Text = strerror;
                    }
                    else
                    {
                        errorSelectionSelectEntry.IsVisible = false;
                        errorSelectionSelectEntry.Text = "";
                    }
                }
                catch (Exception)
                {
                    Mport.error("Control Gear Accessories", App.Current.MainPage);
                }

            }
        }


        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = (((ProjSections)e.Item).SectionName);
            ((ListView)sender).IsVisible = false;
            string SName = SelectSectionEntry.Text;
            // Matched by section name within the project whose name is in the project entry.
            string SecName = (from items in ViewModel.Cart_list.CartActVM.proj_sections where items != null && items.SectionName == SName && items.ProjectName == ProjectSelectEntry.Text select items.SectionName).FirstOrDefault();

            if (SecName == null)
            {
                SectionID = 0;

                ClearAll();
                if (exploreCounts != null)
                    exploreCounts.IsVisible = false;
            }
            else
            {

                SectionID = (from items in ViewModel.Cart_list.CartActVM.proj_sections where items != null && items.SectionName == SName && items.ProjectName == ProjectSelectEntry.Text select items.ID).First();
                ClearAll();
                if (exploreCounts != null)
                    exploreCounts.IsVisible = false;

            }
        }

        /// <summary>
        /// The stepper allows 1 to 199, so the quantity stored in lstObj stays in that range.
        /// The label mirrors the value as text, for example "3".
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            var s = ((Stepper)sender);
            lstObj.Quantity = (int)s.Value;

            if (QuantityLabel != null)
            {
                QuantityLabel.BackgroundColor = Color.Transparent;
                QuantityLabel.TextColor = Color.Black;
                QuantityLabel.Text = s.Value.ToString();

            }
        }

        /// <summary>
        /// Picking a group resets the whole chain below it. Every dependent picker loses its
        /// ItemsSource, and only Sub Family is refilled, from the group just chosen.
        /// </summary>
        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {

            clearitems(new controlgearclear[] { controlgearclear.None });
            lstObj.SectionName = "";

            lstObj.ControlGearType = "";

            xRecommedProduct.IsVisible = false;
            CheckImageFrame.IsVisible = false;

            xSubFamily.ItemsSource = null;
            xProduct.ItemsSource = null;
            xTypeOfAcc.ItemsSource = null;
            xTypeOfMonting.ItemsSource = null;
            xFrame.ItemsSource = null;
            xCoilVoltage.ItemsSource = null;
            xADDOnCombinations.ItemsSource = null;
            exploreCounts.IsVisible = false;
            xGroups.IsEnabled = true;

            if (xGroups.SelectedItem != null)
            {
                GroupText = xGroups.SelectedItem.ToString();
                FrameSubFamily.IsVisible = true;
                lstObj.SubFamily = null;
                // Subfamilydata is expected to refill ControlGearListVM.StrSubFamilylist, which is
                // read on the next line. It has to be called first.
                controlgeardatasource.Subfamilydata(xGroups.SelectedItem.ToString());
                xSubFamily.ItemsSource = ViewModel.ControlGearListVM.StrSubFamilylist;
            }
            else
            {
                FrameSubFamily.IsVisible = false;
            }
        }

        /// <summary>
        /// Each step below follows the same pattern: the data call refills a shared
        /// ControlGearListVM list from the choices made so far, that list becomes the next picker's
        /// source, and the next frame is shown. When the selection is cleared, only the next frame
        /// is hidden.
        /// </summary>
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            clearitems(new controlgearclear[] { controlgearclear.None });
            if (xSubFamily.SelectedItem != null)
            {
                FrameProduct.IsVisible = true;
                lstObj.SubFamily = xSubFamily.SelectedItem.ToString();
                // Reads xGroups.SelectedItem without a null check, so this throws if the group is
                // cleared while a sub family is still selected.
                controlgeardatasource.ProducttypeData(xGroups.SelectedItem.ToString(), xSubFamily.SelectedItem.ToString());
                xProduct.ItemsSource = ViewModel.ControlGearListVM.StrProductTypelist;
            }
            else
            {
                FrameProduct.IsVisible = false;
            }
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            clearitems(new controlgearclear[] { controlgearclear.None });
            if (xProduct.SelectedItem != null)
            {
                FrameTypeOfAcc.IsVisible = true;
                controlgeardatasource.TypeOfAccdata(xSubFamily.SelectedItem.ToString(), xProduct.SelectedItem.ToString());
             
                xTypeOfAcc.ItemsSource = ViewModel.ControlGearListVM.StrTypeofAcclist;
            }
            else
            {
                FrameTypeOfAcc.IsVisible = false;
            }
        }

        private void xTypeOfAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            clearitems(new controlgearclear[] { controlgearclear.None });
            if (xTypeOfAcc.SelectedItem != null)
            {
                FrameTypeOfMounting.IsVisible = true;
                controlgeardatasource.TypeOfMontingdata(xSubFamily.SelectedItem.ToString(), xProduct.SelectedItem.ToString(), xTypeOfAcc.SelectedItem.ToString());

                xTypeOfMonting.ItemsSource = ViewModel.ControlGearListVM.StrTypeofMountinglist;
            }
            else
            {
                FrameTypeOfMounting.IsVisible = false;
            }
        }

        private void xTypeOfMonting_SelectedIndexChanged(object sender, EventArgs e)
        {
            clearitems(new controlgearclear[] { controlgearclear.None });
            if (xTypeOfMonting.SelectedItem != null)
            {
                FrameControlGearFrame.IsVisible = true;
                controlgeardatasource.controlGearlistdata(xSubFamily.SelectedItem.ToString(), xProduct.SelectedItem.ToString(), xTypeOfAcc.SelectedItem.ToString(), xTypeOfMonting.SelectedItem.ToString());
                xFrame.ItemsSource = ViewModel.ControlGearListVM.StrFrameslist;
            }
            else
            {
                FrameControlGearFrame.IsVisible = false;
            }
        }

        private void xFrame_SelectedIndexChanged(object sender, EventArgs e)
        {
            clearitems(new controlgearclear[] { controlgearclear.None });

            if (xFrame.SelectedItem != null)
            {
                FrameCoilVoltage.IsVisible = true;
                lstObj.Frame = xFrame.SelectedItem.ToString();
                controlgeardatasource.CoilVoltagedata(xSubFamily.SelectedItem.ToString(), xProduct.SelectedItem.ToString(), xTypeOfAcc.SelectedItem.ToString(), xTypeOfMonting.SelectedItem.ToString(), xFrame.SelectedItem.ToString());
                xCoilVoltage.ItemsSource = ViewModel.ControlGearListVM.StrCoilVoltagelist;
            }
            else
            {
                FrameCoilVoltage.IsVisible = false;
            }
        }

        private void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            clearitems(new controlgearclear[] { controlgearclear.None });

            if (xCoilVoltage.SelectedItem != null)
            {
                lstObj.CoilVoltage = xCoilVoltage.SelectedItem.ToString();
                controlgeardatasource.ADDOnCombinationdata(xSubFamily.SelectedItem.ToString(), xProduct.SelectedItem.ToString(), xTypeOfAcc.SelectedItem.ToString(), xTypeOfMonting.SelectedItem.ToString(), xFrame.SelectedItem.ToString(), xCoilVoltage.SelectedItem.ToString());
                FrameADDOnCombinations.IsVisible = true;
                xADDOnCombinations.ItemsSource = ViewModel.ControlGearListVM.StrADDOnCombinationslist;
            }
            else
            {
                FrameADDOnCombinations.IsVisible = false;
            }
        }

        /// <summary>
        /// Rebuilds the MCD list first, then asks MCDdata for the MCDs of the full selection. The
        /// branch taken depends on how many MCDs come back: none hides the details, exactly one is
        /// shown directly, and several fill the xMCD picker.
        /// </summary>
        private void xADDOnCombinations_SelectedIndexChanged(object sender, EventArgs e)
        {
            controlgearADDOncombinationexplore();
            if (xADDOnCombinations.SelectedItem != null)
            {
                lstObj.ADDOnCombinations = xADDOnCombinations.SelectedItem.ToString();
                controlgearproductexploreobj.SubFamily = xSubFamily.SelectedItem.ToString();
                controlgeardatasource.MCDdata(xSubFamily.SelectedItem.ToString(), xProduct.SelectedItem.ToString(), xTypeOfAcc.SelectedItem.ToString(), xTypeOfMonting.SelectedItem.ToString(), xFrame.SelectedItem.ToString(), xCoilVoltage.SelectedItem.ToString(), xADDOnCombinations.SelectedItem.ToString());
                FrameMCD.IsVisible = true;
                // With no MCD, the details frame that was just shown is hidden again and Get
                // Description stays hidden.
                if (ViewModel.ControlGearListVM.StrMCDlistnew.Count == 0)
                {
                    FrameMCD.IsVisible = false;
                    btnGetDesc.IsVisible = false;
                }
                else if (ViewModel.ControlGearListVM.StrMCDlistnew.Count == 1)
                {
                    xMCD.BackgroundColor = Color.FromRgb(0, 0, 0);
                    xMCD.Text = "MCD : " + ViewModel.ControlGearListVM.StrMCDlistnew[0];
                    FrameMCD.IsVisible = false;
                    btnGetDesc.IsVisible = true;
                    xRecommedProduct.IsVisible = false;
                    ((Label)xRecommedProduct.Content).Text = "";
                    // The single MCD is only stored and shown when SelectSTRMCD has a value.
                    // Otherwise lstObj.MCD keeps whatever controlgearADDOncombinationexplore left
                    // in it.
                    if (ViewModel.ControlGearListVM.SelectSTRMCD != null)
                    {

                        lstObj.MCD = ViewModel.ControlGearListVM.StrMCDlistnew[0];
                        xMCD.BackgroundColor = Color.FromRgb(0, 0, 0);
                        xMCD.Text = ViewModel.ControlGearListVM.StrMCDlistnew[0];
                        explorePageData();
                    }

                }
                else
                {

                    // ItemsSource is set to null first so the picker reloads even when the same
                    // list instance is assigned back.
                    xMCD.ItemsSource = null;
                    xMCD.ItemsSource = ViewModel.ControlGearListVM.StrMCDlistnew;
                }

                recommendSection = false;
              
            }
        }

        /// <summary>
        /// Resets every picker and hides every step after Groups. Setting SelectedItem to null
        /// raises each picker's SelectedIndexChanged, so those handlers run again during this reset
        /// and must cope with a null selection.
        /// </summary>
        private void ClearAll()
        {
            selectedindex = 0;
            xGroups.SelectedItem = null;
            xSubFamily.SelectedItem = null;
            xProduct.SelectedItem = null;
            xTypeOfAcc.SelectedItem = null;
            xTypeOfMonting.SelectedItem = null;
            xFrame.SelectedItem = null;
            xCoilVoltage.SelectedItem = null;
            xADDOnCombinations.SelectedItem = null;
            xMCD.SelectedItem = null;
         
            lstObj.MCD = null;
            FrameSubFamily.IsVisible = false;
            FrameMCD.IsVisible = false;
            xRecommedProduct.IsVisible = false;
            btnGetDesc.IsVisible = false;
        }

        /// <summary>
        /// All seven selection pickers must hold a value here, because each SelectedItem is turned
        /// into a string without a null check.
        /// </summary>
        private void xMCD_SelectedIndexChanged(object sender, EventArgs e)
        {
            clearitems(new controlgearclear[] { controlgearclear.None });

            if (xMCD.SelectedItem != null)
            {
                recommendSection = false;
                lstObj.MCD = xMCD.SelectedItem.ToString();
                controlgearproductexploreobj.Control_Gear_Type = controlgearproductexploreobj.link.Where(c => c == lstObj.MCD).SingleOrDefault();
                List<ControlGear_WorkSheetModel> ctrl_worksheet = ViewModel.ControlGearListVM.GetControlGear.Where(p => p.SubFamily == xSubFamily.SelectedItem.ToString() && p.Product == xProduct.SelectedItem.ToString() && p.Type_of_Acc == xTypeOfAcc.SelectedItem.ToString() && p.TypeOfMounting == xTypeOfMonting.SelectedItem.ToString() && p.Frame == xFrame.SelectedItem.ToString() && p.CoilVoltage == xCoilVoltage.SelectedItem.ToString() && p.ADDOnCombinations == xADDOnCombinations.SelectedItem.ToString() && p.MCD == lstObj.MCD).ToList();
                // The Section branch is taken only when exactly one worksheet row matches. With no
                // row or several rows, the else branch below runs.
                if (ctrl_worksheet.Count == 1 && ctrl_worksheet[0].Section.Trim() != "")
                {
                    // A comma in Section marks a product that needs an assembly.
                    // RecommendedAssembly is split on commas and each part goes on its own line:
                    // "A,B" becomes "A\nB\n". Get Description is then hidden, so only the
                    // recommendation is offered.
                    if (ctrl_worksheet.SingleOrDefault().Section.Trim().Contains(','))
                    {
                        recommend_section = ctrl_worksheet.SingleOrDefault().RecommendedAssembly.Split(',').ToList();
                        xRecommedProduct.IsVisible = true;

                        string storeCmd = "";
                        foreach (var item in recommend_section)
                        {
                            storeCmd = storeCmd + item + "\n";
                        }
                        ((Label)xRecommedProduct.Content).Text = storeCmd;
                        recommendSection = true;
                        btnGetDesc.IsVisible = false;
                    }
                    else
                    {
                        xRecommedProduct.IsVisible = false;
                        // Without a comma, or with an empty Section, the MCD from SelectSTRMCD
                        // replaces the picker choice when it is set. Get Description is shown
                        // either way.
                        if (ViewModel.ControlGearListVM.SelectSTRMCD != null)
                        {
                            lstObj.MCD = ViewModel.ControlGearListVM.SelectSTRMCD;
                            xMCD.BackgroundColor = Color.FromRgb(0, 0, 0);
                            xMCD.Text = ViewModel.ControlGearListVM.SelectSTRMCD;
                            explorePageData();
                        }
                        btnGetDesc.IsVisible = true;
                    }
                }
                else
                {
                    xRecommedProduct.IsVisible = false;
                    if (ViewModel.ControlGearListVM.SelectSTRMCD != null)
                    {
                        lstObj.MCD = ViewModel.ControlGearListVM.SelectSTRMCD;
                        xMCD.BackgroundColor = Color.FromRgb(0, 0, 0);
                        xMCD.Text = ViewModel.ControlGearListVM.SelectSTRMCD;
                        explorePageData();
                    }
                    btnGetDesc.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Despite the name, this only blanks the catalogue number, description, price and features
        /// labels.
        /// </summary>
        private void explorePageData()
        {
            clearitems(new controlgearclear[] { controlgearclear.CatNo, controlgearclear.Discription, controlgearclear.MRP, controlgearclear.Features });
        }

        /// <summary>
        /// Builds the MCD choices for the current selection. Every picker from Sub Family to Add-On
        /// must have a selected item, otherwise SelectedItem.ToString() throws and the catch
        /// reports it. GroupText is set after the try block, only when a group is selected.
        /// </summary>
        void controlgearADDOncombinationexplore()
        {

            // link is always new and empty here, so the block under link.Count > 0 never runs in
            // this method and StrMCDlistnew stays cleared.
            link = new List<string>();
            partno = new List<string>();
            try
            {
                xMCD.ItemsSource = null;
                xRecommedProduct.IsVisible = false;
                FrameMCD.IsVisible = false;
                CheckImageFrame.IsVisible = false;
                // The shared MCD list is cleared in place rather than replaced, so anything else
                // bound to StrMCDlistnew sees it empty too.
                if (ViewModel.ControlGearListVM.StrMCDlistnew != null)
                {
                    ViewModel.ControlGearListVM.StrMCDlistnew.Clear();

                }

                controlgearproductexploreobj.MCD = null;

                partno = ViewModel.ControlGearListVM.GetControlGear.FindAll(c => c.SubFamily == xSubFamily.SelectedItem.ToString() && c.Product == xProduct.SelectedItem.ToString() && c.Type_of_Acc == xTypeOfAcc.SelectedItem.ToString() && c.TypeOfMounting == xTypeOfMonting.SelectedItem.ToString() && c.Frame == xFrame.SelectedItem.ToString() && c.CoilVoltage == xCoilVoltage.SelectedItem.ToString() && c.ADDOnCombinations == xADDOnCombinations.SelectedItem.ToString()).Select(c => c.MCD).ToList();


                // More than one distinct MCD means the user still has to choose, so lstObj.MCD is
                // reset. With one MCD or none, lstObj.MCD is copied from
                // controlgearproductexploreobj.MCD, which was set to null just above.
                List<string> distinctPartno = partno.Distinct().ToList();

                if (distinctPartno.Count > 1)
                {
                    lstObj.MCD = null;
                    if (link.Count > 0)
                    {
                        controlgearproductexploreobj.link = link;
                        partno = ViewModel.ControlGearListVM.GetControlGear.FindAll(c => link.Contains(c.MCD)).Select(c => c.MCD).ToList();
                        List<string> distinctlink = link.Distinct().ToList();
                        foreach (string s in distinctlink)
                        {
                            ViewModel.ControlGearListVM.StrMCDlistnew.Add(s);
                        }
                    }
                }
                else
                {
                    lstObj.MCD = controlgearproductexploreobj.MCD;
                }
            }
            catch (Exception)
            {
                Mport.error("Control Gear Accessories", App.Current.MainPage);
            }
            if (xGroups.SelectedItem != null)
                GroupText = xGroups.SelectedItem.ToString();
        }

        private void btnGetDesc_Clicked(object sender, EventArgs e)
        {
            explorePageData();
        }

        private void btnAddtoCart_Clicked(object sender, EventArgs e)
        {
       
            
                AbsoluteLay.IsVisible = true;
                FramePopup.IsVisible = true;
           
           

        }
        /// <summary>
        /// Runs the same addtocart() path as Grid_Tapped and then hides the popup, even when
        /// addtocart() returned early with a warning or a duplicate alert, so the user has to
        /// reopen the popup to try again.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
                addtocart();
                FramePopup.IsVisible = false;
                AbsoluteLay.IsVisible = false;
            
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            FramePopup.IsVisible = false;
            AbsoluteLay.IsVisible = false;
        }

        void clearitems(controlgearclear[] strarray)
        {
            foreach (controlgearclear str in strarray)
            {
                switch (str)
                {
                    case controlgearclear.Explore:
                    case controlgearclear.ReqDiscount:
                        ProjectSelectEntry.Text = null;
                        SelectSectionEntry.Text = null;
                        // When the second tab is selected, the first tab's highlight is restored
                        // and selectedindex goes back to 0, so Proceed and Back start from the
                        // first tab again.
                        if (selectedindex == 1)
                        {
                            // Resets tabs 1 to 3 to the unselected colours before tab 0 is
                            // highlighted below.
                            for (int i = 1; i <= 3; i++)
                            {
                                btnTabs[i].BackgroundColor = Color.FromRgb(240, 240, 240);
                                btnTabs[i].TextColor = Color.FromRgb(0, 105, 190);
                            }
                            btnTabs[0].BackgroundColor = Color.FromRgb(0, 105, 190);
                            btnTabs[0].TextColor = Color.FromRgb(255, 255, 255);
                            selectedindex = 0;

                        }
                        btnGetDesc.IsVisible = false;
                        btnAdd.IsVisible = false;
                        CheckImageFrame.IsVisible = false;
                        break;
                    case controlgearclear.MCD:
                        xMCD.ItemsSource = null;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        break;
                    case controlgearclear.CatNo:
                        xCATNO.Text = "";
                        break;
                    case controlgearclear.Discription:
                        xDescription.Text = "";
                        break;
                    case controlgearclear.MRP:
                        xMRP.Text = "";
                        break;
                    case controlgearclear.Features:
                        xFeatures.Text = "";
                        break;

                    default:
                        break;
                }
            }
        }

        private void btnexploredetails_Clicked(object sender, EventArgs e)
        {
            ClickAddExploreTabs(((Button)sender));
        }

        /// <summary>
        /// ClassId must hold an integer from 0 to 3. Other integers are ignored. Text that is not a
        /// number throws from Convert.ToInt32, because there is no catch here.
        /// </summary>
        void ClickAddExploreTabs(Button clickedButton)
        {
            var id = Convert.ToInt32(clickedButton.ClassId);
            if (id >= 0 && id < 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    btnTabs[i].BackgroundColor = Color.FromRgb(240, 240, 240);
                    btnTabs[i].TextColor = Color.FromRgb(0, 105, 190);
                    gridTabs[i].IsVisible = false;
                }
                btnTabs[id].BackgroundColor = Color.FromRgb(0, 105, 190);
                btnTabs[id].TextColor = Color.FromRgb(255, 255, 255);
                gridTabs[id].IsVisible = true;
                selectedindex = id;
            }
        }

        private void btnProceed_Clicked(object sender, EventArgs e)
        {
            // No bound check is made. Calling this at index 3 reads btnTabs[4], and btnBack at
            // index 0 reads btnTabs[-1].
            ClickAddExploreTabs(btnTabs[selectedindex + 1]);
        }

        private void btnBack_Clicked(object sender, EventArgs e)
        {
            ClickAddExploreTabs(btnTabs[selectedindex - 1]);
        }

        /// <summary>
        /// With btnAdd hidden, this only warns and adds nothing. With btnAdd reading "Add", it
        /// creates a new cart row after the duplicate check. With any other text, it updates the
        /// row CartId points at and sets the button back to "Add". Every exception is reported
        /// through Mport.error rather than thrown.
        /// </summary>
        void addtocart()
        {
            try
            {
               
                if (btnAdd.IsVisible == false)
                {
                    Mport.warning("No Product Found,Please Goto Explore And Select Product !!! ");
                    return;
                }

                // The button caption doubles as the mode flag, so changing the text "Add" anywhere
                // else changes which branch runs here.
                if (btnAdd.Text == "Add")
                {
                    DataTable dt = new DataTable();
                    dt = ViewModel.Cart_list.CartListVM.getExactProduct(lstObj.SectionName,lstobject.Control_Gear,lstObj.Type_of_Acc,lstObj.UsingFrom,lstObj.TypeOfMounting,lstObj.SubFamily, lstObj.Frame,lstObj.CoilVoltage, lstObj.ADDOnCombinations, lstObj.MCD);

                    // The duplicate check is only consulted when getExactProduct returns at least
                    // one row. MCDquerysearch then narrows that to the current project, section
                    // and every selected attribute.
                    if (dt.Rows.Count > 0)
                    {
                        if (MCDquerysearch(lstObj.MCD))
                        {
                            Mport.mydisplayalert("Duplicated Product In Cart!!!", "Control Gear Accessories", "OK");
                            return;
                        }

                    }

                    // CartID is the current number of displayed cart rows plus one. With 4 rows
                    // the new item gets 5. If rows are removed, this number can match an ID that
                    // already exists.
                    double reqDiscount;
                    double.TryParse(xDiscount.Text, out reqDiscount);
                    CartInfo cr = new CartInfo
                    {
                        CartID = ViewModel.Cart_list.CartListVM.CartDisplaylist.Count + 1,
                        Project_ID = ProjectID,
                        Section_ID = SectionID,
                        ProductGroup = lstObj.SectionName,
                        SubFamily = lstObj.SubFamily,
                        Product = lstobject.Control_Gear,
                        TieBar = "",
                        Ph_Ln = "",
                        BusbarDrilling1 = "",
                        BusbarDrilling2 = "",
                        xENCL = "",
                        enc = "",
                        MCAssembly = lstObj.Type_of_Acc,
                        xTYPOFEquipment = "",
                        NOOfIncoming = "",
                        NOOfOutgoing = lstObj.UsingFrom,
                        xBBOGO = lstObj.TypeOfMounting,
                        Product2 = "",
                        SubFamily2 = "",
                        OGOperation = "",
                        CBFeeder = "",
                        BusbarRating = "",
                        Arrangment = lstObj.Frame,
                        xIncomer1 = lstObj.CoilVoltage,
                        xEXTerminals1 = lstObj.ADDOnCombinations,
                        Quantity = lstObj.Quantity,
                        IsSynced = "No",
                        CabTrunking = "",
                        Cable_Glnd_Plate = "",
                        Item_No = lstObj.MCD,
                        Discount = ViewModel.Cart_list.CartActVM.chkDscAmount(ProjectID, SectionID, reqDiscount),
                        DiscountRqrd = reqDiscount,
                        ControlGearType = lstObj.ControlGearType
                    };
                    ViewModel.Cart_list.CartListVM.insertPrdLst(cr);

                    CartIcon.IconImageSource = "ic_cart";
                    cartTbLabel.Text = "Cart (" + ViewModel.Cart_list.CartListVM.CartDisplaylist.Count + ")";

                    Mport.display("Added to cart");
                    explorePageData();
                }
                else
                {
                    // The update path sets only the listed fields. Project, section, discount and
                    // the other columns are left at their CartInfo defaults.
                    CartInfo cr = new CartInfo { CartID = CartId, ProductGroup = lstObj.SectionName, SubFamily = lstObj.SubFamily, Product = lstobject.Control_Gear, MCAssembly = lstObj.Type_of_Acc, NOOfIncoming = "", NOOfOutgoing = lstObj.UsingFrom, xBBOGO = lstObj.TypeOfMounting, Arrangment = lstObj.Frame, xIncomer1 = lstObj.CoilVoltage, xEXTerminals1 = lstObj.ADDOnCombinations, Quantity = lstObj.Quantity, IsSynced = "No", Item_No = lstObj.MCD };

                    ViewModel.Cart_list.CartListVM.updatePrdLst(cr);
                  
                    explorePageData();

                    btnAdd.Text = "Add";
                    Mport.display("Added to cart");
                }
            }
            catch (Exception ex)
            {
                Mport.error("Control Gear Accessories", App.Current.MainPage);
            }
        }

        /// <summary>
        /// Returns true only when one cart row matches the current project, section, group,
        /// product, usage, mounting, frame, coil voltage, add-ons, accessory type, sub family and
        /// the given MCD. Comparisons are ordinal string equality, so a difference in case or
        /// spacing is treated as a different product.
        /// </summary>
        private bool MCDquerysearch(string mcd)
        {
            foreach (CartInfo ci in ViewModel.Cart_list.CartListVM.CartDisplaylist)
            {
                if (ci.Project_ID == ProjectID)
                {
                    if (ci.Section_ID == SectionID)
                    {
                        if (ci.ProductGroup == lstObj.SectionName)
                        {
                            if (ci.Product == lstobject.Control_Gear)
                            {
                                if (ci.NOOfOutgoing == lstObj.UsingFrom)
                                {
                                    if (ci.xBBOGO == (lstObj.TypeOfMounting))
                                    {
                                        if (ci.Arrangment == (lstObj.Frame))
                                        {
                                            if (ci.xIncomer1 == lstObj.CoilVoltage)
                                            {
                                                if (ci.xEXTerminals1 == (lstObj.ADDOnCombinations))
                                                {
                                                    if (ci.MCAssembly == (lstObj.Type_of_Acc))
                                                    {
                                                        if (ci.SubFamily == (lstObj.SubFamily))
                                                        {
                                                            if (ci.Item_No == mcd)
                                                            {
                                                                return true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// An empty entry returns without clearing the error label, so a previous error message
        /// stays on screen. Any text outside the 0 to 100 range, or text that does not parse, is
        /// wiped by OnDiscountError. That wipe triggers this handler again with empty text, which
        /// returns at once.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            double discount;

            if (xDiscount.Text == null || xDiscount.Text == "")
            {
                return;

            }
            // Both ends are inclusive: 0 and 100 are accepted, while -0.5 and 100.5 are rejected.
            if (double.TryParse(xDiscount.Text, out discount))
            {

                if ((discount < 0 || discount > 100))
                {
                    OnDiscountError();
                    return;

                }
                OnDiscountNoError();

            }
            else
            {
                // This branch only runs when the first TryParse failed. The same input is parsed
                // again and fails again, so it always ends in OnDiscountError.
                double discntvalue;
                bool isnumeric;
                isnumeric = double.TryParse(xDiscount.Text, out discntvalue);
                if (isnumeric == false)
                {
                    OnDiscountError();
                    return;
                }
                else
                {
                    if ((discntvalue < 0 || discntvalue > 100))
                    {
                        OnDiscountError();
                        return;

                    }
                    OnDiscountNoError();
                }
            }

        }

        private void OnDiscountError()
        {
            // Setting Text re-enters xDiscount_TextChanged with an empty value, and the empty-text
            // guard stops any further recursion.
            xDiscount.Text = "";
            errorDiscountLabel.IsVisible = true;
        }

        private void OnDiscountNoError()
        {
            errorDiscountLabel.IsVisible = false;
        }
    }
}
