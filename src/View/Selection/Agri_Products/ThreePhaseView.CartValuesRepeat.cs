/*
 * Backs a page for adding one product line to a local cart. The project and section entries act as
 * pickers: typing shows a list of ProjectSections filtered by whole-name, case-insensitive match,
 * and tapping an item fills the entry and hides the list. The add button checks the inputs and
 * then works on a background task. It stores discount and quantity in the static CartValues, reads
 * the product's MRP from the addon lookup, computes the prices, and inserts a row into the
 * LT_Cart_Details SQLite table through SQL built as a string. The discount entry shows an error
 * label as its text is typed.
 */
namespace CyleRa.View.Selection.Agri_Products
{
	using System;
	using System.Net.Http;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Newtonsoft.Json;
	using System.Linq;
	using Xamarin.Forms;
    using CyleRa.Controller;
    using CyleRa.Helpers;
    using Acr.UserDialogs;
	using Xamarin.Forms.Xaml;
    using SQLiteNetExtensions.Extensions;
    using CyleRa.ServiceController;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ThreePhaseView : ContentPage
	{
		readonly ApiServices _apiServices = new ApiServices();
		public ThreePhaseView()
		{
			InitializeComponent();
		}
		#region properties
		/// <summary>
		/// Static, so these values are shared by every page instance and kept for the life of the
		/// process. btnokayAddtoCart overwrites Qty, the discount flag, the percentage and Message
		/// on each add, and Id is written as Cart_Id in the insert.
		/// </summary>
		public static class CartValues
		{
			public static string pStrCart_PLNCode { get; set; } = "RU";
			public static int pStrCart_Id { get; set; } = 1;
			public static int pStrCart_Qty { get; set; }
			public static string pStrCart_Message { get; set; }
			public static int pStrCart_CheckoutMode { get; set; } = 11;
			public static byte pStrCart_DiscountRequestedFlag { get; set; }
			public static string pStrCart_DiscountRequestedPercentage { get; set; }
			public static int pStrCart_HierarchyCode { get; set; } = 19;
			public static string pStrCart_DiscountRequestedValue { get; set; }

		}
		#endregion

		#region Controls events

		async void CartIcon_Clicked(object sender, System.EventArgs e)
		{
			await Navigation.PushAsync(new CyleRa.View.WishList.ProjectsPage("Cart", "Cart View",
					"order_fill.png", CommonDataModelController.CommonDataModel.SingleCartId));
		}
		private void OnStackGestureExploreTapped(object sender, EventArgs e)
		{
			// Not awaited, so the handler returns before the push finishes; lstCount's current
			// text becomes the second argument to ProjectsPage.
			Navigation.PushAsync(new CyleRa.View.WishList.ProjectsPage("Explore Products", lstCount.Text,
								 "order_fill.png", CommonDataModelController.CommonDataModel.SingleCartId));
		}
		private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only visibility changes matter: Medium font while the count label is shown, Small
			// while it is hidden.
			if (e.PropertyName == "IsVisible")
			{
				if (lstCount.IsVisible == true)
				{
					lstCount.FontSize = Device.GetNamedSize(NamedSize.Medium, lstCount);
				}
				else
				{
					lstCount.FontSize = Device.GetNamedSize(NamedSize.Small, lstCount);
				}
			}
		}
		/// <summary>
		/// This method is used to make entry as a picker for IOS & Andriod devices
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			string enteredText = ProjectSelectEntry.Text;
			// Opening the project list hides the section list, so only one dropdown shows at a
			// time.
			ProjectNameList.IsVisible = true;
			errorProjectSelectEntry.IsVisible = false;
			SectionNameList.IsVisible = false;

