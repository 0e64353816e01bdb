/*
 * Drives a chain of pickers that narrows a spare part choice one level at a time, then shows the
 * chosen item's catalog number, description, price and features and lets the user add it to a cart
 * under a project and section. The product picker seeds the family list from
 * SpareView.lstFamilyCollection. Each later picker handler finds rows in
 * pAgriProducts.lstPrescription whose Table names the next level, whose FColumn names the current
 * level and whose FColumnVal equals the current selection, then fills the next picker with their
 * distinct Values. A choice at a level clears the pickers below it and hides their frames, so the
 * chain is walked in order: family, sub family, spare, relay range, contact, voltage, range. The
 * range choice fills the labels that the add-to-cart button reads, and the project and section
 * picks store values in App and CartDB static fields that the section search and cart use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.Model;
using CyleRa.CalculationLibrary;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SparesView : ContentPage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:CyleRa.View.Selection.Agri_Products.SparesView" /> class.
        /// </summary>
        public SparesView()
        {
            // Builds the page's controls from its XAML; every named control the handlers below
            // touch is set up here, so no handler can run before this call.
            InitializeComponent();
        }
        #endregion

        #region Tapped Events

        /// <summary>
        /// Called when [stack gesture explore tapped].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            // The popup opens when it is hidden and the count frame collapses. Otherwise it hides
            // and the count frame goes back to a width of 80, so each tap flips between the two
            // states.
            if (!AbsoluteLay.IsVisible)
            {
                exploreCounts.WidthRequest = 0;
                AbsoluteLay.IsVisible = true;
            }
            else
            {
                exploreCounts.WidthRequest = 80;
                AbsoluteLay.IsVisible = false;
            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xProduct control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item is cast to Spare below, so the product picker must hold Spare
            // objects; any other item type throws an InvalidCastException, and nothing in this
            // handler catches it.
            Picker pk = sender as Picker;

            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();

            //Filtering the Family ,SubFamily from the Spares Table
            if (((Spare)pk.SelectedItem).ProRequest.Equals("FAMILY"))
            {
                // The "FAMILY" branch shows only the family frame and lists El2 values, while the
                // other branch shows every frame and lists El3 values; both first clear every
                // picker from family down so no choice left from an earlier product remains.
                FrameMCD.IsVisible = true;
                lstCount.WidthRequest = 1;
                DistinctList.Clear();
                filtered.Clear();
                xFamily.Items.Clear();
                xSubFamily.Items.Clear();
                xSpare.Items.Clear();
                xRange.Items.Clear();
                xRelayRange.Items.Clear();
                xVoltage.Items.Clear();
                xContact.Items.Clear();

                FrameFamily.IsVisible = true;
                FrameSubFamily.IsVisible = false;
                FrameSpare.IsVisible = false;
                FrameRelayRange.IsVisible = false;
                FrameVoltage.IsVisible = false;
                FrameContact.IsVisible = false;
                FrameRange.IsVisible = false;
                xRecommedProduct.IsVisible = false;

                var itemSelect = SpareView.lstFamilyCollection.Select(x => x.El2);
                foreach (var item in itemSelect)
                {
                    filtered.Add(item);
                }

                // Distinct keeps the first occurrence of each value in source order, and then the
                // first distinct value is dropped whatever it is. For El2 values "F", "A", "B",
                // "A" the list becomes "F", "A", "B" and then "A", "B", so xFamily offers two
                // items. The count check keeps RemoveAt from throwing when the collection is
                // empty.
                DistinctList = filtered.Distinct().ToList();
                if (DistinctList.Count > 0)
                {
                    DistinctList.RemoveAt(0);
                }
                foreach (var item in DistinctList)
                {
                    xFamily.Items.Add(item);
                }
            }
            else
            {
                FrameMCD.IsVisible = true;
                lstCount.WidthRequest = 1;
                DistinctList.Clear();
                filtered.Clear();
                xFamily.Items.Clear();
                xSubFamily.Items.Clear();
                xSpare.Items.Clear();
                xRange.Items.Clear();
                xRelayRange.Items.Clear();
                xVoltage.Items.Clear();
                xContact.Items.Clear();

                FrameFamily.IsVisible = true;
                FrameSubFamily.IsVisible = true;
                FrameSpare.IsVisible = true;
                FrameRelayRange.IsVisible = true;
                FrameVoltage.IsVisible = true;
                FrameContact.IsVisible = true;
                FrameRange.IsVisible = true;
                xRecommedProduct.IsVisible = true;

                // Same fill as the family branch but from El3, with the same drop of the first
                // distinct value.
                var itemSelect = SpareView.lstFamilyCollection.Select(x => x.El3);
                foreach (var item in itemSelect)
                {
                    filtered.Add(item);
                }

                DistinctList = filtered.Distinct().ToList();
                if (DistinctList.Count > 0)
                {
                    DistinctList.RemoveAt(0);
                }
                foreach (var item in DistinctList)
                {
                    xFamily.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xFamily control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();
            // Sub family is cleared before the lookup, so a family with no matching rows leaves it
            // empty rather than holding the previous family's values.
            xSubFamily.Items.Clear();

            try
            {
                // If xFamily has no selected item, ToString throws inside the filter as soon as a
                // row reaches that test, and the empty catch ends the handler with the sub family
                // picker already cleared.
                List<mPrescription> listobjFamilyCollection = pAgriProducts.lstPrescription.FindAll((mPrescription obj) => obj.Table == "SubFamily" && obj.FColumn == "Family" && obj.FColumnVal == (xFamily.SelectedItem).ToString()).ToList();

                // Writes the matched row count to the shared performance log label, so twelve
                // matches show as "SpareView : xFamily_SelectedIndexChanged :12".
                App.LblPerformancelog.Text = "SpareView : xFamily_SelectedIndexChanged :" + listobjFamilyCollection.Count;

                // The clears and frame changes sit inside the loop, so they happen only when at
                // least one row matches; with no match the lower pickers and frames keep whatever
                // state they had.
                foreach (var item in listobjFamilyCollection)
                {
                    xSubFamily.Items.Clear();
                    xSpare.Items.Clear();
                    xRelayRange.Items.Clear();
                    xVoltage.Items.Clear();
                    xContact.Items.Clear();
                    xRange.Items.Clear();

                    FrameSubFamily.IsVisible = true;
                    FrameSpare.IsVisible = false;
                    FrameRelayRange.IsVisible = false;
                    FrameVoltage.IsVisible = false;
                    FrameContact.IsVisible = false;
                    FrameRange.IsVisible = false;
                    xRecommedProduct.IsVisible = false;

                    filtered.Add(item.Values);
                }

                DistinctList = filtered.Distinct().ToList();
                foreach (var item in DistinctList)
                {
                    xSubFamily.Items.Add(item);
                }

                //Hardcoding to remove these items when item not found in Zenvevex met table

                if (xSubFamily.Items.Count > 0)
                {
                    // Removal runs only when the sub family list has items and the family is one
                    // of the three named ones; Remove takes out the first "NONE", and after
                    // Distinct there is at most one.
                    if (xFamily.SelectedItem.Equals("BDD") || xFamily.SelectedItem.Equals("TUBE FIRE") || xFamily.SelectedItem.Equals("CLAMP"))
                    {
                        xSubFamily.Items.Remove("NONE");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xSubFamily control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();
            xSpare.Items.Clear();
            // Sets the cart count label's width request to 1, as the product handler does, each
            // time a sub family is chosen.
            lstCount.WidthRequest = 1;
            try
            {
                // Spare rows are keyed by the chosen sub family; with no selection the ToString
                // call throws here and the catch leaves xSpare cleared.
                List<mPrescription> listobjFamilyCollection = pAgriProducts.lstPrescription.FindAll((mPrescription obj) => obj.Table == "Spare" && obj.FColumn == "SubFamily" && obj.FColumnVal == (xSubFamily.SelectedItem).ToString()).ToList();
                // As in the family handler, the lower pickers are cleared and only the spare frame
                // is shown, and this happens only when a row matched.
                foreach (var item in listobjFamilyCollection)
                {
                    xSpare.Items.Clear();
                    xRange.Items.Clear();
                    xRelayRange.Items.Clear();
                    xVoltage.Items.Clear();
                    xContact.Items.Clear();

                    FrameSpare.IsVisible = true;
                    FrameRelayRange.IsVisible = false;
                    FrameVoltage.IsVisible = false;
                    FrameContact.IsVisible = false;
                    FrameRange.IsVisible = false;
                    xRecommedProduct.IsVisible = false;

                    filtered.Add(item.Values);
                }

                DistinctList = filtered.Distinct().ToList();
                foreach (var item in DistinctList)
                {
                    xSpare.Items.Add(item);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Handles the SelectedIndexChanged event of the xSpare control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void xSpare_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();
            xRelayRange.Items.Clear();

            try
            {
                // Relay range values come from rows whose Table is "SpareView", keyed by the
                // chosen spare.
                List<mPrescription> listobjFamilyCollection = pAgriProducts.lstPrescription.FindAll((mPrescription obj) => obj.Table == "SpareView" && obj.FColumn == "Spare" && obj.FColumnVal == (xSpare.SelectedItem).ToString()).ToList();
                foreach (var item in listobjFamilyCollection)
                {
                    xRelayRange.Items.Clear();
                    xRange.Items.Clear();
                    xVoltage.Items.Clear();
                    xContact.Items.Clear();
                    FrameRelayRange.IsVisible = true;
                    FrameVoltage.IsVisible = false;
                    FrameContact.IsVisible = false;
                    FrameRange.IsVisible = false;
                    xRecommedProduct.IsVisible = false;

                    filtered.Add(item.Values);
                }

                DistinctList = filtered.Distinct().ToList();
                // An empty string is removed so the relay range picker shows no blank entry;
                // Distinct has already left at most one. For values "", "R1", "R1" the picker gets
                // just "R1".
                if (DistinctList.Contains(""))
                {
                    DistinctList.Remove("");
                }


                if (DistinctList.Count > 0)
                {
                    foreach (var item in DistinctList)
                    {
                        xRelayRange.Items.Add(item);
                    }
                }
                else
                {
                    xRelayRange.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xRelayRange control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void xRelayRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();
            xContact.Items.Clear();

            try
            {
                // Contact values come from rows whose Table and FColumn are both "RelayRange",
                // keyed by the chosen relay range.
                List<mPrescription> listobjFamilyCollection = pAgriProducts.lstPrescription.FindAll((mPrescription obj) => obj.Table == "RelayRange" && obj.FColumn == "RelayRange" && obj.FColumnVal == (xRelayRange.SelectedItem).ToString()).ToList();
                // The contact frame is shown and voltage and range are cleared and hidden, again
                // only when at least one row matched.
                foreach (var item in listobjFamilyCollection)
                {
                    xContact.Items.Clear();
                    xRange.Items.Clear();
                    xVoltage.Items.Clear();
                    FrameContact.IsVisible = true;
                    FrameVoltage.IsVisible = false;
                    FrameRange.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    filtered.Add(item.Values);
                }

                DistinctList = filtered.Distinct().ToList();
                foreach (var item in DistinctList)
                {
                    xContact.Items.Add(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xContact control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void xContact_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();
            xVoltage.Items.Clear();

            try
            {
                // Voltage values come from rows keyed by the chosen contact; a match clears
                // voltage and range and shows the voltage frame.
                List<mPrescription> listobjFamilyCollection = pAgriProducts.lstPrescription.FindAll((mPrescription obj) => obj.Table == "Voltage" && obj.FColumn == "Contact" && obj.FColumnVal == (xContact.SelectedItem).ToString()).ToList();
                foreach (var item in listobjFamilyCollection)
                {
                    xVoltage.Items.Clear();
                    xRange.Items.Clear();
                    FrameVoltage.IsVisible = true;
                    FrameRange.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    filtered.Add(item.Values);
                }

                DistinctList = filtered.Distinct().ToList();
                foreach (var item in DistinctList)
                {
                    xVoltage.Items.Add(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xVoltage control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();
            xRange.Items.Clear();

            try
            {
                // Range values come from rows whose Table is "RangeView", keyed by the chosen
                // voltage.
                List<mPrescription> listobjFamilyCollection = pAgriProducts.lstPrescription.FindAll((mPrescription obj) => obj.Table == "RangeView" && obj.FColumn == "Voltage" && obj.FColumnVal == (xVoltage.SelectedItem).ToString()).ToList();
                foreach (var item in listobjFamilyCollection)
                {
                    xRange.Items.Clear();

                    FrameRange.IsVisible = true;
                    xRecommedProduct.IsVisible = false;

                    filtered.Add(item.Values);
                }

                DistinctList = filtered.Distinct().ToList();
                foreach (var item in DistinctList)
                {
                    xRange.Items.Add(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xRange control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void xRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> filtered = new List<string>();
            List<string> DistinctList = new List<string>();

            // Database helper used below to read catalog fields for the chosen output value.
            ProductSelectionDB ProdSel = new ProductSelectionDB();

            try
            {
                // Output rows keyed by the chosen range give the value used as the lookup key for
                // the product details.
                List<mPrescription> listobjFamilyCollection = pAgriProducts.lstPrescription.FindAll((mPrescription obj) => obj.Table == "Output" && obj.FColumn == "Range" && obj.FColumnVal == (xRange.SelectedItem).ToString()).ToList();
                foreach (var item in listobjFamilyCollection)
                {
                    // The panel is hidden and then shown within each pass, so it ends up visible
                    // whenever one or more output rows match and is left as it was when none do.
                    xRecommedProduct.IsVisible = false;

                    xRecommedProduct.IsVisible = true;
                    filtered.Add(item.Values);
                }


                DistinctList = filtered.Distinct().ToList();

                if (DistinctList.Count > 0)
                {
                    // Only the first distinct output value is looked up, once for each of CATNO,
                    // Description, MRP and Features. With outputs "X1", "X2", all four labels come
                    // from X1. A null or empty field shows "--", and MRP and Features get a
                    // prefix, so an MRP of 250 shows as "MRP: 250".
                    string CATNOVal = ProdSel.FetchValueFromMaterialDescriptionView(DistinctList[0].ToString(), "CATNO");
                    if (!string.IsNullOrEmpty(CATNOVal))
                        xCATNO.Text = CATNOVal;
                    else
                        xCATNO.Text = "--";

                    string DescriptionVal = ProdSel.FetchValueFromMaterialDescriptionView(DistinctList[0].ToString(), "Description");
                    if (!string.IsNullOrEmpty(DescriptionVal))
                        xDescription.Text = DescriptionVal;
                    else
                        xDescription.Text = "--";

                    string MRPVal = ProdSel.FetchValueFromMaterialDescriptionView(DistinctList[0].ToString(), "MRP");
                    if (!string.IsNullOrEmpty(MRPVal))
                        xMRP.Text = "MRP: " + MRPVal;
                    else
                        xMRP.Text = "--";

                    string FeaturesVal = ProdSel.FetchValueFromMaterialDescriptionView(DistinctList[0].ToString(), "Features");
                    if (!string.IsNullOrEmpty(FeaturesVal))
                        xFeatures.Text = "Features: " + FeaturesVal;
                    else
                        xFeatures.Text = "--";
                }
                else
                {
                    // With no output row all four labels show "--"; the add-to-cart button treats
                    // a CATNO of "--" as no product.
                    xCATNO.Text = "--";
                    xDescription.Text = "--";
                    xMRP.Text = "--";
                    xFeatures.Text = "--";
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Add To Cart Events

        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Runs on any property change of the count label, including the WidthRequest changes
            // made by the picker handlers, and each time sets both backgrounds and copies
            // App.CartCount into the label text.
            exploreCounts.BackgroundColor = Color.FromHex("#686868");
            lstCount.BackgroundColor = Color.FromHex("#686868");
            lstCount.Text = App.CartCount;
        }

        /// <summary>
        /// Handles the TextChanged event of the ProjectSelectEntry control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs" /> instance containing the event data.</param>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            FilterProjectList(ProjectSelectEntry.Text);
        }

        /// <summary>
        /// Filters the project list.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        private void FilterProjectList(string searchText)
        {
            // An empty search hides the result list and shows the project error label, which stays
            // visible until a project is chosen.
            if (string.IsNullOrEmpty(searchText))
            {
                ProjectNameList.IsVisible = false;
                errorProjectSelectEntry.IsVisible = true;
            }
            else
            {
                ProjectNameList.IsVisible = true;
                errorProjectSelectEntry.IsVisible = false;
                // Each keystroke runs a new name search and replaces the list's items.
                ProjectNameList.ItemsSource = _project.GetProjectListByName(searchText);
            }

        }

        /// <summary>
        /// Handles the ItemTapped event of the ProjectNameList control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemTappedEventArgs" /> instance containing the event data.</param>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null && ProjectNameList.SelectedItem != null)
            {
                // Copies the tapped project's ID, selection, name, customer ID and number into
                // shared static fields; the section search later reads App.MProjectID from here.
                App.MProjectID = ((SparesView.ProjectNames)ProjectNameList.SelectedItem).ProjectID;
                App.MSelection = ((SparesView.ProjectNames)ProjectNameList.SelectedItem).Project;
                CartDB.Project = ((SparesView.ProjectNames)ProjectNameList.SelectedItem).ProjectName;
                App.MCustomerID = ((SparesView.ProjectNames)ProjectNameList.SelectedItem).CustomerID;
                App.MProjectNumber = ((SparesView.ProjectNames)ProjectNameList.SelectedItem).ProjectNumber;

                // Setting the entry text raises TextChanged, which runs the project filter and
                // shows the list again, so the list and error label must be hidden after this line
                // rather than before it.
                ProjectSelectEntry.Text = ((SparesView.ProjectNames)ProjectNameList.SelectedItem).ProjectName;
                ProjectSelectEntry.IsEnabled = false;
                ProjectNameList.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                // Clearing the selection leaves the list with nothing selected the next time a
                // search shows it.
                ProjectNameList.SelectedItem = null;
            }
            else
            {
                // A tap with no item or no selection just hides the list and shows the error
                // label; the stored project fields stay as they were.
                ProjectNameList.IsVisible = false;
                errorProjectSelectEntry.IsVisible = true;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the SelectSectionEntry control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs" /> instance containing the event data.</param>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            FilterSectionList(SelectSectionEntry.Text);
        }

        /// <summary>
        /// Filters the section list.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        private void FilterSectionList(string searchText)
        {
            if (string.IsNullOrEmpty(searchText))
            {
                SectionNameList.IsVisible = false;
            }
            else
            {
                SectionNameList.IsVisible = true;
                // Sections are searched within App.MProjectID, so a project must be tapped first
                // for the list to match the chosen project.
                SectionNameList.ItemsSource = _project.GetSectionListByName(searchText, App.MProjectID);
            }

        }

        /// <summary>
        /// Handles the ItemTapped event of the SectionNameList control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemTappedEventArgs" /> instance containing the event data.</param>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null && SectionNameList.SelectedItem != null)
            {
                // Stores the section name for the cart and the section and its ID in App;
                // App.MSelection is overwritten here after the project pick set it.
                CartDB.Section = ((SparesView.SectionNames)SectionNameList.SelectedItem).SectionName;
                App.MSelection = ((SparesView.SectionNames)SectionNameList.SelectedItem).Section;
                App.MSectionID = ((SparesView.SectionNames)SectionNameList.SelectedItem).SectionID;
                // As with the project entry, this text change runs the section filter and shows
                // the list, so the list is hidden after it.
                SelectSectionEntry.Text = ((SparesView.SectionNames)SectionNameList.SelectedItem).SectionName;
                SelectSectionEntry.IsEnabled = false;
                SectionNameList.IsVisible = false;
                SectionNameList.SelectedItem = null;
            }
            else
            {
                SectionNameList.IsVisible = false;
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the StepperQty control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ValueChangedEventArgs" /> instance containing the event data.</param>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper value is a double written as text, so 3 becomes "3", which the
            // add-to-cart button later parses as an int.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Handles the TextChanged event of the xDiscount control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs" /> instance containing the event data.</param>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Removing spaces sets Text, which raises TextChanged again with the cleaned text, and
            // that second run does the validation. Typing "1 0" becomes "10" and is then checked.
            if ((e.NewTextValue).Contains(' '))
            {
                xDiscount.Text = e.NewTextValue.Replace(" ", string.Empty);
            }

            else if (!(ValidationHelper.CharacterCheck(xDiscount.Text.ToString())))
            {
                // The error label hides when ValidationHelper.CharacterCheck returns false for the
                // text and shows when it returns true.
                errorDiscountLabel.IsVisible = false;
            }
            else
            {
                errorDiscountLabel.Text = "Please enter valid discount";
                errorDiscountLabel.IsVisible = true;
            }

        }

        /// <summary>
        /// Handles the Clicked event of the btnokayAddtoCart control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string cat = xCATNO.Text;
            string desc = xDescription.Text;
            // QuantityLabel must hold integer text here; int.Parse throws otherwise, and this
            // handler does not catch it.
            int qty = int.Parse(QuantityLabel.Text);
            // The discount is parsed before any checks run. An empty discount counts as 0; other
            // text that is not a number shows an alert and stops the add.
            double disc = 0;
            if (!string.IsNullOrEmpty(xDiscount.Text) && !Double.TryParse(xDiscount.Text, out disc))
            {
                DisplayAlert("Alert", "Please enter valid discount", "Ok");
                return;
            }

            // Requires text in both the project and section entries and a catalog number other
            // than "--", the value the range handler puts in the label when no details exist.
            // Failing any of these checks shows the "Catno not available" alert.
            if (!string.IsNullOrEmpty(ProjectSelectEntry.Text) && !string.IsNullOrEmpty(SelectSectionEntry.Text) && xCATNO.Text != null && !(xCATNO.Text.Equals("--")))
            {
                if (cat != null || cat != string.Empty)
                {
                    // The order codes are added only when the first cart add returns true, because
                    // && stops on false; the success alert needs both calls to return true, and no
                    // alert shows otherwise.
                    if (_AgriCalc.Add_to_CartCatalog_Spare(cat, desc, qty, disc) && _AgriCalc.Add_to_CartCatalog_Spare_OrderCodes(cat))
                    {
                        DisplayAlert("Alert", "Product has been added to cart!", "Ok");
                    }
                }
                else
                {
                    DisplayAlert("Alert", "Details not selected!", "Ok");
                }
            }
            else
            {
                DisplayAlert("Alert", "Catno not available", "Ok");
            }
        }

        /// <summary>
        /// Handles the Clicked event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Clearing the entries raises TextChanged, so the project filter hides its list and
            // shows the error label and the section list is hidden; both entries are then
            // re-enabled so a new project and section can be searched.
            ProjectSelectEntry.Text = string.Empty;
            SelectSectionEntry.Text = string.Empty;
            ProjectSelectEntry.IsEnabled = true;
            SelectSectionEntry.IsEnabled = true;
            // Hides the popup, then puts focus back in the project entry.
            AbsoluteLay.IsVisible = false;
            ProjectSelectEntry.Focus();
        }

        #endregion

    }
}
