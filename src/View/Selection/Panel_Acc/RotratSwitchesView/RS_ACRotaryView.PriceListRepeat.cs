using Acr.UserDialogs;
using CyleRa.Helper.HelperClass;
using CyleRa.Model;
using CyleRa.Services.FetchListItemService;
using CyleRa.Services.FormFilterHandle;
using CyleRa.View.MyCart;
using CyleRa.View.Selection.Panel_Acc.RotratSwitchesView;
using CyleRa.View.Selection.PanelService;
using System;
using System.Diagnostics;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
        public RS_ACRotaryView()
        {
            InitializeComponent();
        }
            lstCount.PropertyChanged += lstCount_PropertyChanged;

        private async void CartIcon_Clicked(object sender, EventArgs e)
        {
            MyCartView _myCartView = new MyCartView();
            await Navigation.PushAsync(_myCartView);
        }

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Count")
            {
                // Adds text each time the Count property changes. Setting Text does not raise
                // "Count", so this does not call itself again.
                lstCount.Text = lstCount.Text + " Explore" + " Counts";
            }
        }

        private async void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                PriceListTableServices _priceListTableServices = new PriceListTableServices();
                GetRsachrotaryService _getRsachrotaryService = new GetRsachrotaryService();
                // A tap before any switch is chosen throws NullReferenceException here. The catch
                // only logs it, so the tap silently does nothing.
                var getQueryValue = await _getRsachrotaryService.GetExploreQueryByFormValue(xRotarySwitch.SelectedItem.ToString());

                // The project is matched exactly by entry text, unlike the Contains search in the
                // popup. It needs the full project name.
                var _projectDetails = await _priceListTableServices.GetAllAsync<ProjectDetail>(m => m.Project == ProjectSelectEntry.Text);
                if (_projectDetails.Any())
                {
                    // Counts PriceListACRotary items within the first matching project's
                    // description, filtered by the query built for the chosen switch.
                    var _exploreCounts = await _getRsachrotaryService.FetchGetCountRepositoryServices<PriceListACRotary>(_projectDetails.FirstOrDefault().ProjectDescription, getQueryValue);
                    exploreCounts.IsVisible = true;
                    lstCount.Text = _exploreCounts.ToString();
                }
                else
                {
                    await DisplayAlert("Alert", "Project not Found.", "OK");
                }
            }
            catch (Exception _exception)
            {
                Debug.WriteLine("Explore Exception " + _exception.Message);
            }
        }

        /// <summary>
        /// Any new switch choice clears all dependent pickers and the product details first.
        /// Without this, values from the previous switch would stay selectable. Setting ItemsSource
        /// to null resets each picker's selection, which fires that picker's own
        /// SelectedIndexChanged.
        /// </summary>
        private void xRotarySwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            xFunction.ItemsSource = null;
            xProgrammeCode.ItemsSource = null;
            xCurrent.ItemsSource = null;
            xType.ItemsSource = null;
            xMounting.ItemsSource = null;
            xKnob.ItemsSource = null;
            xColor.ItemsSource = null;

            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            FrameFunction.IsVisible = false;
            FrameProgrammeCode.IsVisible = false;
            FrameCurrent.IsVisible = false;
            FrameType.IsVisible = false;
            FrameMounting.IsVisible = false;
            FrameKnob.IsVisible = false;
            FrameColor.IsVisible = false;

            GetRsachrotaryService _getRsachrotaryService = new GetRsachrotaryService();
            // This call is synchronous, unlike the project queries. Each attribute frame is shown
            // only when the switch record has a non-empty value for that field, so an attribute
            // the switch lacks stays hidden.
            var _getRotarys = _getRsachrotaryService.GetRSDetailsRepositoryServices<PriceListACRotary>(xRotarySwitch.SelectedItem.ToString());
            if (!string.IsNullOrEmpty(_getRotarys.Function))
            {
                FrameFunction.IsVisible = true;
                xFunction.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_getRotarys.Function);
            }
            if (!string.IsNullOrEmpty(_getRotarys.ProgCode))
            {
                FrameProgrammeCode.IsVisible = true;
                xProgrammeCode.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_getRotarys.ProgCode);
            }
            if (!string.IsNullOrEmpty(_getRotarys.Current))
            {
                FrameCurrent.IsVisible = true;
                xCurrent.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_getRotarys.Current);
            }
            if (!string.IsNullOrEmpty(_getRotarys.Type))
            {
                FrameType.IsVisible = true;
                xType.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_getRotarys.Type);
            }
            if (!string.IsNullOrEmpty(_getRotarys.Mount))
            {
                FrameMounting.IsVisible = true;
                xMounting.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_getRotarys.Mount);
            }
            if (!string.IsNullOrEmpty(_getRotarys.Knob))
            {
                FrameKnob.IsVisible = true;
                xKnob.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_getRotarys.Knob);
            }
            if (!string.IsNullOrEmpty(_getRotarys.Colour))
            {
                FrameColor.IsVisible = true;
                xColor.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_getRotarys.Colour);
            }
        }

        #region Filter xRotarySwitch to load others
        /// <summary>
        /// Each handler in this region clears and hides only the pickers after itself, then reloads
        /// them from the catalogue filtered by every choice made so far. A change at any step
        /// therefore invalidates only later steps.
        /// </summary>
        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            xProgrammeCode.ItemsSource = null;
            xCurrent.ItemsSource = null;
            xType.ItemsSource = null;
            xMounting.ItemsSource = null;
            xKnob.ItemsSource = null;
            xColor.ItemsSource = null;

            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            FrameProgrammeCode.IsVisible = false;
            FrameCurrent.IsVisible = false;
            FrameType.IsVisible = false;
            FrameMounting.IsVisible = false;
            FrameKnob.IsVisible = false;
            FrameColor.IsVisible = false;

            PriceListTableServices _priceListTableServices = new PriceListTableServices();
            PriceListACRotaryFilterService _priceListACRotaryFilterService = new PriceListACRotaryFilterService();
            // A SelectedItem of null comes from the ItemsSource reset done by an earlier step. It
            // must be skipped here so that the reset does not start a new filter.
            if (xFunction.SelectedItem != null && !string.IsNullOrEmpty(xFunction.SelectedItem?.ToString()))
            {
                // The second argument names the fields to return, joined by '-'. The results are
                // read by position in that order: ProgCode, Current, Type, Mount, Knob, Colour.
                // The picker assignments below follow this order; for example index 1 goes
                // to xCurrent. Any change to this string must be matched in the index reads below.
                var _filterparameters = _priceListACRotaryFilterService.GetRSFilteredDataServices<PriceListACRotary>("Function", "ProgCode-Current-Type-Mount-Knob-Colour", xRotarySwitch.SelectedItem.ToString(),xFunction.SelectedItem.ToString(),"~~~~~~");
                if (_filterparameters.Any())
                {
                    FrameProgrammeCode.IsVisible = true;
                    xProgrammeCode.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[0]);

                    FrameCurrent.IsVisible = true;
                    xCurrent.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[1]);

                    FrameType.IsVisible = true;
                    xType.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[2]);

                    FrameMounting.IsVisible = true;
                    xMounting.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[3]);

                    FrameKnob.IsVisible = true;
                    xKnob.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[4]);

                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[5]);
                }
            }
        }

        private void xProgrammeCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            xCurrent.ItemsSource = null;
            xType.ItemsSource = null;
            xMounting.ItemsSource = null;
            xKnob.ItemsSource = null;
            xColor.ItemsSource = null;

            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            FrameCurrent.IsVisible = false;
            FrameType.IsVisible = false;
            FrameMounting.IsVisible = false;
            FrameKnob.IsVisible = false;
            FrameColor.IsVisible = false;

            PriceListTableServices _priceListTableServices = new PriceListTableServices();
            PriceListACRotaryFilterService _priceListACRotaryFilterService = new PriceListACRotaryFilterService();
            // Every later step tests xFunction and each upstream picker it reads before reading
            // SelectedItem. A switch with no Function options leaves xFunction empty, and then the
            // steps below never filter.
            if (xProgrammeCode.SelectedItem != null && !string.IsNullOrEmpty(xFunction.SelectedItem?.ToString()))
            {
                // Field order asked for: Current, Type, Mount, Knob, Colour. Indexes 0 to 4 below
                // are read against this order.
                var _filterparameters = _priceListACRotaryFilterService.GetRSFilteredDataServices<PriceListACRotary>("ProgCode", "Current-Type-Mount-Knob-Colour", xRotarySwitch.SelectedItem.ToString(), xFunction.SelectedItem.ToString(), xProgrammeCode.SelectedItem.ToString());
                if (_filterparameters.Any())
                {
                    FrameCurrent.IsVisible = true;
                    xCurrent.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[0]);

                    FrameType.IsVisible = true;
                    xType.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[1]);

                    FrameMounting.IsVisible = true;
                    xMounting.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[2]);

                    FrameKnob.IsVisible = true;
                    xKnob.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[3]);

                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[4]);
                }
            }
        }

        private void xCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            xType.ItemsSource = null;
            xMounting.ItemsSource = null;
            xKnob.ItemsSource = null;
            xColor.ItemsSource = null;

            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            FrameType.IsVisible = false;
            FrameMounting.IsVisible = false;
            FrameKnob.IsVisible = false;
            FrameColor.IsVisible = false;

            PriceListTableServices _priceListTableServices = new PriceListTableServices();
            PriceListACRotaryFilterService _priceListACRotaryFilterService = new PriceListACRotaryFilterService();
            if (xCurrent.SelectedItem != null && !string.IsNullOrEmpty(xFunction.SelectedItem?.ToString()) && xProgrammeCode.SelectedItem != null)
            {
                // From this step on, Current is converted to int before it is passed. A
                // non-numeric current value throws FormatException.
                var _filterparameters = _priceListACRotaryFilterService.GetRSFilteredDataServices<PriceListACRotary>("Current", "Type-Mount-Knob-Colour", xRotarySwitch.SelectedItem.ToString(), xFunction.SelectedItem.ToString(), xProgrammeCode.SelectedItem.ToString(), Convert.ToInt32(xCurrent.SelectedItem.ToString()));
                if (_filterparameters.Any())
                {
                    FrameType.IsVisible = true;
                    xType.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[0]);

                    FrameMounting.IsVisible = true;
                    xMounting.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[1]);

                    FrameKnob.IsVisible = true;
                    xKnob.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[2]);

                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[3]);
                }
            }
        }

        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            xMounting.ItemsSource = null;
            xKnob.ItemsSource = null;
            xColor.ItemsSource = null;

            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            FrameMounting.IsVisible = false;
            FrameKnob.IsVisible = false;
            FrameColor.IsVisible = false;

            PriceListTableServices _priceListTableServices = new PriceListTableServices();
            PriceListACRotaryFilterService _priceListACRotaryFilterService = new PriceListACRotaryFilterService();
            if (xType.SelectedItem != null && !string.IsNullOrEmpty(xFunction.SelectedItem?.ToString()) && xProgrammeCode.SelectedItem != null && xCurrent.SelectedItem != null)
            {
                // Mount is converted with Convert.ToInt32 from the next step on. At this step the
                // Type selection is still passed as a string.
                var _filterparameters = _priceListACRotaryFilterService.GetRSFilteredDataServices<PriceListACRotary>("Type", "Mount-Knob-Colour", xRotarySwitch.SelectedItem.ToString(), xFunction.SelectedItem.ToString(), xProgrammeCode.SelectedItem.ToString(), Convert.ToInt32(xCurrent.SelectedItem.ToString()), xType.SelectedItem.ToString());
                if (_filterparameters.Any())
                {
                    FrameMounting.IsVisible = true;
                    xMounting.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[0]);

                    FrameKnob.IsVisible = true;
                    xKnob.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[1]);

                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[2]);
                }
            }
        }

        private void xMounting_SelectedIndexChanged(object sender, EventArgs e)
        {
            xKnob.ItemsSource = null;
            xColor.ItemsSource = null;

            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            FrameKnob.IsVisible = false;
            FrameColor.IsVisible = false;

            PriceListTableServices _priceListTableServices = new PriceListTableServices();
            PriceListACRotaryFilterService _priceListACRotaryFilterService = new PriceListACRotaryFilterService();
            if (xMounting.SelectedItem != null && !string.IsNullOrEmpty(xFunction.SelectedItem?.ToString()) && xProgrammeCode.SelectedItem != null && xCurrent.SelectedItem != null && xType.SelectedItem != null)
            {
                // Mounting is passed as an int. Only Knob and Colour are asked for, at indexes 0
                // and 1.
                var _filterparameters = _priceListACRotaryFilterService.GetRSFilteredDataServices<PriceListACRotary>("Mount", "Knob-Colour", xRotarySwitch.SelectedItem.ToString(), xFunction.SelectedItem.ToString(), xProgrammeCode.SelectedItem.ToString(), Convert.ToInt32(xCurrent.SelectedItem.ToString()), xType.SelectedItem.ToString(), Convert.ToInt32(xMounting.SelectedItem.ToString()));
                if (_filterparameters.Any())
                {
                    FrameKnob.IsVisible = true;
                    xKnob.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[0]);

                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = DropDownHelper.LoadPicker<PriceListACRotary>(_filterparameters[1]);
                }
            }
        }

        private void xKnob_SelectedIndexChanged(object sender, EventArgs e)
        {
            xColor.ItemsSource = null;

            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            FrameColor.IsVisible = false;

            PriceListTableServices _priceListTableServices = new PriceListTableServices();
            PriceListACRotaryFilterService _priceListACRotaryFilterService = new PriceListACRotaryFilterService();
            if (xKnob.SelectedItem != null && !string.IsNullOrEmpty(xFunction.SelectedItem?.ToString()) && xProgrammeCode.SelectedItem != null && xCurrent.SelectedItem != null && xType.SelectedItem != null && xMounting.SelectedItem != null)
            {
                // Knob is now numeric too. The single field asked for is "Colour" at index 0. It
                // is loaded with LoadPickerWithOut, while the other steps use LoadPicker for
                // colour.
                var _filterparameters = _priceListACRotaryFilterService.GetRSFilteredDataServices<PriceListACRotary>("Knob", "Colour", xRotarySwitch.SelectedItem.ToString(), xFunction.SelectedItem.ToString(), xProgrammeCode.SelectedItem.ToString(), Convert.ToInt32(xCurrent.SelectedItem.ToString()), xType.SelectedItem.ToString(), Convert.ToInt32(xMounting.SelectedItem.ToString()), Convert.ToInt32(xKnob.SelectedItem.ToString()));
                if (_filterparameters.Any())
                {
                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = DropDownHelper.LoadPickerWithOut<PriceListACRotary>(_filterparameters[0]);
                }
            }
        }

        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            xMRP.Text = null;
            xCATNO.Text = null;
            xFeatures.Text = null;
            xDescription.Text = null;

            PriceListTableServices _priceListTableServices = new PriceListTableServices();
            PriceListACRotaryFilterService _priceListACRotaryFilterService = new PriceListACRotaryFilterService();
            if (xColor.SelectedItem != null && !string.IsNullOrEmpty(xFunction.SelectedItem?.ToString()) && xProgrammeCode.SelectedItem != null && xCurrent.SelectedItem != null && xType.SelectedItem != null && xMounting.SelectedItem != null && xKnob.SelectedItem != null)
            {
                // The last step passes every earlier choice. Current, Mounting, Knob and Colour go
                // through Convert.ToInt32, so a picker item that is not an integer throws
                // FormatException out of this event handler.
                var _filterparameters = _priceListACRotaryFilterService.GetRSFilteredDataServices<PriceListACRotary>("Colour", "", xRotarySwitch.SelectedItem.ToString(), xFunction.SelectedItem.ToString(), xProgrammeCode.SelectedItem.ToString(), Convert.ToInt32(xCurrent.SelectedItem.ToString()), xType.SelectedItem.ToString(), Convert.ToInt32(xMounting.SelectedItem.ToString()), Convert.ToInt32(xKnob.SelectedItem.ToString()), Convert.ToInt32(xColor.SelectedItem.ToString()));
                if (_filterparameters.Any())
                {
                    // Reads the fixed positions 46, 47, 50 and 52 of the list returned for the
                    // "Colour" step with an empty field list. The code that builds that list sets
                    // their meaning. A list with fewer than 53 entries throws here, and no catch
                    // guards it.
                    xMRP.Text = _filterparameters[46];
                    xCATNO.Text = _filterparameters[47];
                    xFeatures.Text = _filterparameters[50];
                    xDescription.Text = _filterparameters[52];
                }
            }
        }
        #endregion

        private async void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                PriceListTableServices _priceListTableServices = new PriceListTableServices();
                // The tapped name is checked again with Contains before the entry is filled.
                // Setting Text here raises TextChanged, which repeats the search and shows the
                // list again.
                var _projectName = await _priceListTableServices.GetAllAsync<ProjectDetail>(q => q.Project.Contains(e.Item.ToString()));
                if (_projectName.Any())
                {
                    ProjectSelectEntry.Text = e.Item.ToString();
                    ProjectNameList.IsVisible = false;
                }
            }
            catch(Exception _exceptionInfo)
            {
                await DisplayAlert("Alert!","Try Again.","OK");
            }
        }

        private async void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // HideLoading runs on the success path and in the catch, before the alert.
                UserDialogs.Instance.ShowLoading("Loading...");
                PriceListTableServices _priceListTableServices = new PriceListTableServices();
                // Sections are checked against Project names. If the tapped item matches nothing,
                // the entry is left unchanged.
                var _projectName = await _priceListTableServices.GetAllAsync<ProjectDetail>(q => q.Project.Contains(e.Item.ToString()));
                if (_projectName.Any())
                {
                    SelectSectionEntry.Text = e.Item.ToString();
                    SectionNameList.IsVisible = false;
                }
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception _exceptionInfo)
            {
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Alert!", "Try Again.", "OK");
            }
        }

        private async void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Cancel closes the whole page, not only the popup.
            await Navigation.PopAsync();
        }

        private async void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                PriceListTableServices _priceListTableServices = new PriceListTableServices();
                // Runs on every keystroke. Each edit starts a new query, and results may arrive
                // out of order. An empty text matches every project, because Contains("") is true.
                var _projectName = await _priceListTableServices.GetAllAsync<ProjectDetail>(q => q.Project.Contains(ProjectSelectEntry.Text));
                if (_projectName.Any())
                {
                    ProjectNameList.IsVisible = true;
                    ProjectNameList.ItemsSource = _projectName.Select(x => x.Project).Distinct().ToList();
                    errorProjectSelectEntry.IsVisible = false;

                    // The result is discarded and not awaited. Dropdowns may fill in from the
                    // project's last edited product after this handler returns, and any exception
                    // it raises is not caught here.
                    _ = DropDownHelper.LastEditedProductDropDown(_projectName.FirstOrDefault().ProjectDescription, xRotarySwitch, xFunction, xProgrammeCode, xCurrent, xType, xMounting, xKnob, xColor);
                }
                else
                {
                    ProjectNameList.IsVisible = false;
                    errorProjectSelectEntry.IsVisible = true;
                }
            }
            catch (Exception _exceptionInfo)
            {
                await DisplayAlert("Alert!", "Try Again.", "OK");
            }
        }

        private async void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                PriceListTableServices _priceListTableServices = new PriceListTableServices();
                // Looks up sections in the ProjectDetail.Project column, the same column the
                // project box uses. The section list therefore offers project names.
                var _projectName = await _priceListTableServices.GetAllAsync<ProjectDetail>(q => q.Project.Contains(SelectSectionEntry.Text));
                if (_projectName.Any())
                {
                    SectionNameList.IsVisible = true;
                    SectionNameList.ItemsSource = _projectName.Select(x => x.Project).Distinct().ToList();
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    SectionNameList.IsVisible = false;
                    errorSelectionSelectEntry.IsVisible = true;
                }
            }
            catch (Exception _exceptionInfo)
            {
                await DisplayAlert("Alert!", "Try Again.", "OK");
            }
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (xDiscount.Text != "")
            {
                // Text that is not an integer, or is negative, is rejected and the box cleared.
                // Clearing raises TextChanged again with "", which the outer check skips. Decimals
                // such as "12.5" are rejected.
                if (!int.TryParse(xDiscount.Text, out int x) || x < 0)
                {
                    errorDiscountLabel.IsVisible = true;
                    xDiscount.Text = "";
                }
                else if (x > 100)
                {
                    errorDiscountLabel.IsVisible = true;
                    xDiscount.Text = "";
                }
                else
                {
                    errorDiscountLabel.IsVisible = false;
                }
            }
        }

        private async void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            // Every picker's SelectedItem is dereferenced below, so each must be selected.
            if (xRotarySwitch.SelectedIndex < 0 || xFunction.SelectedIndex < 0 || xProgrammeCode.SelectedIndex < 0 || xCurrent.SelectedIndex < 0 || xType.SelectedIndex < 0 || xMounting.SelectedIndex < 0 || xKnob.SelectedIndex < 0 || xColor.SelectedIndex < 0)
            {
                await DisplayAlert("Alert", "Please select all the field(*).", "OK");
            }
            else
            {
                // Quantity comes from StepperQty, which is limited to 1 to 199. The discount text
                // may be empty. The product fields are whatever the Colour step last filled in,
                // and may still be null.
                await AddtoCartItems.AddRSDetailsToCart(ProjectSelectEntry.Text, SelectSectionEntry.Text, Convert.ToInt32(StepperQty.Value), 0, xDiscount.Text, "", LabelText.Text, xRotarySwitch.SelectedItem.ToString(), xFunction.SelectedItem.ToString(), xProgrammeCode.SelectedItem.ToString(), xCurrent.SelectedItem.ToString(), xType.SelectedItem.ToString(), xMounting.SelectedItem.ToString(), xKnob.SelectedItem.ToString(), xColor.SelectedItem.ToString(), xCATNO.Text, xDescription.Text, xMRP.Text, xFeatures.Text, "");
                // Leaves this page after the item is added.
                await Navigation.PopAsync();
            }
        }
    }
}