			if (!string.IsNullOrEmpty(enteredText))
			{
				// Matching is whole-string equality ignoring case, not a prefix search: "pro" does
				// not match "Project A", so the list is empty until the full name is typed.
				ProjectNameList.ItemsSource = ProjectSections.Where(x => x.SinglePhase.ToLower() == ProjectSelectEntry.Text.ToLower()
																	).ToList();
			}
			else
			{
				ProjectNameList.ItemsSource = ProjectSections;
			}
		}
		/// <summary>
		/// This method is used to set value to entry for IOS & Andriod devices
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var local_obj = (GetProjectSectionsList)e.Item;
			ProjectSelectEntry.Text = local_obj.SinglePhase;
			// Setting Text above raises ProjectSelectEntry_TextChanged, which makes the list
			// visible again, so the list must be hidden after the text is set.
			ProjectNameList.IsVisible = false;
		}
		/// <summary>
		/// This method is used to make entry as a picker for IOS & Andriod devices
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			// A section can only be chosen after a project; otherwise the section text is cleared
			// and an alert is shown.
			if (!string.IsNullOrEmpty(ProjectSelectEntry.Text))
			{
				string enteredText = SelectSectionEntry.Text;
				SectionNameList.IsVisible = true;
				errorProjectSelectEntry.IsVisible = false;
				ProjectNameList.IsVisible = false;

				if (!string.IsNullOrEmpty(enteredText))
				{
					// Same whole-name, case-insensitive match as the project list, applied to
					// SingleSection.
					SectionNameList.ItemsSource = ProjectSections.Where(x => x.SingleSection.ToLower() == SelectSectionEntry.Text.ToLower()
																		).ToList();
				}
				else
				{
					SectionNameList.ItemsSource = ProjectSections;
				}
			}
			else
			{
				errorSelectionSelectEntry.IsVisible = false;
				SelectSectionEntry.Text = null;
				_ = UserDialogs.Instance.AlertAsync(new AlertConfig { Message = "Select Project!", Title = "Selection" });

			}
		}
		/// <summary>
		/// This method is used to set value to entry for IOS & Andriod devices
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var local_obj = (GetProjectSectionsList)e.Item;
			SelectSectionEntry.Text = local_obj.SingleSection;
			// Hidden after the text is set, because setting it reopens the list through
			// SelectSectionEntry_TextChanged.
			SectionNameList.IsVisible = false;
		}
		#endregion

		#region Button Events
		/// <summary>
		/// To close the page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void btnCancel_Clicked(object sender, EventArgs e)
		{
			await Navigation.PopModalAsync();
			// Closes the master-detail flyout after the modal is popped.
			MainPage.root.IsPresented = false;
		}

		/// <summary>
		/// Both picker lists filter this one collection, so while it is empty neither list shows
		/// any items.
		/// </summary>
		List<GetProjectSectionsList> ProjectSections = new List<GetProjectSectionsList>();
		List<GetProductBasedOnTopSearch> GetProductBasedOnTopSearch = new List<GetProductBasedOnTopSearch>();

        /// <summary>
        /// To Add cart Item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnokayAddtoCart_Clicked(object sender, EventArgs e)
		{
			// Only null is treated as missing for project and section; an entry that was typed in
			// and then cleared may hold an empty string and passes this check. The discount must
			// parse as a number.
			if (ProjectSelectEntry.Text != null && SelectSectionEntry.Text != null && xDiscount.Text != null && Double.TryParse(xDiscount.Text, out _))
			{
				UserDialogs.Instance.ShowLoading();
				// The work runs off the UI thread, so later dialogs are issued from a background
				// thread except the closing navigation and final alert, which are marshalled back
				// with BeginInvokeOnMainThread.
				await Task.Run(async () =>
				{
					// A fixed 1.2 second wait before any work begins.
					await Task.Delay(1200);
					CartValues.pStrCart_DiscountRequestedPercentage = xDiscount.Text;
					CartValues.pStrCart_DiscountRequestedFlag = 1;
					// The stepper value is a double; for whole values ToString gives text like
					// "3", which int.Parse accepts, so this works only while the stepper holds
					// whole numbers.
					CartValues.pStrCart_Qty = int.Parse(StepperQty.Value.ToString());
					#region Save value to database

					string pStrCategory_PlnCode = "RU";
					string Project_Code = ProjectSelectEntry.Text;
					string Project_Name = ProjectSelectEntry.Text;
					string Quotation_Code = SelectSectionEntry.Text;
					string Quotation_Name = SelectSectionEntry.Text;
					// Picker index 0 maps to "NewSerial"; any other index, including -1 when
					// nothing is selected, maps to "OldSerial".
					string Serial_No = xStartingMethod.SelectedIndex == 0 ? "NewSerial" : "OldSerial";
					string CATNO = xCATNO.Text;
					string Descriptions = xDescription.Text;
					Double MRP = 0;
					string Features = xFeatures.Text;
					string Qty = CartValues.pStrCart_Qty.ToString();
					string PayLoad = null;
					// Double.Parse throws on text that is not a number, for example a lone "-" or
					// "."; the check above only lets through text that parses.
					Double Discount = Double.Parse(xDiscount.Text);
					string Discounted_Price = "";
					string Total_Price = "";
					bool IsNeedDiscountToBeExceed = true;

					// Builds a "project-section-next" key, where next is the largest Sequence_Id
					// plus one: with a maximum of 4 it gives "P-S-5". The outer FROM with LIMIT 1
					// yields at most one row, and none when the table is empty.
					var ptrquery = $@"Select '{EscapeSql(Project_Code)}'||'-'||'{EscapeSql(Quotation_Code)}'||'-'||
                                     CASE WHEN (Select MAX(Max(S.Sequence_Id),0)+1 as Sequence_Id 
                                     FROM LT_Cart_Details S)IS NULL THEN 1
                                     ELSE (Select MAX(Max(S.Sequence_Id),0)+1 as Sequence_Id 
                                     FROM LT_Cart_Details S)
                                     END From LT_Cart_Details  limit 1";
                    DataAccess objData = new DataAccess();

					// sqlite-net creates the BaseModel table if it does not exist before the query
					// maps rows into it.
					objData.Database.CreateTable<BaseModel>();
					List<BaseModel> GetRecordCount = objData.Database.Query<BaseModel>(ptrquery);

                    base_Path_Address = AgitprintController.GetBasePath(pStrCategory_PlnCode);
                    var pStrPathEx = AgitprintController.GetProductImagePath(pStrCategory_PlnCode, Features);
                    // The version number comes from the base path and the image path, both derived
                    // from the PLN code and the features text.
                    Version_No = await VersionControl.VersionControlAsync(base_Path_Address, pStrPathEx);
                    // The addon list is also stored in two shared static places. Only its first
                    // entry is read for MRP, so the list must not be empty and that MRP text must
                    // parse as a number.
                    var abc = Get_Cart_CSharp.GetGen4ProductInfoAddon(pStrCategory_PlnCode, xCATNO.Text, Version_No);
                    GenericModules.lstProductInfoAddon = abc;
                    Constant.Generate_ProductInfoAddOn_Info = abc;
                    Source_Path = Base_Path_Address + Version_No + "/" + Feature + "/" + ".png";
                    // The file name ends in "DW" under the dark theme and "LW" otherwise.
                    Destination_Path = Application.Current.RequestedTheme == OSAppTheme.Dark ? Constant.Download_Path + pStrCategory_PlnCode + "TP" + Version_No + Feature + "DW.png" : Constant.Download_Path + pStrCategory_PlnCode + "TP"
                    							+ Version_No + Feature + "LW.png";
                    MRP = Double.Parse(abc[0].MRP);


                    // The inclusive range 0 to 100 is accepted; a negative discount or one above
                    // 100 takes the alert branch.
                    if (Discount >= 0 && Discount <= 100)
					{
                        // Example: Qty 2, MRP 500, Discount 10 gives 500 - 50 = 450, times 2 =
                        // 900, and a total of 1000.
                        Discounted_Price = (CartValues.pStrCart_Qty * (MRP - ((MRP * Discount) / 100))).ToString();
                        Total_Price = (CartValues.pStrCart_Qty * MRP).ToString();


                        CartValues.pStrCart_Message = $@"Success";
						// Sequence_Id is computed inside the statement as the current maximum plus
						// one. User text goes through EscapeSql; numbers and computed prices are
						// interpolated directly, Qty without quotes, and the warranty is always
						// "12 Months".
						Constant.GetProductAddToCart = $@"INSERT INTO LT_Cart_Details 
                                            (Cart_Id, Project_Code, Project_Name, Quotation_Code, Quotation_Name, Sequence_Id, Serial_No, CATNO, Descriptions, MRP, Discount, Discounted_Price,
                                            Total_Price, Features, Feature_Base_Path_Address, Version_No, Qty, Plant_Code, PayLoad, Warranty_Months)
                                            VALUES ('{CartValues.pStrCart_Id}','{EscapeSql(ProjectSelectEntry.Text)}', '{EscapeSql(ProjectSelectEntry.Text)}', '{EscapeSql(SelectSectionEntry.Text)}', '{EscapeSql(SelectSectionEntry.Text)}', 
                                            (SELECT MAX(Max(S.Sequence_Id),0)+1 
                                            FROM LT_Cart_Details AS S),'{(xStartingMethod.SelectedIndex == 0 ? "NewSerial" : "OldSerial")}','{EscapeSql(xCATNO.Text)}', '{EscapeSql(xDescription.Text)}', '{MRP}', '{EscapeSql(xDiscount.Text)}','{Discounted_Price}',
                                            '{Total_Price}','{Feature}','{Base_Path_Address}', '{Version_No}', {CartValues.pStrCart_Qty}, '{pStrCategory_PlnCode}', '{PayLoad}', '12 Months')";
						objData.Execute(Constant.GetProductAddToCart);

						CartValues.pStrCart_Message = "Success";
						UserDialogs.Instance.HideLoading();
						UserDialogs.Instance.HideLoading();
						// The page pops first and the alert comes after, so the confirmation
						// appears over the page underneath.
						Device.BeginInvokeOnMainThread(async () =>
						{
							await Navigation.PopModalAsync();
							await UserDialogs.Instance.AlertAsync(new AlertConfig { Message = "Items added to cart!", Title = "Cart" });

						});

					}
					else
					{
						// The page stays open, so the user can correct the discount and try again.
						UserDialogs.Instance.HideLoading();

						_ = UserDialogs.Instance.AlertAsync(new AlertConfig
						{
							Message = "Discount should not more than 100%!!",
							Title = "Discount"
						});
					}

					#endregion
				});

			}
			else
			{
				// Shown on the UI thread without the loading indicator.
				_ = UserDialogs.Instance.AlertAsync(new AlertConfig
				{
					Message = "Please select all fields!",
					Title = "Error!!"
				});
			}

		}

		/// <summary>
		/// Doubles single quotes so values can sit inside SQL string literals: "it's" becomes
		/// "it''s". A null value stays null and interpolates as empty text.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value?.Replace("'", "''");
		}
        #endregion

        #region Validation
        /// <summary>
        /// To restrict special character, empty space on top of the entry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The label is only a hint; btnokayAddtoCart does not read it and relies on its own
			// parse check.
			if (xDiscount.Text.StartsWith(" "))
			{
				errorDiscountLabel.IsVisible = true;
				errorDiscountLabel.FontSize = Device.GetNamedSize(NamedSize.Small, errorDiscountLabel);
				errorDiscountLabel.Text = "Discount should not start with empty space";
			}
			else if (xDiscount.Text.Intersect("]<[>}{\\|}:;\"'*&^%$').,,!").Any())
			{
				errorDiscountLabel.IsVisible = true;
				errorDiscountLabel.FontSize = Device.GetNamedSize(NamedSize.Small, errorDiscountLabel);
				errorDiscountLabel.Text = "Discount should not contains special character";
			}

			else
			{

				// With no problem found, the label is hidden and its text cleared.
				errorDiscountLabel.IsVisible = false;
				errorDiscountLabel.Text = null;
			}

		}

		#endregion
	}
}
