/*
 * Runs a cascading product picker over MPCB records, which the constructor loads once from the
 * local database. Each picker handler (groups, protection, rating, type, frames) filters the full
 * list against the selections of every earlier picker and fills the next picker. When that next
 * picker has only one option, the handler selects it, which fires the following handler in turn.
 * The shared filteredMPCBList and the lstCount label hold the result: when exactly one record
 * remains, the label change makes the action add to cart, and otherwise tapping explores all
 * matches. Adding to cart opens a popup whose project, section and discount entries are validated
 * before the record is written and the toolbar badge is refreshed.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.ControlGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.Selection;
using CyleRa.View.SharedItemsExplore;

using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using System.Threading;


namespace CyleRa.View.Selection.ControlGear {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MPCBView : ContentPage {
        /// <summary>
        /// Distinct option lists for each picker level, each sorted through PadNumbers. Each one is
        /// rebuilt from the current filtered subset when the picker above it changes.
        /// </summary>
        public List<string> lststrGroups { get; set; }
        public List<string> lststrProtection { get; set; }
        public List<string> lststrRating { get; set; }
        public List<string> lststrType { get; set; }
        public List<string> lststrFrames { get; set; }

        /// <summary>
        /// Distinct project and section ids taken from the price-list selections. They are merged
        /// into the name suggestion lists only when the cart held items at construction.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// Records matching every picker selection made so far. Explore and add-to-cart both read
        /// it. It starts as the same list instance as lstMPCB and is later replaced by new lists,
        /// never changed in place.
        /// </summary>
        public List<MPCB> filteredMPCBList = new List<MPCB>();
        List<MPCB> lstMPCB = new List<MPCB>();
        MPCBDB objMPCBDB = new MPCBDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
           ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Suggestion sources for the project and section entries. They stay null when the cart was
        /// empty at construction, and the text-changed handlers check for that.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Set only when the data has exactly one group; otherwise it stays null.
        /// </summary>
        public string SingleItem { get; set; }

        /// <summary>
        /// Holds the last discount parsed from xDiscount. The default 0 passes validation, and -1
        /// marks text that could not be parsed, so validation rejects it.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList;

        CartDB objCartDB = new CartDB();
        public bool isSelectedfromSectionList;
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Sizes the controls as fractions of the screen, loads the data, and builds the suggestion
        /// lists, in that order.
        /// </summary>
        public MPCBView() {
            InitializeComponent();
            // For example, on a 1000-unit-tall screen the submit bar gets 70 units and the popup
            // 500 units.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;
            // The full record list is loaded only here. Every picker handler filters from this
            // copy, not from the database.
            lstMPCB = objMPCBDB.GetMPCBList().ToList();
            // OrderBy runs before Distinct, and Distinct keeps first-occurrence order, so the
            // sorted order survives. For example, "10A" and "2A" come out as "2A", "10A".
            lststrGroups = lstMPCB.Select(s => s.Groups).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // With one group, the Groups handler later hides the groups frame once that group is
            // selected.
            if(lststrGroups.Count == 1) {
                SingleItem = lststrGroups.FirstOrDefault();
                   
            }          
            // Until a group is picked, explore works on every record and the count shows the full
            // total.
            filteredMPCBList = lstMPCB;
            lstCount.Text = lstMPCB.Count.ToString();

            
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart already has rows, so on an empty cart both
            // name lists stay null.
            if (lstcart.Count > 0) {
                objPriceListProduct_SelectionModel= objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject  = objPriceListProduct_SelectionModel.Select(d=>d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d=>d.IdSectionName).Distinct().ToList();
                // Cart names come first, then the price-list ids are appended and the whole list
                // is de-duplicated, so a name found in both sources appears once.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
                
            }
            // Assigned last, so XAML bindings read the lists already filled above.
            BindingContext = this;
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters so text sorts in numeric order. For
        /// example, "2.5A" becomes "0000000002.0000000005A" and "16A" becomes "0000000016A", so 2.5
        /// sorts before 16. Runs already longer than ten digits are left as they are. Regex.Replace
        /// throws on null input.
        /// </summary>
        public static string PadNumbers(string input) {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Opens the cart page on top of this one.
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e) {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// First level of the cascade. It filters by the chosen group only, fills and shows the
        /// protection picker, and hides the type, frames, detail and recommendation frames so no
        /// stale lower choices stay visible.
        /// </summary>
        private void xGroups_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                object selectedOption = (sender as Picker).SelectedItem;
                
                if (selectedOption != null) {
                    filteredMPCBList = lstMPCB.Where(s => s.Groups.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMPCBList.Count().ToString();
                    lststrProtection = filteredMPCBList.Select(s => s.Protection).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrProtection != null && lststrProtection.Count > 0) {
                        xProtection.ItemsSource = lststrProtection;
                        FrameProtection.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameType.IsVisible = false;
                        FrameFrames.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrGroups.Count == 1) {
                            FrameGroups.IsVisible = false;
                        }
                        // Selecting the only option fires xProtection_SelectedIndexChanged, which
                        // carries the cascade on without user input.
                        if (lststrProtection.Count == 1) {
                            xProtection.SelectedItem = lststrProtection.FirstOrDefault();
                        }

                    }
                }
            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }

        }

        /// <summary>
        /// Second level. It filters again from the full list on both the current group picker value
        /// and the chosen protection, then opens the rating picker. string.Equals(object) matches
        /// only a string with the same value.
        /// </summary>
        private void xProtection_SelectedIndexChanged(object sender, EventArgs e) {
            object selectedOption;
            try {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null) {
                    filteredMPCBList = lstMPCB.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Protection.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMPCBList.Count().ToString();
                    lststrRating = filteredMPCBList.Select(s => s.Rating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrRating != null && lststrRating.Count > 0) {
                        xRating.ItemsSource = lststrRating;
                        FrameRating.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameType.IsVisible = false;
                        FrameFrames.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        // With a single rating, selecting it here triggers the rating handler, so
                        // one tap can run down several levels.
                        if (lststrRating.Count == 1) {
                            xRating.SelectedItem = lststrRating.FirstOrDefault();

                        }
                    }
                }
            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }
        }

        /// <summary>
        /// Third level. It matches group, protection and the chosen rating, then opens the type
        /// picker and hides frames and details.
        /// </summary>
        private void xRating_SelectedIndexChanged(object sender, EventArgs e) {
            object selectedOption;
            try {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null) {
                    filteredMPCBList = lstMPCB.Where(s => s.Groups.Equals(xGroups.SelectedItem)&& s.Protection.Equals(xProtection.SelectedItem) && s.Rating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMPCBList.Count().ToString();
                    lststrType = filteredMPCBList.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrType != null && lststrType.Count > 0) {
                        xType.ItemsSource = lststrType;
                        FrameType.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameFrames.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // Selecting the only type here fires xType_SelectedIndexChanged.
                        if(lststrType.Count== 1) {
                            xType.SelectedItem = lststrType.FirstOrDefault();
                            
                        }
                    }
                }
            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }
        }

        /// <summary>
        /// Fourth level. It matches all three earlier picker values plus the chosen type, then
        /// fills the frames picker and hides the detail frame.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e) {
            object selectedOption;
            try {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null) {
                    filteredMPCBList = lstMPCB.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Protection.Equals(xProtection.SelectedItem)&& s.Rating.Equals(xRating.SelectedItem) && s.Type.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMPCBList.Count().ToString();
                    lststrFrames = filteredMPCBList.Select(s => s.Frames).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFrames != null && lststrFrames.Count > 0) {
                        xFrames.ItemsSource = lststrFrames;
                        FrameFrames.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // Selecting the only frame here fires xFrames_SelectedIndexChanged, which
                        // may end with a single record.
                        if (lststrFrames.Count == 1) {
                            xFrames.SelectedItem = lststrFrames.FirstOrDefault();

                        }
                    }
                }
            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }
        }

        /// <summary>
        /// Last level. It matches all five values, and details are shown only when exactly one
        /// record remains.
        /// </summary>
        private void xFrames_SelectedIndexChanged(object sender, EventArgs e) {
            object selectedOption;
            try {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null) {
                    filteredMPCBList = lstMPCB.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Protection.Equals(xProtection.SelectedItem) && s.Rating.Equals(xRating.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Frames.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMPCBList.Count().ToString();
                    // Compares against the text set on the line above. The same text change fires
                    // lstCount_PropertyChanged, which switches the button label.
                    if (lstCount.Text == "1") {
                        var selectedMCD = filteredMPCBList.FirstOrDefault();
                        xCATNO.Text = selectedMCD.CATNO;
                        xDescription.Text = selectedMCD.Description;
                        var mrp = selectedMCD.MRP;
                        xFeatures.Text = selectedMCD.Features;
                        xMRP.Text = mrp.ToString();
                        xRecommedProduct.IsVisible = true;
                        FrameMCD.IsVisible = true;
                        // Records which catalogue number the user viewed under its family and
                        // subfamily.
                        UserBrowsingData.FillData(selectedMCD.CATNO, "Controlgear", "MPCB", null);
                    } else {
                        // When more than one record matches, or none does, the details stay hidden
                        // and the action label stays "Explore".
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                    }



                }

            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }
        }

        /// <summary>
        /// Acts on the action label set by lstCount_PropertyChanged. "Explore" lists every matching
        /// record, and any other label opens the add-to-cart popup.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, EventArgs e) {
            try {
                if (LabelText.Text == "Explore") {
                    var lstCart = new List<Cart>();
                    Cart Objcart = null;
                    // Builds one Cart per filtered record, each with the same quantity parsed from
                    // QuantityLabel. A non-integer label text throws there, and the catch below
                    // logs it.
                    foreach (var objMPCB in filteredMPCBList) {
                        Objcart = new Cart() {
                            CATNO = objMPCB.CATNO,
                            Description = objMPCB.Description,
                            MRP = objMPCB.MRP,
                            Features = objMPCB.Features,
                            SubFamily = "MPCB",
                            Family = "Controlgear",
                            Quantity = Convert.ToInt32(QuantityLabel.Text)

                        };
                        lstCart.Add(Objcart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstCart, ""));
                } else {
                    // Shows the overlay and popup, then disables and dims the page behind them
                    // until btnokayAddtoCart or btnCancel restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }



            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }
        }


        /// <summary>
        /// Fills the entry from the tapped suggestion and hides the list. The new text matches a
        /// name exactly, so the text-changed handler returns early and the list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e) {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
            
        }

        /// <summary>
        /// Offers case-insensitive substring suggestions. For example, with names "Alpha" and
        /// "Beta", typing "al" shows just "Alpha". Typing "alpha" matches exactly, so the handler
        /// returns early and leaves the list as it was.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e) {
            if (lstStrProjectName != null) {
                List<string> filterdProject = new List<string>();
                var count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                filterdProject = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                // An exact match means a known name has been chosen, so the list and error state
                // are left untouched.
                if (count > 0) {
                    return;
                }
                if (filterdProject.Count() > 0) {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = filterdProject;
                } else {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Empty text matches every name through Contains, so the list would open. This
                // check hides it again and shows the error instead.
                if (ProjectSelectEntry.Text == "") {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            } else {
                errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Same suggestion logic as the project entry, applied to the section entry and its list.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e) {
            if (lstStrSectionName != null) {
                List<string> filterdSelection = new List<string>();
                var count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                filterdSelection = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0) {
                    return;
                }
                if (filterdSelection.Count() > 0) {
                    SectionNameList.ItemsSource = filterdSelection;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                } else {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                // As with projects, empty text would show all sections, so the list is hidden and
                // the error shown.
                if (SelectSectionEntry.Text == "") {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                }
            } else {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Fills the section entry from the tapped suggestion. The exact match makes
        /// SelectSectionEntry_TextChanged return early, so the list stays hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e) {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Mirrors the stepper value into QuantityLabel. Explore and add-to-cart parse that label
        /// with Convert.ToInt32, so it must hold a whole number.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e) {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                // The pattern is anchored, so mixed text like "5a" fails it and sets discountValue
                // to -1, which ValidateFieldsInput refuses.
                bool isValidValue = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // True whenever the text is not empty.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty) {
                    if (isValidValue) {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Valid discounts lie in the range 0 to under 100. For example, "12.5" is
                        // accepted, while "100" and "-3" show the error but are still stored in
                        // discountValue.
                        if (discountValue < 0 || discountValue >= 100) {
                            errorDiscountLabel.IsVisible = true;

                        } else {
                            errorDiscountLabel.IsVisible = false;
                        }

                    } else {
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                } else {
                    // An empty entry means no discount, so 0 passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }
        }

        /// <summary>
        /// Adds the filtered record to the cart after validation. A row with the same catalogue
        /// number, project and section that still has status false is treated as a duplicate.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e) {
            string objCatNo;
            try {
                if (ValidateFieldsInput()) {
                    var objCartlist = new Cart();
                    // Only rows with status false count, so a row with another status does not
                    // block adding the same item again.
                    var lstCartDB = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses only the first filtered record. The popup is
                    // reached when the count is 1, so that is the shown record.
                    objCatNo = filteredMPCBList.FirstOrDefault().CATNO;
                    var foundItem = lstCartDB.Find(s => s.CATNO.Equals(objCatNo)&& s.ProjectName.Equals(ProjectSelectEntry.Text)&& s.SectionName.Equals(SelectSectionEntry.Text));

                    if (foundItem != null) {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    // One Cart instance is filled and passed to AddToCart on each pass.
                    foreach (var objMPCB in filteredMPCBList) {
                        objCartlist.CATNO = objMPCB.CATNO;
                        objCartlist.Description = objMPCB.Description;
                        objCartlist.MRP = objMPCB.MRP;
                        objCartlist.Features = objMPCB.Features;
                        objCartlist.Family = "Controlgear";
                        objCartlist.SubFamily = "MPCB";
                        objCartlist.ItemAddedDate = DateTime.Now;
                        objCartlist.ProjectName = ProjectSelectEntry.Text;
                        objCartlist.SectionName = SelectSectionEntry.Text;
                        objCartlist.IsSavedToServer = false;
                        objCartlist.status = false;
                        objCartlist.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        // The discount is parsed here from the entry text. ValidateFieldsInput has
                        // already checked discountValue, which is set from the same text.
                        if (xDiscount.Text != "" || xDiscount.Text != string.Empty) {
                            objCartlist.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }


                        objCartDB.AddToCart(objCartlist);

                    }
                    // Closes the overlay and re-enables the page. The opacity is set to 0.9 here,
                    // while btnCancel_Clicked sets it to 1.
                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;
                    lstcart = objCartDB.GetCartlist().ToList();
                    // The badge shows the number of cart rows with status false. It is set only
                    // when the page has a toolbar item, as in UpdatSelectionView.
                    int count = lstcart.Where(s => s.status.Equals(false)).Count();
                    if (ToolbarItems.Count > 0) {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
                    }
                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                }
            } catch (Exception e2) {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName,
                    e2.Message, e2.StackTrace, Convert.ToString(e2.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup without saving and restores the page to full opacity and input.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e) {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Runs on every property change of the count label, not only Text. It keeps the action
        /// label in step with the count: "Add to Cart" for exactly one match, "Explore" otherwise.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (lstCount != null) {
                if (lstCount.Text == "1") {
                    LabelText.Text = "Add to Cart";
                } else {
                    LabelText.Text = "Explore";
                }
            }
        }

        /// <summary>
        /// Checks project, then section, then discount, and stops at the first failure. Each
        /// failure shows only its own error and hides the errors of the earlier fields.
        /// </summary>
        public bool ValidateFieldsInput() {
            
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null) {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;

                return false;
            }
            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null) {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }

            // The check uses discountValue as xDiscount_TextChanged set it, not the entry's current
            // text.
            if ((discountValue < 0 || discountValue >= 100)) {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            } else {
                errorDiscountLabel.IsVisible = false;
            }


            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        /// <summary>
        /// Each time the page appears, it either leaves when there is no data or refreshes the cart
        /// badge. Any exception thrown here is swallowed.
        /// </summary>
        protected override void OnAppearing() {
            try {
                // With no MPCB records the page shows a warning and pops itself.
                if (lstMPCB == null || lstMPCB.Count == 0) {
                    DisplayAlert("Warning", "No Data in MPCB", "Ok");
                    Navigation.PopAsync();
                } else {
                    UpdatSelectionView();
                }


            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Counts cart rows with status false and shows that number on the first toolbar item. With
        /// no toolbar item, nothing is set.
        /// </summary>
        public void UpdatSelectionView() {
            
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0) {
                // Blocks the calling thread for 300 ms before the badge is set.
                Thread.Sleep(300);
                
                
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
            }

        }


    }
}
