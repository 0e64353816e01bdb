/*
 * Narrows a product list, loaded once from a local database, through three cascading pickers
 * (Type, then Voltage, then Family), then either opens an explore page with every match or adds
 * the single match to the cart under a project and section name. Each picker handler rebuilds
 * filteredCommSolutionsList from the full list using the earlier pickers' selections, updates the
 * count label and fills the next picker. A one-entry picker list is selected automatically, so
 * that selection fires the next handler in turn. The count label's change handler sets the action
 * label's text, and the tap handler reads that text to choose between exploring and opening the
 * add-to-cart popup. The popup's submit relies on ValidateFieldsInput and on discountValue, which
 * the discount text handler keeps up to date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CommSolutionsView : ContentPage
	{
		/// <summary>
		/// Distinct option lists for the pickers, each ordered by the PadNumbers key so numbers
		/// inside the text sort by value.
		/// </summary>
		public List<string> lststrType { get; set; }
		public List<string> lststrVoltage { get; set; }

		public List<string> lststrFamily { get; set; }

		/// <summary>
		/// Suggestion names for the project and section entries; they stay null when the cart is
		/// empty at construction, and the text handlers then skip suggestions entirely.
		/// </summary>
		public List<string> lstStrProjectName { get; set; }

		public List<string> lstStrSectionName { get; set; }

		/// <summary>
		/// Project and section names read from the price list selections; they are only merged into
		/// the suggestion lists.
		/// </summary>
		public List<string> listProject { get; set; }

		public List<string> listSelection { get; set; }

		/// <summary>
		/// Current matches, shared by the picker handlers, the explore path and the add-to-cart
		/// path; it starts as the very same list instance as lstCommSolutions.
		/// </summary>
		public List<CommSolutions> filteredCommSolutionsList = new List<CommSolutions>();
		private List<CommSolutions> lstCommSolutions = new List<CommSolutions>();
		/// <summary>
		/// Last parsed discount: 0 when the box is empty, -1 for non-numeric text;
		/// ValidateFieldsInput accepts only 0 up to but not including 100.
		/// </summary>
		public decimal discountValue;
		/// <summary>
		/// Set when a name is tapped in a suggestion list rather than typed.
		/// </summary>
		public bool isSelectedfromProjectList;
		public bool isSelectedfromSectionList;

		CyleRa.DatabaseSqlLite.FDPDB.CommSolutionsDB objCommSolutionsDB = new DatabaseSqlLite.FDPDB.CommSolutionsDB();
		private CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB objPriceList_ProductSelectionDB
		   = new DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB();
		private System.Collections.ObjectModel.ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel
			= new System.Collections.ObjectModel.ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
		CyleRa.DatabaseSqlLite.CartDB objCartDB = new DatabaseSqlLite.CartDB();
		private List<CyleRa.CommonUtlity.Cart> lstcart = new List<CyleRa.CommonUtlity.Cart>();

		public CommSolutionsView()
		{
			InitializeComponent();

			// Sizes are fractions of the screen, e.g. the popup is 80% of the width and 50% of the
			// height.
			StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
			FramePopup.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth() * 0.8);
			FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
			btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
			btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
			Gridmain.HeightRequest = App.Screen_Height;
			mainStack.HeightRequest = App.Screen_Height;
			SectionNameList.HeightRequest = (App.Screen_Height * 0.5);
			ProjectNameList.HeightRequest = (App.Screen_Height * 0.5);
			StackSubmit.WidthRequest = App.Screen_Width;
			exploreCounts.WidthRequest = (App.Screen_Width * 0.2);
			LabelText.WidthRequest = (App.Screen_Width * 0.7);

			// Read once per page instance; OnAppearing leaves the page when this list is empty.
			lstCommSolutions = objCommSolutionsDB.GetCommSolutionsList().ToList();

			// Ordering happens before Distinct, which keeps first-seen order. With PadNumbers,
			// "Type 10" becomes "Type 0000000010" and sorts after "Type 2" ("Type 0000000002").
			lststrType = lstCommSolutions.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
			if (lststrType != null && lststrType.Count > 0)
			{
				xType.ItemsSource = lststrType;
			}
			// With exactly one type, selecting it here immediately runs
			// xType_SelectedIndexChanged, which may cascade further.
			if (lststrType.Count == 1)
			{
				xType.SelectedItem = lststrType.FirstOrDefault();
			}

			// Before any selection every row counts; the count label's change handler sets the
			// action text from this value.
			filteredCommSolutionsList = lstCommSolutions;
			lstCount.Text = lstCommSolutions.Count.ToString();

			lstcart = objCartDB.GetCartlist().ToList();
			// Suggestion lists are built only when the cart already has rows.
			if (lstcart.Count > 0)
			{
				objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
				listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
				listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
				// Cart names come first and price list names are appended; Distinct then drops
				// duplicates, keeping the first occurrence.
				lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
				lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

				lstStrProjectName.AddRange(listProject);
				lstStrProjectName = lstStrProjectName.Distinct().ToList();
				lstStrSectionName.AddRange(listSelection);
				lstStrSectionName = lstStrSectionName.Distinct().ToList();

				this.SectionNameList.ItemsSource = lstStrSectionName;
				this.ProjectNameList.ItemsSource = lstStrProjectName;
			}
		}

		/// <summary>
		/// Left-pads each run of digits with zeros to 10 characters, e.g. "4x12" becomes
		/// "0000000004x0000000012"; runs already 10 or more digits long are unchanged. Used only as
		/// a sort key.
		/// </summary>
		public static string PadNumbers(string input)
		{
			return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
		}

		private void CartIcon_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new CartView.CartWindow());
		}

		/// <summary>
		/// Filters by type alone, starting again from the full list, so a new type discards the
		/// voltage and family narrowing; the family and detail frames are hidden because they
		/// described the earlier choice.
		/// </summary>
		private void xType_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// The selected item is the string from lststrType, so Equals compares the type
					// text exactly.
					filteredCommSolutionsList = lstCommSolutions.Where(s => s.Type.Equals(selectedOption)).ToList();

					lstCount.Text = filteredCommSolutionsList.Count().ToString();

					lststrVoltage = filteredCommSolutionsList.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					if (lststrVoltage != null && lststrVoltage.Count > 0)
					{
						this.xVoltage.ItemsSource = lststrVoltage;
						this.FrameVoltage.IsVisible = true;

						this.FrameFamily.IsVisible = false;
						this.FrameMCD.IsVisible = false;
						this.FrameRecommedProduct.IsVisible = false;
						if (lststrVoltage.Count == 1)
						{
							xVoltage.SelectedItem = lststrVoltage.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
							Convert.ToString(ex.InnerException));
			}
		}

		private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;

				if (selectedOption != null)
				{
					// The type comes from the type picker's current selection and the voltage from
					// this picker.
					filteredCommSolutionsList = lstCommSolutions.Where(s => s.Type.Equals(xType.SelectedItem) && s.Voltage.Equals(selectedOption)).ToList();

					lstCount.Text = filteredCommSolutionsList.Count().ToString();

					lststrFamily = filteredCommSolutionsList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					if (lststrFamily != null && lststrFamily.Count > 0)
					{
						this.xFamily.ItemsSource = lststrFamily;
						this.FrameFamily.IsVisible = true;

						this.FrameMCD.IsVisible = false;
						this.FrameRecommedProduct.IsVisible = false;
						if (lststrFamily.Count == 1)
						{
							xFamily.SelectedItem = lststrFamily.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
							Convert.ToString(ex.InnerException));
			}
		}

		private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;

				if (selectedOption != null)
				{
					// All three picker selections must match; at this level one row is expected
					// for a complete choice.
					filteredCommSolutionsList = lstCommSolutions.Where(s => s.Type.Equals(xType.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Family.Equals(selectedOption)).ToList();

					lstCount.Text = filteredCommSolutionsList.Count().ToString();

					// Details are shown, and the view recorded in browsing data, only for exactly
					// one match; with several matches the count stays visible and the action text
					// becomes "Explore".
					if (filteredCommSolutionsList.Count == 1)
					{
						CommSolutions objCommSolutions = filteredCommSolutionsList.FirstOrDefault();

						xMRP.Text = objCommSolutions.MRP;
						xCATNO.Text = objCommSolutions.CATNO;
						xDescription.Text = objCommSolutions.Description;
						xFeatures.Text = objCommSolutions.Features.TrimEnd();
						this.FrameMCD.IsVisible = true;
						this.FrameRecommedProduct.IsVisible = true;
						// Records the viewed catalog number with fixed family and subfamily
						// labels.
						UserBrowsingData.FillData(objCommSolutions.CATNO, "FDP", "Communication Solutions", null);
					}
					else
					{
						this.FrameMCD.IsVisible = false;
						this.FrameRecommedProduct.IsVisible = false;
					}
				}
			}
			catch (Exception ex)
			{
				string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
							Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Chooses by the action text, which lstCount_PropertyChanged keeps in step with the match
		/// count: "Explore" opens every match, and any other text opens the add-to-cart popup over
		/// a dimmed, disabled page.
		/// </summary>
		private void OnStackGestureExploreTapped(object sender, EventArgs e)
		{
			try
			{
				if (LabelText.Text == "Explore")
				{
					// This local list shadows the lstcart field; these rows go only to the explore
					// page and are not saved here.
					List<Cart> lstcart = new List<Cart>();
					Cart objcart = null;
					foreach (var item in filteredCommSolutionsList)
					{
						objcart = new Cart();
						objcart.CATNO = item.CATNO;
						objcart.Description = item.Description;
						objcart.MRP = item.MRP;
						objcart.Features = item.Features;
						objcart.SubFamily = "Communication Solutions";
						objcart.Family = "FDP";
						// The label must hold an integer string such as "3"; text like "2.5" makes
						// Convert.ToInt32 throw, and the catch below logs it.
						objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);

						lstcart.Add(objcart);
					}
					Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
				}
				else
				{
					this.AbsoluteLay.IsVisible = true;
					this.FramePopup.IsVisible = true;
					this.mainStack.IsEnabled = false;
					this.mainStack.Opacity = 0.1;
				}
			}
			catch (Exception ex)
			{
				string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
							Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Setting the entry text raises its TextChanged handler, which finds an exact match and
		/// returns early, so the list stays hidden.
		/// </summary>
		private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			isSelectedfromProjectList = true;
			this.ProjectSelectEntry.Text = e.Item.ToString();
			this.ProjectNameList.IsVisible = false;
		}

		/// <summary>
		/// Matching ignores case. An exact match returns early and leaves the list as it is.
		/// Otherwise names containing the text are offered: with "Alpha" and "Beta", typing "al"
		/// offers only "Alpha".
		/// </summary>
		private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (lstStrProjectName != null)
			{
				List<string> ListProjectNames = new List<string>();
				int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

				ListProjectNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

				if (count > 0)
				{
					return;
				}

				if (ListProjectNames.Count() > 0)
				{
					this.ProjectNameList.IsVisible = true;
					errorProjectSelectEntry.IsVisible = false;
					this.ProjectNameList.ItemsSource = ListProjectNames;
				}
				else
				{
					this.errorProjectSelectEntry.IsVisible = false;
					this.ProjectNameList.IsVisible = false;
				}

				// Empty text contains-matches every name, so the list was just filled; this check
				// then hides it and shows the error instead.
				if (ProjectSelectEntry.Text == "")
				{
					errorProjectSelectEntry.IsVisible = true;
					this.ProjectNameList.IsVisible = false;
					return;
				}
			}
			else
			{
				// With no suggestion list, any typed name is accepted and no error is shown.
				this.errorProjectSelectEntry.IsVisible = false;
			}
		}

		/// <summary>
		/// Mirrors ProjectSelectEntry_TextChanged for the section entry and its suggestion list.
		/// </summary>
		private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (lstStrSectionName != null)
			{
				List<string> ListSectionNames = new List<string>();
				int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

				ListSectionNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

				if (count > 0)
				{
					return;
				}

				if (ListSectionNames.Count() > 0)
				{
					this.SectionNameList.ItemsSource = ListSectionNames;
					this.SectionNameList.IsVisible = true;
					this.errorSelectionSelectEntry.IsVisible = false;
				}
				else
				{
					this.errorSelectionSelectEntry.IsVisible = false;
					this.SectionNameList.IsVisible = false;
				}

				if (SelectSectionEntry.Text == "")
				{
					errorSelectionSelectEntry.IsVisible = true;
					this.SectionNameList.IsVisible = false;
					return;
				}
			}
			else
			{
				this.errorSelectionSelectEntry.IsVisible = false;
			}
		}

		private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			isSelectedfromSectionList = true;
			this.SelectSectionEntry.Text = e.Item.ToString();
			this.SectionNameList.IsVisible = false;
		}

		/// <summary>
		/// The label text is what later becomes each row's quantity.
		/// </summary>
		private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			QuantityLabel.Text = e.NewValue.ToString();
		}

		private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// IsMatch is anchored, so only text that is wholly a number passes here. Inputs
				// such as "5a" mark discountValue as out of range, so ValidateFieldsInput rejects them.
				bool testNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$"); //it wont capture for space

				// True for any non-empty text; an empty box resets the discount to 0, which counts
				// as valid.
				if (xDiscount.Text != "" || xDiscount.Text != String.Empty)
				{
					if (testNumeric)
					{
						discountValue = Convert.ToDecimal(xDiscount.Text);
						// Valid range is 0 up to but not including 100: "12.5" passes, while "100"
						// and "-3" show the error.
						if (discountValue < 0 || discountValue >= 100)
						{
							this.errorDiscountLabel.IsVisible = true;
						}
						else
						{
							this.errorDiscountLabel.IsVisible = false;
						}
					}
					else
					{
						discountValue = -1;
						this.errorDiscountLabel.IsVisible = true;
					}
				}
				else
				{
					discountValue = 0;
					this.errorDiscountLabel.IsVisible = false;
				}
			}
			catch (Exception ex)
			{
				string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
							Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Runs only after validation passes. It refuses the item when an unsaved cart row (status
		/// false) already has the same catalog number, project name and section name, compared
		/// exactly and with case mattering.
		/// </summary>
		private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
		{
			try
			{
				string objCatNo;
				if (ValidateFieldsInput())
				{
					//add
					CyleRa.CommonUtlity.Cart objcart = new CommonUtlity.Cart();
					List<CyleRa.CommonUtlity.Cart> fetchCartList = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
					// The popup is normally reached only when exactly one row matches, so the
					// first row is the item being added.
					objCatNo = filteredCommSolutionsList.FirstOrDefault().CATNO;

					if (fetchCartList.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
					{
						DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
					}
					else
					{
						foreach (CommSolutions objCommSolutions in filteredCommSolutionsList)
						{
							objcart.CATNO = objCommSolutions.CATNO;
							objcart.Description = objCommSolutions.Description;
							objcart.MRP = objCommSolutions.MRP;
							objcart.Features = objCommSolutions.Features;
							objcart.Family = "FDP";
							objcart.SubFamily = "Communication Solutions";

							objcart.ItemAddedDate = DateTime.Now;
							objcart.ProjectName = ProjectSelectEntry.Text;
							objcart.SectionName = SelectSectionEntry.Text;
							objcart.IsSavedToServer = false;
							objcart.status = false;
							objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
							// The discount is stored only when the box has text;
							// ValidateFieldsInput has already checked it through discountValue.
							if (xDiscount.Text != "" || (xDiscount.Text != String.Empty))
							{
								objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
							}

							objCartDB.AddToCart(objcart);
						}

						// Closing the overlay and re-enabling the page happens only on a
						// successful add; a duplicate leaves the popup open.
						this.AbsoluteLay.IsVisible = false;
						this.mainStack.IsEnabled = true;
						this.mainStack.Opacity = 0.9;
						lstcart = objCartDB.GetCartlist().ToList();
						// The badge counts only cart rows whose status is false.
						var badgeValue = lstcart.Where(s => s.status.Equals(false)).Count();
						if (ToolbarItems.Count > 0)
						{
							DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", badgeValue), Color.DarkRed, Color.White);
						}
						DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
					}
				}
			}
			catch (Exception ex)
			{
				string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace,
							Convert.ToString(ex.InnerException));
			}
		}

		private void btnCancel_Clicked(object sender, EventArgs e)
		{
			this.AbsoluteLay.IsVisible = false;
			this.FramePopup.IsVisible = false;
			this.mainStack.IsEnabled = true;
			this.mainStack.Opacity = 1;
		}

		/// <summary>
		/// Runs for every property change on the label, not just Text. A count of "1" gives "Add to
		/// Cart"; "0", "5" or any other value gives "Explore".
		/// </summary>
		private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (lstCount != null)
			{
				if (lstCount.Text == "1")
				{
					this.LabelText.Text = "Add to Cart";
				}
				else
				{
					this.LabelText.Text = "Explore";
				}
			}
		}

		/// <summary>
		/// Checks the project name, then the section name, then the discount, stopping at the first
		/// failure and showing only that error.
		/// </summary>
		public bool ValidateFieldsInput()
		{
			if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
			{
				this.errorProjectSelectEntry.Text = "Please enter the project name";
				errorProjectSelectEntry.IsVisible = true;
				return false;
			}

			if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
			{
				errorSelectionSelectEntry.Text = "Please enter the Selection name";
				errorProjectSelectEntry.IsVisible = false;
				errorSelectionSelectEntry.IsVisible = true;
				return false;
			}

			// discountValue is -1 after non-numeric input, so that case fails here too.
			if (discountValue < 0 || discountValue >= 100)
			{
				errorProjectSelectEntry.IsVisible = false;
				errorSelectionSelectEntry.IsVisible = false;
				errorDiscountLabel.IsVisible = true;
				return false;
			}
			errorDiscountLabel.IsVisible = false;
			errorProjectSelectEntry.IsVisible = false;
			errorSelectionSelectEntry.IsVisible = false;
			return true;
		}

		/// <summary>
		/// Runs each time the page is shown, so returning from the cart refreshes the badge; with
		/// no data it warns and leaves without awaiting either call.
		/// </summary>
		protected override void OnAppearing()
		{
			try
			{
				if (lstCommSolutions == null || lstCommSolutions.Count == 0)
				{
					DisplayAlert("Warning", "No Data in Communication Solutions", "Ok");
					Navigation.PopAsync();
					return;
				}

				UpdatSelectionView();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Recounts unsaved cart rows and writes the number onto the first toolbar item's badge;
		/// the sleep blocks the calling thread for 300 ms before the badge is set.
		/// </summary>
		public void UpdatSelectionView()
		{
			lstcart = objCartDB.GetCartlist().ToList();
			var badgeValue = lstcart.Where(s => s.status.Equals(false)).Count();
			if (ToolbarItems.Count > 0)
			{
				System.Threading.Thread.Sleep(300);
				DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", badgeValue), Color.DarkRed, Color.White);
			}
		}
	}
}
