/*
 * Guides the user through a chain of pickers (product family, timing range, voltage, contact,
 * mounting, delay) that narrows the EM1000 rows, read once from the local database in the
 * constructor, down to one catalog item. Each picker's handler refilters the full list by its own
 * choice plus every earlier picker's SelectedItem, stores the result in filteredEM1000Model,
 * updates the count label, fills the next picker and hides every later frame. A picker with only
 * one option is selected automatically, which fires the next handler in turn. The count label's
 * text decides whether the bottom action opens an explore page for all matches or a popup that
 * adds the single match to the cart under a project and section. Discount text is checked as it is
 * typed, and the cart badge is refreshed from unsaved cart rows when the page appears and after
 * each add.
 */
using MeldaNix.ViewModels;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimersDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.Timers;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;



namespace CyleRa.View.Selection.Panel_Acc.TimerFolder
{

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EM1000 : ContentPage
	{
		/// <summary>
		/// Source of the stored project and section names that are merged with the cart's names
		/// into the popup's suggestion lists.
		/// </summary>
		PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
		ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
		/// <summary>
		/// Current result of the picker chain; the Explore page and the add-to-cart popup both read
		/// from it, so it must be reassigned before the count label changes.
		/// </summary>
		public List<EM1000Model> filteredEM1000Model = new List<EM1000Model>();

		/// <summary>
		/// Full EM1000 table loaded once; every filter starts again from this list, never from the
		/// previous filtered result.
		/// </summary>
		private List<EM1000Model> lstEM1000Model = new List<EM1000Model>();
		private PannelAcc_EM1000DB objPannelAcc_EM1000DB = new PannelAcc_EM1000DB();
		private CartDB objCartDB = new CartDB();
		/// <summary>
		/// Last discount parsed by xDiscount_TextChanged and checked by ValidateFieldsInput; it
		/// starts at 0, so an untouched field passes validation.
		/// </summary>
		public decimal discountValue = new decimal();
		private List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();

		/// <summary>
		/// Each option list below is rebuilt by the handler of the previous picker, sorted by
		/// PadNumbers and without repeats.
		/// </summary>
		public List<string> lstProduct { get; set; }
		public List<string> lstTimingRange { get; set; }
		public List<string> lstVoltage { get; set; }
		public List<string> lstContact { get; set; }
		public List<string> lstMounting { get; set; }
		public List<string> lstDelay { get; set; }
		public List<string> listProject { get; set; }
		public List<string> listSelection { get; set; }
		public string SingleItem { get; set; }
		/// <summary>
		/// Suggestion lists for the popup entries; they stay null when the cart is empty at
		/// construction, and the TextChanged handlers then do nothing.
		/// </summary>
		public List<string> lstStrProjectName { get; set; }
		public List<string> lstStrSectionName { get; set; }

		public EM1000()
		{
			InitializeComponent();
			// For mainStack height resizing based on Device variations:
			Gridmain.HeightRequest = App.Screen_Height; // Initializing the main grid to resizeable based on Device variations.
			// Sizes are fractions of the screen, for example a 2000-unit-high screen gives the
			// submit strip 2000 * 0.07 = 140 units and each suggestion list 1000 units.
			try
			{
				StackSubmit.HeightRequest = (CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight()) * 0.07;
				// For mainStack height resizing based on Device variations:
				mainStack.HeightRequest = App.Screen_Height;
				SectionNameList.HeightRequest = App.Screen_Height * 0.5;
				ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
				FramePopup.WidthRequest = (CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth()) * 0.8;
				FramePopup.HeightRequest = (CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight()) * 0.5;
				btnokayAddtoCart.WidthRequest = (CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth()) * 0.2;
				btnCancel.WidthRequest = (CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth()) * 0.2;

				StackSubmit.WidthRequest = App.Screen_Width;
				// For Explore element formatting: 
				exploreCounts.WidthRequest = App.Screen_Width * 0.2;
				LabelText.WidthRequest = App.Screen_Width * 0.7;

				lstEM1000Model = objPannelAcc_EM1000DB.GetEM1000List().ToList();
				// Family names are sorted by their padded form, so numbers inside them order by
				// value, then repeats are dropped.
				lstProduct = lstEM1000Model.Select(s => s.ProductFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
				if (lstProduct.Count == 1)
				{
					SingleItem = lstProduct.FirstOrDefault();
				}
				// Before any pick, the whole table is the filtered result, and the count label
				// shows the full row count.
				filteredEM1000Model = lstEM1000Model;
				lstCount.Text = lstEM1000Model.Count.ToString();
				lstcart = objCartDB.GetCartlist().ToList();
				// Suggestions are built only when the cart already holds rows; with an empty cart
				// the popup entries accept free text without a list.
				if (lstcart.Count > 0) 
				{
					objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
					listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
					listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
					// Names already used in the cart come first, then stored names are appended
					// and repeats removed, so each name appears once.
					lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
					lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
					lstStrProjectName.AddRange(listProject);
					lstStrProjectName = lstStrProjectName.Distinct().ToList();
					lstStrSectionName.AddRange(listSelection);
					lstStrSectionName = lstStrSectionName.Distinct().ToList();
					SectionNameList.ItemsSource = lstStrSectionName;
					ProjectNameList.ItemsSource = lstStrProjectName;
				}
				// Binding is set last so bound views see the lists filled above.
				BindingContext = this;
			}
			catch (Exception ex)
			{
				// Every handler in this page logs through the same call with the page's type name
				// and the declaring type of the failing method; the exception does not leave the
				// handler.
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		private void CartIcon_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new CartWindow());
		}

		/// <summary>
		/// Sort key only: each run of digits is left-padded with zeros to 10 characters, so "2-60s"
		/// becomes "0000000002-0000000060s" and sorts before "0000000010-0000000100s" from
		/// "10-100s", where plain string order would put "10-100s" first.
		/// </summary>
		public static string PadNumbers(string input)
		{
			return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
		}

		/// <summary>
		/// First step of the chain, reached when the user or the constructor's single-family case
		/// picks a family.
		/// </summary>
		private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				var selectedOption = (sender as Picker).SelectedItem;

				if (selectedOption != null)
				{
					// Only the family matters here, since it is the first filter.
					filteredEM1000Model = lstEM1000Model.Where(s => s.ProductFamily.Equals(selectedOption)).ToList();
					lstCount.Text = filteredEM1000Model.Count().ToString();

					lstTimingRange = filteredEM1000Model.Select(s => s.TimingRange).OrderBy(s => PadNumbers(s)).Distinct().ToList();

					if (lstTimingRange != null && lstTimingRange.Count > 0)
					{
						// Showing the timing frame and hiding every later frame clears stale
						// choices from a previous path through the chain.
						FrameTimingRange.IsVisible = true;
						xTimingRange.ItemsSource = lstTimingRange;
						FrameVoltage.IsVisible = false;
						FrameContact.IsVisible = false;
						FrameMounting.IsVisible = false;
						FrameDelay.IsVisible = false;
						xRecommedProduct.IsVisible = false;
						FrameMCD.IsVisible = false;
						// With a single family the family picker is hidden, as there is nothing to
						// choose.
						if (lstProduct.Count == 1)
						{
							FrameProduct.IsVisible = false;
						}
						// Setting SelectedItem raises xTimingRange_SelectedIndexChanged, so
						// single-option levels cascade without user taps.
						if (lstTimingRange.Count == 1)
						{
							xTimingRange.SelectedItem = lstTimingRange.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Second step; filters by the chosen timing range together with the family picker's
		/// current choice.
		/// </summary>
		private void xTimingRange_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				var selectedOption = (sender as Picker).SelectedItem;

				if (selectedOption != null)
				{
					filteredEM1000Model = lstEM1000Model.Where(s => s.TimingRange.Equals(selectedOption) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
					lstCount.Text = filteredEM1000Model.Count().ToString();
					lstVoltage = filteredEM1000Model.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();

					if (lstVoltage != null && lstVoltage.Count > 0)
					{
						FrameVoltage.IsVisible = true;
						xVoltage.ItemsSource = lstVoltage;
						FrameContact.IsVisible = false;
						FrameMounting.IsVisible = false;
						FrameDelay.IsVisible = false;
						xRecommedProduct.IsVisible = false;
						FrameMCD.IsVisible = false;
						// As at each level, a single option is picked automatically and triggers
						// the voltage handler.
						if (lstVoltage.Count == 1)
						{
							xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Third step; adds the voltage choice to the timing and family filters.
		/// </summary>
		private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				var selectedOption = (sender as Picker).SelectedItem;

				if (selectedOption != null)
				{
					// The predicate repeats all earlier picker values because filtering always
					// restarts from lstEM1000Model.
					filteredEM1000Model = lstEM1000Model.Where(s => s.Voltage.Equals(selectedOption) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
					lstCount.Text = filteredEM1000Model.Count().ToString();
					lstContact = filteredEM1000Model.Select(s => s.Contact).OrderBy(s => PadNumbers(s)).Distinct().ToList();

					if (lstContact != null && lstContact.Count > 0)
					{
						FrameContact.IsVisible = true;
						xContact.ItemsSource = lstContact;
						FrameMounting.IsVisible = false;
						FrameDelay.IsVisible = false;
						xRecommedProduct.IsVisible = false;
						FrameMCD.IsVisible = false;
						if (lstContact.Count == 1)
						{
							xContact.SelectedItem = lstContact.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Fourth step; adds the contact choice and fills the mounting picker.
		/// </summary>
		private void xContact_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				var selectedOption = (sender as Picker).SelectedItem;

				if (selectedOption != null)
				{

					// Four conditions here; each level adds one more condition than the level
					// before it.
					filteredEM1000Model = lstEM1000Model.Where(s => s.Contact.Equals(selectedOption) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
					lstCount.Text = filteredEM1000Model.Count().ToString();
					lstMounting = filteredEM1000Model.Select(s => s.Mounting).OrderBy(s => PadNumbers(s)).Distinct().ToList();

					if (lstMounting != null && lstMounting.Count > 0)
					{
						FrameMounting.IsVisible = true;
						xMounting.ItemsSource = lstMounting;
						FrameDelay.IsVisible = false;
						xRecommedProduct.IsVisible = false;
						FrameMCD.IsVisible = false;
						if (lstMounting.Count == 1)
						{
							xMounting.SelectedItem = lstMounting.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}
		/// <summary>
		/// Fifth step; adds the mounting choice and fills the delay picker, the last one in the
		/// chain.
		/// </summary>
		private void xMounting_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				var selectedOption = (sender as Picker).SelectedItem;

				if (selectedOption != null)
				{
					filteredEM1000Model = lstEM1000Model.Where(s => s.Mounting.Equals(selectedOption) && s.Contact.Equals(xContact.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
					lstCount.Text = filteredEM1000Model.Count().ToString();
					lstDelay = filteredEM1000Model.Select(s => s.Delay).OrderBy(s => PadNumbers(s)).Distinct().ToList();

					if (lstDelay != null && lstDelay.Count > 0)
					{
						FrameDelay.IsVisible = true;
						xDelay.ItemsSource = lstDelay;
						xRecommedProduct.IsVisible = false;
						FrameMCD.IsVisible = false;
						if (lstDelay.Count == 1)
						{
							xDelay.SelectedItem = lstDelay.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}


		}

		/// <summary>
		/// Final step: when all six choices match exactly one row, its details are shown and the
		/// recommendation and details frames appear; otherwise both are hidden.
		/// </summary>
		private void xDelay_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((sender as Picker).SelectedItem != null)
			{
				try
				{
					// Uses the delay picker's value directly instead of the sender, with the same
					// six-field filter as the lookups below.
					filteredEM1000Model = lstEM1000Model.Where(s => s.Delay.Equals(xDelay.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Contact.Equals(xContact.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
					lstCount.Text = filteredEM1000Model.Count().ToString();
					// A count of 1 also makes lstCount_PropertyChanged switch the action label to
					// "Add to Cart".
					if (filteredEM1000Model.Count() == 1)
					{
						// Each lookup uses the same predicate as the filter above, so with one
						// match it returns that same row.
						var SelectedDescription = lstEM1000Model.FirstOrDefault(s => s.Delay.Equals(xDelay.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Contact.Equals(xContact.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).Description;
						xDescription.Text = SelectedDescription;
						var MRPSelectedOption = lstEM1000Model.FirstOrDefault(s => s.Delay.Equals(xDelay.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Contact.Equals(xContact.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).MRP;
						xMRP.Text = MRPSelectedOption.ToString();
						var CatNoOption = lstEM1000Model.FirstOrDefault(s => s.Delay.Equals(xDelay.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Contact.Equals(xContact.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).CATNO;
						xCATNO.Text = CatNoOption;
						var SelectedFeatures = lstEM1000Model.FirstOrDefault(s => s.Delay.Equals(xDelay.SelectedItem) && s.Mounting.Equals(xMounting.SelectedItem) && s.Contact.Equals(xContact.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).Features;
						// Trailing whitespace is removed from the features text before it is
						// shown.
						xFeatures.Text = SelectedFeatures.TrimEnd();
						FrameMCD.IsVisible = true;
						xRecommedProduct.IsVisible = true;
						// Records the viewed catalog number with its family, sub-family and page
						// name.
						CommonUtlity.BrowsingData.UserBrowsingData.FillData(CatNoOption, "Panel Accessories", "Timers", "EM1000");
					}
					else
					{
						// More than one match, or none, leaves the product details hidden.
						FrameMCD.IsVisible = false;
						xRecommedProduct.IsVisible = false;
					}
				}
				catch (Exception ex)
				{
					var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
					AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
				}
			}


		}

		/// <summary>
		/// The label's text, kept in step with the count by lstCount_PropertyChanged, chooses
		/// between listing every match and opening the add-to-cart popup.
		/// </summary>
		private void OnStackGestureExploreTapped(object sender, EventArgs e)
		{
			try
			{
				if (LabelText.Text == "Explore")
				{
					// One new cart entry per filtered row, each tagged with the fixed family and
					// sub-family names and the current quantity.
					var CartItems = new List<CommonUtlity.Cart>();
					CommonUtlity.Cart item = null;
					foreach (var productItem in filteredEM1000Model)
					{
						item = new CommonUtlity.Cart();
						item.CATNO = productItem.CATNO;
						item.Description = productItem.Description;
						item.MRP = productItem.MRP;
						item.Features = productItem.Features;
						item.SubFamily = "Timers";
						item.Family = "Panel Accessories";
						// The quantity comes from the label that StepperQty_ValueChanged writes.
						item.Quantity = Convert.ToInt32(QuantityLabel.Text);
						CartItems.Add(item);
					}
					Navigation.PushAsync(new SharedExploreItems(CartItems, "EM1000"));
				}
				else
				{
					// The popup is shown over a disabled main view dimmed to 10% opacity;
					// btnCancel_Clicked and a successful add undo this.
					AbsoluteLay.IsVisible = true;
					FramePopup.IsVisible = true;
					mainStack.IsEnabled = false;
					mainStack.Opacity = 0.1;
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}

		}

		/// <summary>
		/// Keeps the action label in step with the match count: the text "1" gives "Add to Cart",
		/// any other count, including "0", gives "Explore".
		/// </summary>
		private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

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
		/// Filters project suggestions by case-insensitive substring match on each keystroke and
		/// hides the list when nothing matches or the entry is empty.
		/// </summary>
		private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// Typing also hides the project error label, so an earlier validation message
				// clears as soon as the user edits.
				if (lstStrProjectName != null) 
				{
					errorProjectSelectEntry.IsVisible = false;
					var ListitemsAfterSearchingProjectname = new List<string>();
					// For example, "ab" matches "Lab Fit-out" and "ABC Tower".
					ListitemsAfterSearchingProjectname = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
					if (ListitemsAfterSearchingProjectname.Count() > 0)
					{
						ProjectNameList.IsVisible = true;
						ProjectNameList.ItemsSource = ListitemsAfterSearchingProjectname;
					}
					else
					{
						ProjectNameList.IsVisible = false;
					}
					// Checked after the filter because an empty string matches every name; without
					// this the full list would stay open on an empty entry.
					if (ProjectSelectEntry.Text == "")
					{
						ProjectNameList.IsVisible = false;
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

        /// <summary>
        /// Set to true when a suggestion is tapped; nothing in this page resets them.
        /// </summary>
        public bool isSelectedfromProjectList;
		public bool isSelectedfromSectionList;
		private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			isSelectedfromProjectList = true;
			// Setting the text raises ProjectSelectEntry_TextChanged, which may show the list
			// again, so the list is hidden on the next line, after that handler runs.
			ProjectSelectEntry.Text = e.Item.ToString();
			ProjectNameList.IsVisible = false;
		}

		/// <summary>
		/// Same search behaviour as the project entry, applied to section names and the section
		/// error label.
		/// </summary>
		private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				if (lstStrSectionName != null)
				{
					errorSelectionSelectEntry.IsVisible = false;
					var ListitemsAfterSearchingSectionname = new List<string>();
					// Matching is a case-insensitive substring test, so an empty entry matches
					// every name until the check below hides the list.
					ListitemsAfterSearchingSectionname = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
					if (ListitemsAfterSearchingSectionname.Count() > 0)
					{
						SectionNameList.ItemsSource = ListitemsAfterSearchingSectionname;
						SectionNameList.IsVisible = true;
					}
					else
					{
						SectionNameList.IsVisible = false;
					}
					if (SelectSectionEntry.Text == "")
					{
						SectionNameList.IsVisible = false;
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Tapping fills the entry and then hides the list, in the same order as the project list
		/// tap handler.
		/// </summary>
		private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			isSelectedfromSectionList = true;
			SelectSectionEntry.Text = e.Item.ToString();
			SectionNameList.IsVisible = false;
		}

		/// <summary>
		/// Adds the current match to the cart for the typed project and section once validation
		/// passes, refusing an entry whose catalog number, project and section equal an unsaved
		/// cart row.
		/// </summary>
		private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
		{

			try
			{
				if (ValidateFieldsInput()) 
				{

					var item = new CommonUtlity.Cart();
					// Only rows with status false take part in the duplicate check and the badge
					// count.
					var cartlist = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

					// The popup opens only when the label reads "Add to Cart", that is when
					// filteredEM1000Model holds one row.
					var objCatNo = filteredEM1000Model.FirstOrDefault().CATNO;
					// Matching is exact and case-sensitive on the catalog number, project name and
					// section name.
					var checkItemIsPresentInCart = cartlist.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
					if (checkItemIsPresentInCart != null)
					{
						DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
					}
					else
					{
						// One Cart object is filled and passed to AddToCart for each filtered row,
						// stamped with the current local time and marked as not yet saved to the
						// server.
						foreach (var productItem in filteredEM1000Model)
						{
							item.CATNO = productItem.CATNO;
							item.Description = productItem.Description;
							item.MRP = productItem.MRP;
							item.Features = productItem.Features;
							item.SubFamily = "Timers";
							item.ItemAddedDate = DateTime.Now;
							item.Family = "Panel Accessories";
							item.ProjectName = ProjectSelectEntry.Text;
							item.SectionName = SelectSectionEntry.Text;
							item.IsSavedToServer = false;
							item.status = false;
							item.Quantity = Convert.ToInt32(QuantityLabel.Text);
							// An empty discount field leaves DiscountPercentage at the Cart
							// default; otherwise the entry text is converted here, apart from the
							// validated discountValue.
							if (xDiscount.Text != "" && xDiscount.Text != string.Empty) 
							{
								item.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
							}
							objCartDB.AddToCart(item);
						}
						AbsoluteLay.IsVisible = false;
						mainStack.IsEnabled = true;
						mainStack.Opacity = 0.9;
						// The cart is reloaded so the badge shows the new count of unsaved rows.
						lstcart = objCartDB.GetCartlist().ToList();
						var size = lstcart.Where(s => s.status.Equals(false)).Count();
						if (ToolbarItems.Count > 0)
						{
							DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", size), Color.DarkRed, Color.White);
						}
						DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
					}
				}
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Checks run in a fixed order (project, then section, then discount) and stop at the first
		/// failure, so only one error label is shown at a time; a discount is accepted when it is
		/// at least 0 and below 100.
		/// </summary>
		public bool ValidateFieldsInput()
		{
			if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
			{
				errorProjectSelectEntry.Text = "Please enter the project name";
				errorProjectSelectEntry.IsVisible = true;
				return false;
			}
			else if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
			{
				errorSelectionSelectEntry.Text = "Please enter the Selection name";
				errorProjectSelectEntry.IsVisible = false;
				errorSelectionSelectEntry.IsVisible = true;
				return false;
			}
			else if (discountValue < 0 || discountValue >= 100)
			{
				errorProjectSelectEntry.IsVisible = false;
				errorSelectionSelectEntry.IsVisible = false;
				errorDiscountLabel.IsVisible = true;
				return false;
			}
			else
			{
				errorDiscountLabel.IsVisible = false;
				errorProjectSelectEntry.IsVisible = false;
				errorSelectionSelectEntry.IsVisible = false;
				return true;
			}
        }

        /// <summary>
        /// A page with no EM1000 rows shows a warning and is popped at once; otherwise the cart
        /// badge is refreshed each time the page appears, so changes made on the cart page show on
        /// return.
        /// </summary>
        protected override void OnAppearing()
        {
			try
			{
				if (lstEM1000Model == null || lstEM1000Model.Count == 0)
				{
					DisplayAlert("Warning", "No Data in EM1000", "Ok");
					Navigation.PopAsync();
					return;
				}
				UpdatSelectionView();
			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}

		}
        /// <summary>
        /// Counts cart rows with status false and writes that number on the first toolbar item's
        /// badge in dark red with white text.
        /// </summary>
        public void UpdatSelectionView()
        {
			lstcart = objCartDB.GetCartlist().ToList();
			var size = lstcart.Where(s => s.status.Equals(false)).Count();
			if (ToolbarItems.Count > 0)
			{
				// Blocks the calling thread for 300 milliseconds before setting the badge.
				System.Threading.Thread.Sleep(300);
				DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", size), Color.DarkRed, Color.White);
			}
		}

        /// <summary>
        /// Undoes the popup state from OnStackGestureExploreTapped, restoring full opacity and
        /// input on the main view.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
			AbsoluteLay.IsVisible = false;
			FramePopup.IsVisible = false;
			mainStack.IsEnabled = true;
			mainStack.Opacity =1;
		}
		/// <summary>
		/// Copies the stepper value into the label that the cart and explore code convert to an
		/// integer.
		/// </summary>
		private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			QuantityLabel.Text = e.NewValue.ToString(); 
		}
		/// <summary>
		/// discountValue is the number typed, -1 for text that is not a number (so validation
		/// refuses it) and 0 for an empty field. A conversion error is caught and logged.
		/// </summary>
		private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// The anchored pattern matches only text that is wholly a number.
				var numericResult = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
				// For example, "12.5" gives 12.5 with no error, "150" gives 150 and shows the
				// error, and "12%" fails the pattern and gives -1.
				if ((xDiscount.Text != "") && (xDiscount.Text != string.Empty))
				{
					if (numericResult)
					{
						discountValue = Convert.ToDecimal(xDiscount.Text);
						// The accepted range is 0 up to but not including 100, the same bounds
						// ValidateFieldsInput uses, so 100 is refused and 99.99 is accepted.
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
						// -1 lies outside the accepted range, so the add-to-cart validation
						// refuses text that is not a number.
						discountValue = -1;
						errorDiscountLabel.IsVisible = true;
					}
				}
				else
				{
					// A cleared field counts as no discount and hides any earlier error.
					discountValue = 0;
					errorDiscountLabel.IsVisible = false;
				}

			}
			catch (Exception ex)
			{
				var CurrentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}
	}
}
