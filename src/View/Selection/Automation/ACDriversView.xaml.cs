/*
 * Lists AC drive accessory records from the local database and lets the user narrow them with two
 * pickers, first by accessory option type and then by suitable drive. The user can then open an
 * explore list of the matches or add the single match to the cart. Every filter step rebuilds
 * filteredACDriversList and writes its size into lstCount. A property-change handler on lstCount
 * turns the action label into "Add to Cart" for exactly one match and "Explore" otherwise, and the
 * tap handler branches on that label. The add-to-cart popup takes project and section names with
 * autocomplete and a discount kept in discountValue, validates them, and then writes Cart rows and
 * refreshes the toolbar badge.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;

namespace CyleRa.View.Selection.Automation
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ACDriversView : ContentPage
	{
		/// <summary>
		/// Distinct option types shown in the first picker, sorted with PadNumbers so embedded
		/// numbers order numerically.
		/// </summary>
		public List<string> lstACtivityoption { get; set; }
		/// <summary>
		/// Distinct drives for the chosen option type, rebuilt on every option change and used as
		/// the second picker's source.
		/// </summary>
		public List<string> lstDrive { get; set; }
		public List<string> listProject { get; set; }
		/// <summary>
		/// Set only when the data holds exactly one option type; otherwise it stays null.
		/// </summary>
		public string FirstItem { get; set; }
		public List<string> listSelection { get; set; }
		/// <summary>
		/// Autocomplete sources that merge cart and price-list names; both stay null when the cart
		/// is empty, and the text-changed handlers check for that.
		/// </summary>
		public List<string> lstStrProjectName { get; set; }
		public List<string> lstStrSectionName { get; set; }

		PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
		ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

		/// <summary>
		/// Discount kept in step with the discount entry by xDiscount_TextChanged. It is -1 for
		/// non-numeric text, so ValidateFieldsInput rejects it, and 0 when the entry is empty.
		/// </summary>
		public decimal discountValue;

		/// <summary>
		/// Current filter result, read by the explore and add-to-cart paths. The constructor points
		/// it at the same list instance as lstAutomation_ACDrivers, and later filters replace it
		/// with new lists.
		/// </summary>
		public List<Automation_ACDrives> filteredACDriversList = new List<Automation_ACDrives>();

		/// <summary>
		/// Set to true when a name is picked from the matching suggestion list.
		/// </summary>
		public bool isSelectedfromProjectList, isSelectedfromSectionList;
		List<Automation_ACDrives> lstAutomation_ACDrivers = new List<Automation_ACDrives>();
		AcDriversDB objAcDriversDB = new AcDriversDB();
		CartDB objCartDB = new CartDB();
		List<Cart> lstcart = new List<Cart>();

		public ACDriversView()
		{
			InitializeComponent();
			try
			{
				// Sizes are fractions of the screen; for example, on a 1000-unit-high screen the
				// submit bar asks for 70 and the popup for 500.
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
				lstAutomation_ACDrivers = objAcDriversDB.GetAutomation_ACDriversList().ToList();
				// Sorting happens before Distinct, and LINQ's Distinct keeps first-seen order, so
				// "Type 2" still comes before "Type 10" because the sort keys compare as "Type
				// 0000000002" and "Type 0000000010".
				lstACtivityoption = lstAutomation_ACDrivers.Select(s => s.Accessory_OptionType).OrderBy(s => PadNumbers(s)).Distinct().ToList();

				if (lstACtivityoption.Count == 1)
				{
					FirstItem = lstACtivityoption.FirstOrDefault();
				}

				// Until a picker changes, Explore works on every loaded record.
				filteredACDriversList = lstAutomation_ACDrivers;
				lstCount.Text = lstAutomation_ACDrivers.Count.ToString();
				lstcart = objCartDB.GetCartlist().ToList();
				// Project and section suggestions are built only when the cart has at least one
				// row.
				if (lstcart.Count > 0)
				{
					objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

					listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
					listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

					// Cart names go first and price-list names are appended, so after Distinct any
					// name found in both keeps its cart position.
					lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
					lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
					lstStrProjectName.AddRange(listProject);
					lstStrProjectName = lstStrProjectName.Distinct().ToList();
					lstStrSectionName.AddRange(listSelection);
					lstStrSectionName = lstStrSectionName.Distinct().ToList();

					SectionNameList.ItemsSource = lstStrSectionName;
					ProjectNameList.ItemsSource = lstStrProjectName;
				}
				// Set after the lists are filled so bindings read populated properties.
				BindingContext = this;
			}
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				// Failures are logged and swallowed, so the page still opens with whatever state
				// was set before the exception.
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Used to Pad Numbers in Inputed String
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static string PadNumbers(string input)
		{
			// Left-pads each run of digits to 10 characters so ordinal string order matches
			// numeric order: "AC5" becomes "AC0000000005" and "AC12" becomes "AC0000000012". Runs
			// already 10 digits or longer are unchanged.
			return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
		}

		#region Events

		private void CartIcon_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new CartWindow());
		}

		/// <summary>
		/// xAccessoryOptionType_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void xAccessoryOptionType_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// SelectedItem is an object; the Equals calls below match it against each string
				// by content.
				var selectedOption = (sender as Picker).SelectedItem;


				// Counts every record of the chosen type, not the distinct drives, so lstCount can
				// exceed the number of picker entries.
				lstCount.Text = lstAutomation_ACDrivers.Where(s => s.Accessory_OptionType.Equals(selectedOption))
					.Select(s => s.SuitableForDrive).ToList().Count.ToString();

				lstDrive = lstAutomation_ACDrivers.Where(s => s.Accessory_OptionType.Equals(selectedOption)).Select(s => s.SuitableForDrive)
					.OrderBy(s => PadNumbers(s)).Distinct().ToList();

				filteredACDriversList = lstAutomation_ACDrivers.Where(s => s.Accessory_OptionType.Equals(selectedOption)).ToList();
				xSuitableforDrive.ItemsSource = lstDrive;

				// The detail frame and recommendation stay hidden until a drive choice narrows the
				// list to a single record.
				SuitableforDrive.IsVisible = true;
				FrameMCD.IsVisible = false;
				xRecommedProduct.IsVisible = false;


				// A single drive is selected automatically; changing the picker's selection runs
				// xSuitableforDrive_SelectedIndexChanged, which can then show that record's
				// details.
				if (lstDrive.Count == 1)
				{
					xSuitableforDrive.SelectedItem = lstDrive.FirstOrDefault();
				}
			}
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// xSuitableforDrive_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void xSuitableforDrive_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				var selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// Filters on both picker values, so the option type must already be chosen for
					// any row to match.
					filteredACDriversList = lstAutomation_ACDrivers.Where(s => s.Accessory_OptionType.Equals(xAccessoryOptionType.SelectedItem)
					&& s.SuitableForDrive == selectedOption.ToString()).ToList();
					lstCount.Text = filteredACDriversList.Count().ToString();
					// Details are shown and the browsing record is written only for an exact
					// single match; with several matches the frame stays hidden and the label
					// remains "Explore".
					if (filteredACDriversList.Count == 1)
					{
						var drive = filteredACDriversList.FirstOrDefault();
						xDescription.Text = drive.Description;
						xMRP.Text = drive.MRP;
						xCATNO.Text = drive.CATNO;
						FrameMCD.IsVisible = true;
						xFeatures.Text = drive.Features;
						xRecommedProduct.IsVisible = true;
						UserBrowsingData.FillData(drive.CATNO, "Automation", "AC Drives", "Drives Accessories");
					}
					else
					{
						FrameMCD.IsVisible = false;
						xRecommedProduct.IsVisible = false;
					}
				}
				else
				{
					FrameMCD.IsVisible = true;
				}
			}
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}
		/// <summary>
		/// On Explore sneak Tab
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnStackGestureExploreTapped(object sender, EventArgs e)
		{
			try
			{
				// The label text set by lstCount_PropertyChanged picks the mode, so this branch
				// runs whenever the match count is anything other than 1.
				if (LabelText.Text == "Explore")
				{
					List<Cart> lstDrivers = new List<Cart>();
					Cart objCart = null;
					// Each filtered record becomes a Cart with the current stepper quantity.
					// Convert.ToInt32 throws if QuantityLabel holds a non-integer, and the catch
					// below logs it.
					foreach (var x in filteredACDriversList)
					{
						objCart = new Cart();
						objCart.CATNO = x.CATNO;
						objCart.Description = x.Description;
						objCart.MRP = x.MRP;
						objCart.Features = x.Features;
						objCart.SubFamily = "AC Drives";
						objCart.Family = "Automation";
						objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
						lstDrivers.Add(objCart);

					}
					Navigation.PushAsync(new SharedExploreItems(lstDrivers, "Drives Accessories"));
				}
				else
				{
					// Add-to-cart path: the popup is shown and the page behind it is disabled and
					// faded until OK or Cancel.
					AbsoluteLay.IsVisible = true;
					FramePopup.IsVisible = true;
					mainStack.IsEnabled = false;
					mainStack.Opacity = 0.1;
				}
			}
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}
		/// <summary>
		/// Runs on every property change of lstCount, but only its text matters: "1" means exactly
		/// one matching record.
		/// </summary>
		private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			try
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
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// ProjectNameList_ItemTapped
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			isSelectedfromProjectList = true;
			// Setting the text raises ProjectSelectEntry_TextChanged, where the exact-match check
			// returns early, so the suggestion list stays hidden.
			ProjectSelectEntry.Text = e.Item.ToString();
			ProjectNameList.IsVisible = false;
		}

		/// <summary>
		/// Project_TextChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (lstStrProjectName != null)
			{
				List<string> dataAutocomplete = new List<string>();
				// Case-insensitive exact match. Returning early when a name already matches stops
				// the suggestions from reopening after a tap or full entry.
				var count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
				// Substring match; typing "pro" suggests both "Project A" and "Pro B".
				dataAutocomplete = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
				if (count > 0)
				{
					return;
				}

				if (dataAutocomplete.Count() > 0)
				{
					ProjectNameList.IsVisible = true;

					errorProjectSelectEntry.IsVisible = false;
					ProjectNameList.ItemsSource = dataAutocomplete;
				}
				else
				{
					errorProjectSelectEntry.IsVisible = false;
					ProjectNameList.IsVisible = false;
				}
				// Empty text matches every name through Contains(""), so this check runs last: it
				// hides the just-shown list and shows the error instead.
				if (ProjectSelectEntry.Text == "")
				{
					errorProjectSelectEntry.IsVisible = true;
					ProjectNameList.IsVisible = false;
					return;
				}
			}
			else
			{
				errorProjectSelectEntry.IsVisible = false;
			}
		}

		/// <summary>
		/// Section_TextChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (lstStrSectionName != null)
			{
				List<string> dataAutocomplete = new List<string>();
				// Same exact-match early return and substring suggestions as the project entry,
				// applied to section names.
				var count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
				dataAutocomplete = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
				if (count > 0)
				{
					return;
				}

				if (dataAutocomplete.Count() > 0)
				{
					SectionNameList.ItemsSource = dataAutocomplete;
					SectionNameList.IsVisible = true;
					errorSelectionSelectEntry.IsVisible = false;
				}
				else
				{
					errorSelectionSelectEntry.IsVisible = false;
					SectionNameList.IsVisible = false;
				}
				// Empty text would otherwise list every section, so the list is hidden and the
				// error shown.
				if (SelectSectionEntry.Text == "")
				{
					errorSelectionSelectEntry.IsVisible = true;
					SectionNameList.IsVisible = false;
					return;
				}
			}
			else
			{
				errorSelectionSelectEntry.IsVisible = false;
			}

		}
		private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			isSelectedfromSectionList = true;
			SelectSectionEntry.Text = e.Item.ToString();
			SectionNameList.IsVisible = false;
		}

		private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
		{
			try
			{
				if (ValidateFieldsInput())
				{
					var objCart = new Cart();
					// Only cart rows whose status is false are checked for duplicates.
					var lstAddToCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

					var objCatNo = filteredACDriversList.FirstOrDefault().CATNO;
					// A duplicate is the same CATNO, project and section; the CATNO comes from the
					// first filtered record only.
					var foundItem = lstAddToCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
					if (foundItem != null)
					{
						DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
					}
					else
					{
						// AddToCart is called once per filtered record, stamped with the entered
						// project, section, quantity and current time.
						foreach (var x in filteredACDriversList)
						{
							objCart.CATNO = x.CATNO;
							objCart.Description = x.Description;
							objCart.MRP = x.MRP;
							objCart.Features = x.Features;
							objCart.SubFamily = "AC Drives";
							objCart.ItemAddedDate = DateTime.Now;
							objCart.Family = "Automation";
							objCart.ProjectName = ProjectSelectEntry.Text;
							objCart.SectionName = SelectSectionEntry.Text;
							objCart.IsSavedToServer = false;
							objCart.status = false;
							objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
							// The discount is parsed only when the entry is non-empty. Non-numeric
							// text has already failed validation through discountValue = -1.
							if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
							{
								objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
							}
							objCartDB.AddToCart(objCart);
						}
						AbsoluteLay.IsVisible = false;
						mainStack.IsEnabled = true;
						mainStack.Opacity = 0.9;
						lstcart = objCartDB.GetCartlist().ToList();
						// The badge shows the number of cart rows whose status is false, recounted
						// after the insert.
						var count = lstcart.Where(s => s.status.Equals(false)).Count();
						if (ToolbarItems.Count > 0)
						{
							DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count),
									   Color.DarkRed, Color.White);
						}
						DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
					}
				}
			}
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}


		#region OkayAddtoCart

		/// <summary>
		/// Validating Field Input
		/// </summary>
		/// <returns></returns>
		public bool ValidateFieldsInput()
		{
			// Checks run in order (project, then section, then discount) and only the first
			// failure is reported. The discount must satisfy 0 ≤ d < 100, so 99.5 passes and 100
			// fails.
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

		#endregion
		protected override void OnAppearing()
		{
			try
			{
				// An empty data set shows an alert and leaves the page; the alert is not awaited,
				// so the pop is requested right away.
				if (lstAutomation_ACDrivers == null || lstAutomation_ACDrivers.Count == 0)
				{
					DisplayAlert("Warning", "No Data in Drive Accessories", "Ok");
					Navigation.PopAsync();
					return;
				}
				UpdatSelectionView();
			}
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}
		}

		/// <summary>
		/// Update Selection
		/// </summary>
		public void UpdatSelectionView()
		{
			// Recounts cart rows whose status is false and sets the badge on the first toolbar
			// item, if there is one.
			lstcart = objCartDB.GetCartlist().ToList();
			var count = lstcart.Where(s => s.status.Equals(false)).Count();
			if (ToolbarItems.Count > 0)
			{
				System.Threading.Thread.Sleep(300);
				DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count),
						   Color.DarkRed, Color.White);
			}
		}

		private void btnCancel_Clicked(object sender, EventArgs e)
		{
			AbsoluteLay.IsVisible = false;
			FramePopup.IsVisible = false;
			mainStack.IsEnabled = true;
			mainStack.Opacity = 1;
		}

		private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			// The stepper value becomes the quantity text that both cart paths parse with
			// Convert.ToInt32; for example, 3 becomes "3".
			QuantityLabel.Text = e.NewValue.ToString();
		}

		private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// Accepts an optional minus sign, digits and an optional fraction: "12.5" and "-3"
				// match, while ".5" and "12." do not.
				var isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
				if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
				{
					if (isNumeric)
					{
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
						// -1 marks invalid text so that ValidateFieldsInput fails on the range
						// check.
						discountValue = -1;
						errorDiscountLabel.IsVisible = true;
					}
				}
				else
				{
					// An empty entry counts as no discount and clears the error.
					discountValue = 0;
					errorDiscountLabel.IsVisible = false;
				}
			}
			catch (Exception ex)
			{
				var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
			}

		}

		#endregion
	}
}
