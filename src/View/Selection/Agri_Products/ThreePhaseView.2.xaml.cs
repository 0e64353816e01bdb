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
		/// Shared static cart settings; they live as long as the process, so every instance of this
		/// page reads and overwrites the same values.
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

		#region Layout
		private void InitializeComponent()
		{
			Title = "3 Phase Starters/Controllers";

			var cartIcon = new ToolbarItem
			{
				Name = "CartIcon",
				Order = ToolbarItemOrder.Primary,
				IconImageSource = "CartTab",
				Text = "Cart",
				Priority = 0
			};
			cartIcon.Clicked += CartIcon_Clicked;
			ToolbarItems.Add(cartIcon);

			xPhase = new Picker { TextColor = Color.Black, Title = "Select Phase" };
			xPhase.SetBinding(Picker.ItemsSourceProperty, "lstPhase");
			xPhase.SetBinding(Picker.SelectedItemProperty, "SingleItem");
			xPhase.SelectedIndexChanged += xPhase_SelectedIndexChanged;
			FramePhase = new Frame
			{
				IsVisible = true,
				Padding = new Thickness(10, 10, 10, 5),
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { TextColor = Color.Black, Text = "Phase", FontAttributes = FontAttributes.Bold },
						xPhase
					}
				}
			};

			xStartingMethod = CreatePicker("Select Starting Method");
			xStartingMethod.SelectedIndexChanged += xStartingMethod_SelectedIndexChanged;
			FrameStartingMethod = CreateSelectionFrame("Starting Method", xStartingMethod);

			xHP = CreatePicker("Select HP");
			xHP.SelectedIndexChanged += xHP_SelectedIndexChanged;
			FrameHP = CreateSelectionFrame("HP", xHP);

			xType = CreatePicker("Select Type");
			xType.SelectedIndexChanged += xType_SelectedIndexChanged;
			FrameType = CreateSelectionFrame("Type", xType);

			xDuty = CreatePicker("Select Duty");
			xDuty.SelectedIndexChanged += xDuty_SelectedIndexChanged;
			FrameDuty = CreateSelectionFrame("Duty", xDuty);

			xFamily = CreatePicker("Select Family");
			xFamily.SelectedIndexChanged += xFamily_SelectedIndexChanged;
			FrameFamily = CreateSelectionFrame("Family", xFamily);

			xRelay = CreatePicker("Select Relay");
			xRelay.SelectedIndexChanged += xRelay_SelectedIndexChanged;
			FrameRelay = CreateSelectionFrame("Relay", xRelay);

			xCoil = CreatePicker("Select Coil");
			xCoil.SelectedIndexChanged += xCoil_SelectedIndexChanged;
			FrameCoil = CreateSelectionFrame("Coil", xCoil);

			xRecommedProduct = new Frame
			{
				BackgroundColor = Color.FromHex("#003F72"),
				CornerRadius = 5,
				IsVisible = false,
				BorderColor = Color.White,
				Content = new Label
				{
					Text = "Recommended Product",
					TextColor = Color.White,
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center
				}
			};

			xCATNO = CreateDetailValue();
			xDescription = CreateDetailValue();
			xMRP = CreateDetailValue();
			xFeatures = CreateDetailValue();
			FrameMCD = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(5),
				BackgroundColor = Color.White,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 20),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new StackLayout
						{
							Orientation = StackOrientation.Vertical,
							Children =
							{
								new StackLayout
								{
									Orientation = StackOrientation.Horizontal,
									HorizontalOptions = LayoutOptions.Start,
									Children = { CreateDetailCaption("CATNO: "), xCATNO }
								},
								new StackLayout
								{
									Children = { CreateDetailCaption("Description: "), xDescription }
								},
								new StackLayout
								{
									Orientation = StackOrientation.Horizontal,
									HorizontalOptions = LayoutOptions.Start,
									Children = { CreateDetailCaption("MRP: "), xMRP }
								},
								new StackLayout
								{
									Children = { CreateDetailCaption("Features: "), xFeatures }
								}
							}
						}
					}
				}
			};

			mainStack = new StackLayout
			{
				Margin = new Thickness(10, 10, 10, 30),
				Children =
				{
					new ScrollView
					{
						Content = new Frame
						{
							BackgroundColor = Color.FromHex("#003F72"),
							CornerRadius = 15,
							Padding = new Thickness(10),
							Content = new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								Children =
								{
									FramePhase,
									FrameStartingMethod,
									FrameHP,
									FrameType,
									FrameDuty,
									FrameFamily,
									FrameRelay,
									FrameCoil,
									xRecommedProduct,
									FrameMCD
								}
							}
						}
					}
				}
			};

			lstCount = new Label
			{
				TextColor = Color.Black,
				BackgroundColor = Color.FromHex("#EEEEEE"),
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontFamily = "Regular"
			};
			lstCount.PropertyChanged += lstCount_PropertyChanged;
			exploreCounts = new Frame
			{
				CornerRadius = 5,
				Padding = new Thickness(0),
				BackgroundColor = Color.FromHex("#EEEEEE"),
				Content = lstCount
			};
			LabelText = new Label
			{
				TextColor = Color.White,
				BackgroundColor = Color.FromHex("#0077BD"),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				Text = "Explore",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontFamily = "Regular"
			};
			var exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			exploreTap.Tapped += OnStackGestureExploreTapped;
			StackSubmit = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(0),
				Margin = new Thickness(0),
				VerticalOptions = LayoutOptions.EndAndExpand,
				BackgroundColor = Color.FromHex("#0077BD"),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Children =
				{
					exploreCounts,
					LabelText,
					new Image
					{
						Source = "nextArrow.png",
						HorizontalOptions = LayoutOptions.End,
						WidthRequest = 80,
						BackgroundColor = Color.FromHex("#EEEEEE")
					}
				}
			};
			StackSubmit.GestureRecognizers.Add(exploreTap);

			ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
			ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
			errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
			ProjectNameList = CreateSuggestionList("SinglePhase");
			ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

			SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
			SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
			errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
			SectionNameList = CreateSuggestionList("SingleSection");
			SectionNameList.ItemTapped += SectionNameList_ItemTapped;

			QuantityLabel = new Label
			{
				BackgroundColor = Color.Transparent,
				Text = "1",
				TextColor = Color.Black,
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
			};
			StepperQty = new Stepper
			{
				Value = 1,
				Minimum = 1,
				Maximum = 199,
				Increment = 1,
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.EndAndExpand
			};
			Grid.SetColumn(StepperQty, 0);
			StepperQty.ValueChanged += StepperQty_ValueChanged;

			xDiscount = new Entry { Placeholder = "Enter Discount(%)", Keyboard = Keyboard.Numeric };
			xDiscount.TextChanged += xDiscount_TextChanged;
			errorDiscountLabel = new Label
			{
				Text = "Discount should be in between 0-100%",
				IsVisible = false,
				BackgroundColor = Color.Red,
				FontAttributes = FontAttributes.Bold
			};

			btnokayAddtoCart = new Button
			{
				Text = "Ok",
				BackgroundColor = Color.FromHex("#0077BD"),
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
			btnCancel = new Button
			{
				Text = "Cancel",
				BackgroundColor = Color.FromHex("#0077BD"),
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			btnCancel.Clicked += btnCancel_Clicked;

			FramePopup = new Frame
			{
				Padding = new Thickness(6),
				BorderColor = Color.Black,
				BackgroundColor = Color.White,
				Content = new ScrollView
				{
					Content = new StackLayout
					{
						Orientation = StackOrientation.Vertical,
						VerticalOptions = LayoutOptions.CenterAndExpand,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						Children =
						{
							new Label { TextColor = Color.Black, Text = "Project Name", FontAttributes = FontAttributes.Bold, FontSize = 15 },
							ProjectSelectEntry,
							errorProjectSelectEntry,
							ProjectNameList,
							new Label { TextColor = Color.Black, Text = "Section Name", FontAttributes = FontAttributes.Bold, FontSize = 15 },
							SelectSectionEntry,
							errorSelectionSelectEntry,
							SectionNameList,
							new StackLayout
							{
								Orientation = StackOrientation.Horizontal,
								Margin = new Thickness(10),
								Padding = new Thickness(5),
								Children =
								{
									new StackLayout
									{
										Orientation = StackOrientation.Horizontal,
										HorizontalOptions = LayoutOptions.Start,
										Children =
										{
											new Label
											{
												BackgroundColor = Color.Transparent,
												Text = "Qty: ",
												TextColor = Color.Black,
												FontAttributes = FontAttributes.Bold,
												FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
											},
											QuantityLabel
										}
									},
									new StackLayout
									{
										HorizontalOptions = LayoutOptions.EndAndExpand,
										Children = { StepperQty }
									}
								}
							},
							new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								Children =
								{
									new Label { Text = "Discount Requested :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 15 },
									xDiscount,
									errorDiscountLabel
								}
							},
							new StackLayout
							{
								Orientation = StackOrientation.Horizontal,
								Children = { btnokayAddtoCart, btnCancel }
							}
						}
					}
				}
			};
			AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

			var popupShade = new BoxView { Color = Color.Black, HeightRequest = 10, BackgroundColor = Color.Red };
			AbsoluteLayout.SetLayoutBounds(popupShade, new Rectangle(1, 1, 1, 1));
			AbsoluteLayout.SetLayoutFlags(popupShade, AbsoluteLayoutFlags.All);

			AbsoluteLay = new AbsoluteLayout
			{
				IsVisible = false,
				Margin = new Thickness(20),
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Children = { popupShade, FramePopup }
			};

			Gridmain = new Grid
			{
				Children =
				{
					new Grid
					{
						Children =
						{
							new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								Children = { mainStack, StackSubmit }
							}
						}
					},
					AbsoluteLay
				}
			};

			Content = Gridmain;
		}

		private static Picker CreatePicker(string title)
		{
			return new Picker { TextColor = Color.Black, Title = title };
		}

		/// <summary>
		/// Selection frames start hidden; only the Phase frame is visible when the page opens.
		/// </summary>
		private static Frame CreateSelectionFrame(string caption, Picker picker)
		{
			return new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = Color.White,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = caption, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						picker
					}
				}
			};
		}

		private static Label CreateDetailCaption(string text)
		{
			return new Label
			{
				Text = text,
				TextColor = Color.Black,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				FontAttributes = FontAttributes.Bold
			};
		}

		private static Label CreateDetailValue()
		{
			return new Label
			{
				TextColor = Color.Black,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
			};
		}

		/// <summary>
		/// Builds a hidden suggestion list whose rows show the property named by displayPath from
		/// each bound item.
		/// </summary>
		private static ListView CreateSuggestionList(string displayPath)
		{
			var itemTemplate = new DataTemplate(typeof(TextCell));
			itemTemplate.SetBinding(TextCell.TextProperty, displayPath);
			return new ListView
			{
				IsVisible = false,
				HasUnevenRows = true,
				BackgroundColor = Color.Gray,
				SeparatorColor = Color.Black,
				SeparatorVisibility = SeparatorVisibility.Default,
				Margin = new Thickness(5),
				ItemTemplate = itemTemplate
			};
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
			Navigation.PushAsync(new CyleRa.View.WishList.ProjectsPage("Explore Products", lstCount.Text,
								 "order_fill.png", CommonDataModelController.CommonDataModel.SingleCartId));
		}
		/// <summary>
		/// Switches the count label between medium and small font whenever its visibility flips.
		/// </summary>
		private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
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
			ProjectNameList.IsVisible = true;
			errorProjectSelectEntry.IsVisible = false;
			SectionNameList.IsVisible = false;

			if (!string.IsNullOrEmpty(enteredText))
			{
				// Filters by exact, case-insensitive match on the whole name, not by prefix, so
				// partial typing shows no suggestions.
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
			ProjectNameList.IsVisible = false;
		}
		/// <summary>
		/// This method is used to make entry as a picker for IOS & Andriod devices
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			// A section can only be chosen after a project; otherwise the section text is cleared,
			// which raises this handler again with empty text and shows the alert a second time.
			if (!string.IsNullOrEmpty(ProjectSelectEntry.Text))
			{
				string enteredText = SelectSectionEntry.Text;
				SectionNameList.IsVisible = true;
				errorProjectSelectEntry.IsVisible = false;
				ProjectNameList.IsVisible = false;

				if (!string.IsNullOrEmpty(enteredText))
				{
					// Same exact, case-insensitive match as the project list, applied to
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
			// Pops a modal page and then closes the master-detail menu through MainPage.root.
			await Navigation.PopModalAsync();
			MainPage.root.IsPresented = false;
		}

		List<GetProjectSectionsList> ProjectSections = new List<GetProjectSectionsList>();
		List<GetProductBasedOnTopSearch> GetProductBasedOnTopSearch = new List<GetProductBasedOnTopSearch>();

        /// <summary>
        /// To Add cart Item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnokayAddtoCart_Clicked(object sender, EventArgs e)
		{
			// Only null is treated as missing; an entry that was typed in and then cleared may
			// hold an empty string and passes this check.
			if (ProjectSelectEntry.Text != null && SelectSectionEntry.Text != null && xDiscount.Text != null)
			{
				UserDialogs.Instance.ShowLoading();
				// The work runs off the UI thread, so later dialogs and navigation are issued from
				// a background thread except the final alert, which is marshalled back with
				// BeginInvokeOnMainThread.
				await Task.Run(async () =>
				{
					// Keeps the loading indicator up for a fixed 1.2 seconds before any work
					// starts.
					await Task.Delay(1200);
					CartValues.pStrCart_DiscountRequestedPercentage = xDiscount.Text;
					CartValues.pStrCart_DiscountRequestedFlag = 1;
					// StepperQty is bounded 1 to 199 with increment 1, so its value always formats
					// as a whole number that int.Parse accepts.
					CartValues.pStrCart_Qty = int.Parse(StepperQty.Value.ToString());
					#region Save value to database

					string pStrCategory_PlnCode = "RU";
					string Project_Code = ProjectSelectEntry.Text;
					string Project_Name = ProjectSelectEntry.Text;
					string Quotation_Code = SelectSectionEntry.Text;
					string Quotation_Name = SelectSectionEntry.Text;
					// The serial flag depends only on whether the first starting method was
					// chosen; the INSERT repeats the same rule inline, so change both together.
					string Serial_No = xStartingMethod.SelectedIndex == 0 ? "NewSerial" : "OldSerial";
					string CATNO = xCATNO.Text;
					string Descriptions = xDescription.Text;
					Double MRP = 0;
					string Features = xFeatures.Text;
					string Qty = CartValues.pStrCart_Qty.ToString();
					string PayLoad = null;
					// Double.Parse throws on text that is not a number, for example a lone "-" or
					// "."; the null check above does not cover an empty string either.
					Double Discount = Double.Parse(xDiscount.Text);
					string Discounted_Price = "";
					string Total_Price = "";
					bool IsNeedDiscountToBeExceed = true;

					// Builds "<project>-<section>-<next sequence>" from LT_Cart_Details; the
					// MAX(MAX(...),0)+1 makes the next sequence 1 when the table has no rows yet.
					// Single quotes in both names are doubled by EscapeSql before being spliced
					// into the literal.
					var ptrquery = $@"Select '{EscapeSql(Project_Code)}'||'-'||'{EscapeSql(Quotation_Code)}'||'-'||
                                     CASE WHEN (Select MAX(Max(S.Sequence_Id),0)+1 as Sequence_Id 
                                     FROM LT_Cart_Details S)IS NULL THEN 1
                                     ELSE (Select MAX(Max(S.Sequence_Id),0)+1 as Sequence_Id 
                                     FROM LT_Cart_Details S)
                                     END From LT_Cart_Details  limit 1";
                    DataAccess objData = new DataAccess();

					// CreateTable is called before querying so the BaseModel table exists on first
					// use; SQLite-net leaves an existing table in place.
					objData.Database.CreateTable<BaseModel>();
					List<BaseModel> GetRecordCount = objData.Database.Query<BaseModel>(ptrquery);

                    base_Path_Address = AgitprintController.GetBasePath(pStrCategory_PlnCode);
                    var pStrPathEx = AgitprintController.GetProductImagePath(pStrCategory_PlnCode, Features);
                    Version_No = await VersionControl.VersionControlAsync(base_Path_Address, pStrPathEx);
                    var abc = Get_Cart_CSharp.GetGen4ProductInfoAddon(pStrCategory_PlnCode, xCATNO.Text, Version_No);
                    GenericModules.lstProductInfoAddon = abc;
                    Constant.Generate_ProductInfoAddOn_Info = abc;
                    Source_Path = Base_Path_Address + Version_No + "/" + Feature + "/" + ".png";
                    Destination_Path = Application.Current.RequestedTheme == OSAppTheme.Dark ? Constant.Download_Path + pStrCategory_PlnCode + "TP" + Version_No + Feature + "DW.png" : Constant.Download_Path + pStrCategory_PlnCode + "TP"
                    							+ Version_No + Feature + "LW.png";
                    // Uses the first add-on record's MRP; an empty result or a non-numeric MRP
                    // throws here before any row is written.
                    MRP = Double.Parse(abc[0].MRP);


                    // The 0-100 range is enforced only here; the text-change validator rejects
                    // leading spaces and listed symbols but not out-of-range numbers.
                    if (Discount >= 0 && Discount <= 100)
					{
                        _ = UserDialogs.Instance.Alert(new AlertConfig { Message = "Items added to cart.", Title = "Cart" });
                        // Discounted_Price is per-unit MRP less the percentage, times quantity;
                        // e.g. MRP 1000, discount 10, qty 3 gives 3 * (1000 - 100) = 2700, and
                        // Total_Price is 3 * 1000 = 3000.
                        Discounted_Price = (CartValues.pStrCart_Qty * (MRP - ((MRP * Discount) / 100))).ToString();
                        Total_Price = (CartValues.pStrCart_Qty * MRP).ToString();

                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.HideLoading();
                        await Navigation.PopModalAsync();

                        CartValues.pStrCart_Message = $@"Success";
						// Sequence_Id is computed inside the INSERT itself as one more than the
						// current highest, so a row added between the preview query above and this
						// statement still gets the next free number.
						Constant.GetProductAddToCart = $@"INSERT INTO LT_Cart_Details 
                                            (Cart_Id, Project_Code, Project_Name, Quotation_Code, Quotation_Name, Sequence_Id, Serial_No, CATNO, Descriptions, MRP, Discount, Discounted_Price,
                                            Total_Price, Features, Feature_Base_Path_Address, Version_No, Qty, Plant_Code, PayLoad, Warranty_Months)
                                            VALUES ('{CartValues.pStrCart_Id}','{EscapeSql(ProjectSelectEntry.Text)}', '{EscapeSql(ProjectSelectEntry.Text)}', '{EscapeSql(SelectSectionEntry.Text)}', '{EscapeSql(SelectSectionEntry.Text)}', 
                                            (SELECT MAX(Max(S.Sequence_Id),0)+1 
                                            FROM LT_Cart_Details AS S),'{(xStartingMethod.SelectedIndex == 0 ? "NewSerial" : "OldSerial")}','{EscapeSql(xCATNO.Text)}', '{EscapeSql(xDescription.Text)}', '{MRP}', '{EscapeSql(xDiscount.Text)}','{Discounted_Price}',
                                            '{Total_Price}','{Feature}','{Base_Path_Address}', '{Version_No}', {CartValues.pStrCart_Qty}, '{pStrCategory_PlnCode}', '{PayLoad}', '12 Months')";
						objData.Execute(Constant.GetProductAddToCart);

						CartValues.pStrCart_Message = "Success";
						Device.BeginInvokeOnMainThread(async () =>
						{
							await UserDialogs.Instance.AlertAsync(new AlertConfig { Message = "Items added to cart!", Title = "Cart" });

						});

					}
					else
					{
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
				_ = UserDialogs.Instance.AlertAsync(new AlertConfig
				{
					Message = "Please select all fields!",
					Title = "Error!!"
				});
			}

		}

		private static string EscapeSql(string value)
		{
			// Doubles single quotes so a value can sit inside a SQL string literal; null passes
			// through as null, which interpolates as an empty string.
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
			// xDiscount.Text is null before the first edit; this handler only runs after a change,
			// and a change back to null would throw here.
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

				errorDiscountLabel.IsVisible = false;
				errorDiscountLabel.Text = null;
			}

		}

		#endregion
	}
}
