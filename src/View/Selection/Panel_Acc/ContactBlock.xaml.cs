/*
 * Shows one product catalogue section stored in local SQLite and lets the user narrow it with
 * three cascading pickers: product, then family, then function. Each picker handler filters the
 * full list held in lstContactBlockModel again and stores the result in filteredContactBlockModel,
 * which the Explore and add-to-cart actions then read. The count written to lstCount decides
 * whether the action label reads "Explore" or "Add to Cart". Explore copies every remaining record
 * into unsaved Cart objects for SharedExploreItems. Add to Cart opens a popup that takes a project
 * name, a section name, a quantity and a discount, validates them and writes cart rows. The cart
 * badge on the first toolbar item is refreshed each time the page appears and after each
 * successful add.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.Model.PannelAcc_Model.ContactBlock;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.ContactBlockDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.Interface;
using CyleRa.DatabaseSqlLite;
using System.Collections.ObjectModel;
using CyleRa.View.CartView;
using CyleRa.Services;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.View.SharedItemsExplore;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactBlock : ContentPage
    {
        /// <summary>
        /// Last value parsed by xDiscount_TextChanged from valid numeric text, set back to 0 when
        /// the entry is emptied; ValidateFieldsInput reads it. Text that is not numeric leaves the
        /// previous value in place.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Distinct product names from every record, in the padded-number order made by PadNumbers;
        /// filled once in the constructor. A count of 1 hides the product picker.
        /// </summary>
        public List<string> lstProduct
        {
            set;
            get;
        }
        /// <summary>
        /// Distinct families of the selected product, rebuilt on each product choice and used as
        /// the family picker's items.
        /// </summary>
        public List<string> lstFamily
        {
            set;
            get;
        }
        /// <summary>
        /// Distinct functions for the selected product and family, rebuilt on each family choice
        /// and used as the function picker's items.
        /// </summary>
        public List<string> lstFunction
        {
            set;
            get;
        }
        /// <summary>
        /// Set only when exactly one product exists; otherwise it stays null.
        /// </summary>
        public string SingleItem
        {
            set;
            get;
        }
        /// <summary>
        /// Distinct IdProjectName values from the price-list selection table; filled only when the
        /// cart already holds rows.
        /// </summary>
        public List<string> listProject
        {
            get;
            set;
        }
        /// <summary>
        /// Distinct IdSectionName values from the price-list selection table; filled only when the
        /// cart already holds rows.
        /// </summary>
        public List<string> listSelection
        {
            get;
            set;
        }
        /// <summary>
        /// Suggestion source for the project entry: cart project names merged with price-list
        /// project names, with repeats removed. It stays null when the cart is empty, and
        /// ProjectSelectEntry_TextChanged then does nothing.
        /// </summary>
        public List<string> lstStrProjectName
        {
            set;
            get;
        }
        /// <summary>
        /// Suggestion source for the section entry, built like lstStrProjectName and also null when
        /// the cart is empty.
        /// </summary>
        public List<string> lstStrSectionName
        {
            set;
            get;
        }
        /// <summary>
        /// Current subset after the picker choices. It starts as the same list instance as
        /// lstContactBlockModel, so Explore before any choice covers every record.
        /// </summary>
        public List<ContactBlockModel> filteredContactBlockModel = new List<ContactBlockModel>();
        /// <summary>
        /// Full record list, loaded once in the constructor. Each picker handler filters from this
        /// list rather than from the previous subset.
        /// </summary>
        List<ContactBlockModel> lstContactBlockModel = new List<ContactBlockModel>();
        ContactBlockSqlDB objContactBlockSqlDB = new ContactBlockSqlDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows cached by the constructor and UpdatSelectionView; the Explore and add handlers
        /// declare locals of the same name instead of using it.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Both flags are only ever set to true, when a suggestion is tapped; typing does not clear
        /// them.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Sizes the layout from screen metrics, loads the records and the suggestion lists, and
        /// binds the page to itself. If any step throws, the error is logged and the later steps
        /// are skipped, so the lists may stay empty or null.
        /// </summary>
        public ContactBlock()
        {
            InitializeComponent();
            try
            {
                //To set dynamic size for screen
                this.StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                this.Gridmain.HeightRequest = App.Screen_Height;
                this.mainStack.HeightRequest = App.Screen_Height;
                this.SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                this.ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                this.FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                this.FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                this.btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                this.btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                this.StackSubmit.WidthRequest = App.Screen_Width;
                this.exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                this.LabelText.WidthRequest = App.Screen_Width * 0.7;


                // If this load throws, lstContactBlockModel keeps its empty initial list and
                // OnAppearing then closes the page.
                lstContactBlockModel = objContactBlockSqlDB.GetContactBlockList().ToList();

                // Sorting by the padded form orders names by numeric value: "Pack 2" becomes "Pack
                // 0000000002" and "Pack 10" becomes "Pack 0000000010", so "Pack 2" comes first,
                // while a plain string sort would put "Pack 10" first.
                lstProduct = lstContactBlockModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }
                // Shares the full list until a picker narrows it, so the count below and the
                // Explore action both start from every record.
                filteredContactBlockModel = lstContactBlockModel;

                // lstCount_PropertyChanged reads this text to choose between "Add to Cart" for
                // exactly one record and "Explore" otherwise.
                lstCount.Text = lstContactBlockModel.Count.ToString();

                // Project and section suggestions are built only when the cart has at least one
                // row; with an empty cart both suggestion lists stay null.
                lstcart = objCartDB.GetCartlist().ToList();
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    // Cart names come first, so they keep their cart order at the head of each
                    // suggestion list.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Merges and removes repeats: cart names ["A","B"] plus price-list names
                    // ["B","C"] give ["A","B","C"].
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    // The full lists are the first item sources; the text-changed handlers replace
                    // them with filtered lists as the user types.
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Binds the page to itself so the XAML can reach the public list properties.
                BindingContext = this;
            }
            catch (Exception exception)
            {
                // Every handler on this page logs failures the same way: the page type name, the
                // declaring type of the failing method, the message, the stack trace and any inner
                // exception as text.
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                               currentClassName,
                                                               exception.Message,
                                                               exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }
        }

        /// <summary>
        /// To navigate to cart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Pushes a new cart page on each tap.
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Pads every run of digits to ten characters with leading zeros, so an ordinal string
        /// comparison orders numbers by value; "2P" becomes "0000000002P". Runs already ten digits
        /// or longer are left unchanged, and a null input makes Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// First stage of the cascade: filters the full list by product, shows the count and the
        /// family picker, and hides the function picker and the detail views left over from an
        /// earlier choice.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker has no selection; nothing changes in that
                // case.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filtering from the full list means a new product discards any family or
                    // function chosen before.
                    filteredContactBlockModel = lstContactBlockModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredContactBlockModel.Count.ToString();
                    lstFamily = filteredContactBlockModel.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        FrameFamily.IsVisible = true;
                        xFamily.ItemsSource = lstFamily;
                        // Hides the later stages so a function or detail card from the previous
                        // product is not left on screen.
                        FrameFunction.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With a single product there is nothing to choose, so the product picker
                        // is hidden.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // A single family is selected automatically, so the cascade can move on to
                        // the function stage without a tap.
                        if (lstFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lstFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                               currentClassName,
                                                               exception.Message,
                                                               exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }

        }

        /// <summary>
        /// Second stage: narrows to the chosen family within the product still selected in
        /// xProduct, then fills and shows the function picker.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Both conditions are needed because the same family name can appear under
                    // several products, and the records come from the full list, not from the
                    // product subset.
                    filteredContactBlockModel = lstContactBlockModel.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredContactBlockModel.Count.ToString();
                    lstFunction = filteredContactBlockModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFunction != null && lstFunction.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunction;
                        // The detail card stays hidden until a function narrows the result.
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single function is selected automatically, which moves the cascade on
                        // to the detail stage.
                        if (lstFunction.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunction.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                               currentClassName,
                                                               exception.Message,
                                                               exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }

        }

        /// <summary>
        /// Last stage: matches all three picker values. Exactly one match shows its details and
        /// records the view; any other count hides the details.
        /// </summary>
        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Picker).SelectedItem != null)
            {
                try
                {
                    // Reads the selected values from all three pickers instead of from sender, so
                    // a record must match the product, the family and the function.
                    filteredContactBlockModel = lstContactBlockModel.Where(s => (s.Functions.Equals(xFunction.SelectedItem)) && (s.Family.Equals(xFamily.SelectedItem)) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredContactBlockModel.Count().ToString();
                    // For example, two records with the same product, family and function leave a
                    // count of 2: the details stay hidden and the label reads "Explore".
                    if (filteredContactBlockModel.Count == 1)
                    {
                        ContactBlockModel objSingleItem = filteredContactBlockModel.FirstOrDefault();
                        xDescription.Text = objSingleItem.Description;
                        xMRP.Text = objSingleItem.MRP.ToString();
                        xCATNO.Text = objSingleItem.CATNO;
                        // Trailing whitespace is trimmed from the features text before it is
                        // shown.
                        xFeatures.Text = objSingleItem.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        //Passing CATNO to UserBrowsingData for recording the number of times the CATNO is browsed
                        UserBrowsingData.FillData(objSingleItem.CATNO, "Panel Accessories", "Contact Block", null);

                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception exception)
                {
                    string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                                   currentClassName,
                                                                   exception.Message,
                                                                   exception.StackTrace,
                                                                   Convert.ToString(exception.InnerException));
                }
            }

        }

        /// <summary>
        /// The label text chooses the action. "Explore" copies each filtered record into a new Cart
        /// object and opens SharedExploreItems with that list. Any other text, which is "Add to
        /// Cart" when one record remains, opens the project/section popup over a dimmed, disabled
        /// main layout.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // These Cart objects are handed straight to the explore page and are not
                    // written to the cart database here.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objcart = null;
                    foreach (ContactBlockModel objmodel in filteredContactBlockModel)
                    {
                        objcart = new Cart();
                        objcart.CATNO = objmodel.CATNO;
                        objcart.Description = objmodel.Description;
                        objcart.MRP = objmodel.MRP;
                        objcart.Features = objmodel.Features;
                        objcart.SubFamily = "Contact Block";
                        objcart.Family = "Panel Accessories";
                        // Every row takes the quantity currently in QuantityLabel, which
                        // StepperQty_ValueChanged sets. Text that does not parse as an integer
                        // throws; the catch logs it and no page is pushed.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // The popup stays open until Cancel or a successful add restores the main
                    // layout.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }

            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                               currentClassName,
                                                               exception.Message,
                                                               exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }
        }

        /// <summary>
        /// Raised for every property change on the count label, but only its Text is compared: "1"
        /// gives "Add to Cart", and any other value, "0" included, gives "Explore".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The check skips calls that arrive while the lstCount field is still null.
            if (lstCount != null)
            {
                if (lstCount.Text == "1")
                {
                    LabelText.Text = "Add to Cart";
                }
                else
                {
                    LabelText.Text = "Explore";
                }
            }
        }

        /// <summary>
        /// Filters the project suggestions by a case-insensitive substring match on the typed text;
        /// typing "pl" matches "Plant A". Any typing also hides the project error label. Nothing
        /// happens when the suggestion list is null, which is the case when the cart was empty at
        /// construction.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lst = new List<string>();
                    lst = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    // The list is shown only when at least one name matches.
                    if (lst.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lst;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Empty text is a substring of every name, so it would match all of them; the
                    // list is hidden explicitly instead.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                               currentClassName,
                                                               exception.Message,
                                                               exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Copies the tapped name into the entry. The list is hidden after the text is set, because
        /// the text-changed filter shows the list again whenever the new text matches a name.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Section counterpart of ProjectSelectEntry_TextChanged: the same case-insensitive
        /// substring filter, applied to lstStrSectionName.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lst = new List<string>();
                    lst = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lst.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lst;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }
                    // Empty text would match every section, so the list is hidden explicitly.
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentClassName,
                                                               exception.Message, exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }
        }

        /// <summary>
        /// Copies the tapped section into the entry. The list is hidden after the text is set, for
        /// the same reason as the project list.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Adds the shown record to the cart after validation. An unsubmitted cart row with the
        /// same CATNO, project and section counts as a duplicate and is refused with a toast.
        /// Otherwise rows are written, the popup layer is closed, the badge count is refreshed and
        /// a success toast is shown.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objcart = new Cart();
                    // Only rows with status false count as current cart contents for the duplicate
                    // check.
                    List<Cart> lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only while the label reads "Add to Cart", which means one
                    // record remains; its CATNO is the key for the duplicate check.
                    objCatNo = filteredContactBlockModel.FirstOrDefault().CATNO;
                    // Comparison is exact and case-sensitive, so project "Plant A" and "plant a"
                    // count as different entries.
                    var selectCatnoWithProject = lstcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (selectCatnoWithProject != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Writes one AddToCart call per filtered record, each stamped with the
                        // entered project, section and quantity and marked unsaved with status
                        // false.
                        foreach (ContactBlockModel objmodel in filteredContactBlockModel)
                        {
                            objcart.CATNO = objmodel.CATNO;
                            objcart.Description = objmodel.Description;
                            objcart.MRP = objmodel.MRP;
                            objcart.Features = objmodel.Features;
                            objcart.SubFamily = "Contact Block";
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.Family = "Panel Accessories";
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // A blank discount leaves DiscountPercentage at its default; a
                            // non-blank one has already been checked by ValidateFieldsInput.
                            if (!string.IsNullOrEmpty(xDiscount.Text))
                            {
                                objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(objcart);
                        }

                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Reads the cart again so the badge shows the count that includes the row
                        // just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartItemCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item, and only when the page has
                        // toolbar items.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartItemCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }

                }
            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                               currentClassName,
                                                               exception.Message,
                                                               exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }
        }

        /// <summary>
        /// Checks the project, then the section, then the discount, and stops at the first failure,
        /// showing only that field's error label and returning false. On success it hides all three
        /// error labels and returns true.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            bool isValidatedOk = false;
            if ((ProjectSelectEntry.Text == "") || (ProjectSelectEntry.Text == null))
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                isValidatedOk = false;
                return isValidatedOk;
            }

            if ((SelectSectionEntry.Text == "") || (SelectSectionEntry.Text == null))
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                // Hides the project error so only the section error is visible.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                isValidatedOk = false;
                return isValidatedOk;
            }

            // The allowed discount is 0 up to, but not including, 100. discountValue holds the
            // last numeric text entered and is 0 once the entry is cleared; text that does not
            // parse as a number is refused.
            if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out decimal parsedDiscount)))
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                isValidatedOk = false;
                return isValidatedOk;
            }

            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            isValidatedOk = true;
            return isValidatedOk;
        }

        /// <summary>
        /// Runs each time the page is shown, including on return from the cart page. With no
        /// records it alerts and leaves the page; otherwise it refreshes the badge.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // Also covers a constructor whose load threw, since the list then keeps its empty
                // initial value.
                if (lstContactBlockModel == null || lstContactBlockModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Contact Block", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentClassName,
                                                       exception.Message, exception.StackTrace,
                                                       Convert.ToString(exception.InnerException));
            }

        }

        /// <summary>
        /// Counts the cart rows with status false and shows that number on the first toolbar item.
        /// It sleeps 300 ms on the calling thread before setting the badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartItemCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartItemCount), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Closes the popup and restores the main layout at full opacity; the project, section,
        /// quantity and discount values stay as entered.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Shows the stepper's new value as text; btnokayAddtoCart_Clicked and the Explore handler
        /// parse this text as the quantity.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Checks the discount as it is typed. The pattern allows an optional minus sign, digits,
        /// and an optional fraction with digits after the point: "12", "-5" and "7.5" pass, while
        /// "7.", ".5" and "1e2" do not. Valid values from 0 up to, but not including, 100 hide the
        /// error label. Empty text resets the value to 0.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (!string.IsNullOrEmpty(xDiscount.Text))
                {
                    if (isNumeric == true)
                    {
                        // For example, "150" sets discountValue to 150, which shows the error, and
                        // ValidateFieldsInput refuses it until the text changes.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        if (discountValue < 0 || discountValue >= 100)
                        {
                            errorDiscountLabel.IsVisible = true;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        // Non-numeric text shows the error but keeps the earlier discountValue;
                        // ValidateFieldsInput parses the text again, so the add is still refused.
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty entry means no discount, and this counts as valid.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception exception)
            {
                string currentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name,
                                                               currentClassName,
                                                               exception.Message,
                                                               exception.StackTrace,
                                                               Convert.ToString(exception.InnerException));
            }
        }
    }
}
