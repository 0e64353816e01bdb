/*
 * Walks the user through a chain of pickers that narrows a list of protection relays. The
 * constructor loads every relay row once from the local database and fills the Type picker. Each
 * selection handler then filters the full list by its own choice and by all earlier pickers'
 * choices, fills the next picker with the distinct values left, shows that picker's frame and
 * hides the frames of later steps. The order is Type, Protections, Phase, Communication, Display,
 * and each step reads the SelectedItem of every earlier picker. When the cart has entries, the
 * constructor also builds the project and section name lists for the add-to-cart popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.RelaysDB;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Model.RelaysModel;
using CyleRa.View.CartView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Relays
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProtectionRelayView : ContentPage
    {
        /// <summary>
        /// Holds the rows that match the current chain of selections. The constructor points it at
        /// the same list as lstRelays_PR, and each handler then replaces it with a new list instead
        /// of changing it in place.
        /// </summary>
        public List<Relays_PRModel> filteredRelays_PRList = new List<Relays_PRModel>();
        public List<string> lstType { get; set; }
        public List<string> lstProtections { get; set; }
        public List<string> lstPhase { get; set; }
        public List<string> lstCommunication { get; set; }
        public List<string> lstDisplay { get; set; }
        public List<string> lstAuxiliarySupply { get; set; }
        public List<string> lstCurrentRating { get; set; }
        public List<string> lstOutputContacts { get; set; }
        public List<string> lstProducts { get; set; }

        /// <summary>
        /// The unfiltered rows. Every handler filters from this list rather than from
        /// filteredRelays_PRList, so it must apply each earlier selection again itself.
        /// </summary>
        List<Relays_PRModel> lstRelays_PR = new List<Relays_PRModel>();
        Relays_PRSqlDB objRelays_PRSqlDB = new Relays_PRSqlDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList; 

        public ProtectionRelayView()
        {
            InitializeComponent();
            ApplyListTemplates();
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            // The popup lists get half the screen height; the popup frame gets 80% of the screen
            // width and 50% of its height.
            SectionNameList.HeightRequest = (App.Screen_Height * 0.5);
            ProjectNameList.HeightRequest = (App.Screen_Height * 0.5);
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = (App.Screen_Width * 0.2);
            LabelText.WidthRequest = (App.Screen_Width * 0.7);

            // The data is read only here, so database changes made after this page is built do not
            // show until a new page is created.
            lstRelays_PR = objRelays_PRSqlDB.GetRelays_PRList().ToList();
            lstType = lstRelays_PR.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            // A single type is chosen at once. Setting SelectedItem raises the picker's
            // SelectedIndexChanged event, so the chain of filters can begin while the page is
            // still being built.
            if (lstType.Count == 1)
            {
                xType.SelectedItem = lstType.FirstOrDefault();
            }

            filteredRelays_PRList = lstRelays_PR;
            // Before any selection is made, the count shows every row.
            lstCount.Text = lstRelays_PR.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // The project and section lists are built only when the cart has entries. With an
            // empty cart they stay null and both list views get no ItemsSource.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                // Cart names come first, the price-list names are added after them, and Distinct
                // drops repeats. Example: cart projects A, B and price-list projects B, C give A,
                // B, C.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;

            }

            // Set last, so that bindings see the lists already filled.
            BindingContext = this;
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters, which makes the text sort by number.
        /// Example: "2A" becomes "0000000002A" and "10A" becomes "0000000010A", so "2A" sorts
        /// first. A run longer than ten digits stays as it is. Regex.Replace throws on null input,
        /// so a null field in any filtered column makes the OrderBy calls throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }


        void CartIcon_Clicked(System.Object sender, System.EventArgs e)
        {
            // Pushes the cart page onto this page's navigation stack.
            Navigation.PushAsync(new CartWindow());
        }

        void xType_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // A null selection, as happens when a picker is cleared, skips all the work and
                // leaves the frames and lists as they were.
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // string.Equals(object) matches only a string with the same characters,
                    // compared case-sensitively.
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.Type.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();
                    lstProtections = filteredRelays_PRList.Select(s => s.Protections).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // ToList never returns null, so only the count check has any effect. When it
                    // is zero, the Protections frame is not shown.
                    if (lstProtections != null && lstProtections.Count > 0)
                    {
                        xProtections.ItemsSource = lstProtections;
                        // Later frames are hidden, but their pickers keep the SelectedItem and
                        // ItemsSource they had before.
                        FrameProtections.IsVisible = true;
                        FrameAuxiliarySupply.IsVisible = false;
                        FrameCommunication.IsVisible = false;
                        FrameCurrentRating.IsVisible = false;
                        FramePhase.IsVisible = false;
                        FrameProduct.IsVisible = false;
                        FrameDisplay.IsVisible = false;
                        FrameOutputContacts.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // Picking the only option raises that picker's SelectedIndexChanged event,
                        // so the chain can carry on through every step that has one choice.
                        if (lstProtections.Count == 1)
                        {
                            xProtections.SelectedItem = lstProtections.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the page type name, the message, the stack trace
                // and the inner exception as text (empty when there is none), and then swallowed.
                // The pickers and frames stay in whatever state the handler had reached.
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
                Convert.ToString(ex.InnerException));
            }

        }

        void xProtections_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Filters by this choice together with the current Type selection. With Type
                    // "A" and Protections "P", only rows matching both count.
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.Protections.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();
                    lstPhase = filteredRelays_PRList.Select(s => s.Phase).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // When no phases remain, the Phase frame keeps whatever visibility it had.
                    if (lstPhase != null && lstPhase.Count > 0)
                    {
                        xPhase.ItemsSource = lstPhase;
                        FramePhase.IsVisible = true;
                        FrameAuxiliarySupply.IsVisible = false;
                        FrameCommunication.IsVisible = false;
                        FrameCurrentRating.IsVisible = false;
                        FrameProduct.IsVisible = false;
                        FrameDisplay.IsVisible = false;
                        FrameOutputContacts.IsVisible = false;
                        // The recommendation view and the MCD frame are hidden at every step, so
                        // they stay hidden until a later step shows them.
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstPhase.Count == 1)
                        {
                            // Choosing the only phase starts the Communication step at once.
                            xPhase.SelectedItem = lstPhase.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
                Convert.ToString(ex.InnerException));
            }

        }

        void xPhase_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Matches the chosen phase and applies the Protections and Type selections
                    // again, all read from their pickers at this moment.
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.Phase.Equals(selectedOption) && s.Protections.Equals(xProtections.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();
                    lstCommunication = filteredRelays_PRList.Select(s => s.Communication).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstCommunication != null && lstCommunication.Count > 0)
                    {
                        xCommunication.ItemsSource = lstCommunication;
                        // Frames of earlier steps are left visible, so the user can still change
                        // an earlier choice.
                        FrameCommunication.IsVisible = true;
                        FrameAuxiliarySupply.IsVisible = false;
                        FrameCurrentRating.IsVisible = false;
                        FrameProduct.IsVisible = false;
                        FrameDisplay.IsVisible = false;
                        FrameOutputContacts.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstCommunication.Count == 1)
                        {
                            // Choosing the only option starts the Display step at once.
                            xCommunication.SelectedItem = lstCommunication.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // As in the other handlers, the failure is logged and then swallowed.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
                Convert.ToString(ex.InnerException));
            }

        }
        void xCommunication_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Applies all four selections again. If an earlier picker has no selection,
                    // Equals(null) is false for every row and the count drops to zero.
                    filteredRelays_PRList = lstRelays_PR.Where(s => s.Communication.Equals(selectedOption) && s.Phase.Equals(xPhase.SelectedItem) && s.Protections.Equals(xProtections.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();
                    lstCount.Text = filteredRelays_PRList.Count.ToString();
                    // Fills the Display picker, the last step in this chain, with the display
                    // values left after all four filters.
                    lstDisplay = filteredRelays_PRList.Select(s => s.Display).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstDisplay != null && lstDisplay.Count > 0)
                    {
                        xDisplay.ItemsSource = lstDisplay;
                        // FrameCommunication and the frames before it are not changed here, so
                        // they stay visible.
                        FrameDisplay.IsVisible = true;
                        FrameAuxiliarySupply.IsVisible = false;
                        FrameCurrentRating.IsVisible = false;
                        FrameProduct.IsVisible = false;
                        FrameOutputContacts.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstDisplay.Count == 1)
                        {
                            // Choosing the only display option raises the Display picker's
                            // SelectedIndexChanged event.
                            xDisplay.SelectedItem = lstDisplay.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The exception is logged in the same way, with the page type name, and then
                // swallowed.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
                Convert.ToString(ex.InnerException));
            }
        }
    }
}
