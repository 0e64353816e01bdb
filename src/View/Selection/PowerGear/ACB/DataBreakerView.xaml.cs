/*
 * Lets the user narrow a breaker catalogue through a chain of pickers, then either browse the
 * matching rows or add a single match to the cart. The page builds its whole control tree in code
 * and loads every catalogue row once. It binds the first picker to the sorted rating list through
 * BindingContext. Each picker handler refilters the full list by every choice made so far and
 * writes the match count to lstCount. A change on lstCount switches the bottom bar between
 * "Explore" and "Add to Cart". Tapping the bar either opens the explore page with
 * filteredDataBreakerList or shows a popup that collects project, section, quantity and discount,
 * then validates them and writes a Cart row.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PowergearDB.ACBDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PowerGear.ACBModel;
using CyleRa.Services;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CyleRa.View.Selection.PowerGear.ACB;

using Newtonsoft.Json;

using Plugin.Connectivity;

using System;



using System.Linq;

using Xamarin.Essentials;

using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PowerGear.ACB
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DataBreakerView : ContentPage
	{
		/// <summary>
		/// These controls are created in InitializeComponent. The constructor sets their sizes
		/// afterwards, so it must run InitializeComponent first or these fields are still null.
		/// </summary>
		private AbsoluteLayout AbsoluteLay;
		private Button btnCancel;
		private Button btnokayAddtoCart;
		private Label errorDiscountLabel;
		private Label errorProjectSelectEntry;
		private Label errorSelectionSelectEntry;
		private Label LabelText;
		private Label lstCount;
		private Label QuantityLabel;
		private Label xCATNO;
		private Label xDescription;
		private Label xFeatures;
		private Label xMRP;
		private Frame exploreCounts;
		private Frame FrameBreakCap;
		private Frame FrameControlVoltage;
		private Frame FrameFrame;
		private Frame FrameMake;
		private Frame FrameMCD;
		private Frame FramePole;
		private Frame FramePopup;
		private Frame FrameRating;
		private Frame frameRelease;
		private Frame FrameType;
		private Frame Frameversion;
		private Frame xRecommedProduct;
		private Grid Gridmain;
		private StackLayout mainStack;
		private StackLayout StackSubmit;
		private ListView ProjectNameList;
		private ListView SectionNameList;
		private Entry ProjectSelectEntry;
		private Entry SelectSectionEntry;
		private Entry xDiscount;
		private Stepper StepperQty;
		private Picker xbreakCap;
		private Picker xControlVoltage;
		private Picker xFrame;
		private Picker xMake;
		private Picker xPole;
		private Picker xRating;
		private Picker xRelease;
		private Picker xType;
		private Picker xVersion;

		/// <summary>
		/// Written only by xDiscount_TextChanged: 0 for empty text, the parsed number for numeric
		/// text, and -1 for anything else. ValidateFieldsInput rejects any value below 0 or at or
		/// above 100, so -1 blocks adding to the cart.
		/// </summary>
		public decimal discountValue;
		/// <summary>
		/// Bound by name to the ItemsSource of both xRating and xbreakCap. The binding only
		/// resolves once the constructor sets BindingContext to this page.
		/// </summary>
		public List<string> lststrRating { get; set; }
		/// <summary>
		/// These two lists stay null when the cart was empty at construction. The text-changed
		/// handlers check for null and then skip the suggestion list.
		/// </summary>
		public List<string> lstStrProjectName { get; set; }
		public List<string> lstStrSectionName { get; set; }
		/// <summary>
		/// The constructor first points this at the same list instance as lstDataBreaker. Each
		/// picker handler then replaces it with a new filtered list, and both the explore tap and
		/// the add-to-cart button read it.
		/// </summary>
		public List<DataBreaker> filteredDataBreakerList = new List<DataBreaker>();
		private List<DataBreaker> lstDataBreaker = new List<DataBreaker>();
		private ACBDataBreakerDB objACBDataBreakerDB = new ACBDataBreakerDB();
		private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
		private CartDB objCartDB = new CartDB();
		private List<Cart> lstcart = new List<Cart>();

		/// <summary>
		/// Order matters here: the controls are built first, then sized, then data is loaded, and
		/// the binding context is set last.
		/// </summary>
		public DataBreakerView()
		{
			InitializeComponent();
			// Sizes are fractions of the screen. For a screen 800 units high, the submit bar gets
			// 56 and the popup 400.
			StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
			Gridmain.HeightRequest = App.Screen_Height;
			mainStack.HeightRequest = App.Screen_Height;
			SectionNameList.HeightRequest = App.Screen_Height * 0.5;
			ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
			FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
			FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
			btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
			btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
			StackSubmit.WidthRequest = App.Screen_Width;
			exploreCounts.WidthRequest = App.Screen_Width * 0.2;
			LabelText.WidthRequest = App.Screen_Width * 0.7;

			// PadNumbers is only the sort key, so values keep their text while digit runs compare
			// by numeric size. Distinct keeps the first occurrence of each value in sorted order.
			lstDataBreaker = objACBDataBreakerDB.GetDataBreakerList().ToList();
			lststrRating = lstDataBreaker.Select(s => s.Rating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
			// Until a rating is chosen, the count and the explore list cover the whole catalogue.
			filteredDataBreakerList = lstDataBreaker;
			// Setting Text raises lstCount_PropertyChanged. If the catalogue holds exactly one
			// row, the bar reads "Add to Cart" from the start.
			lstCount.Text = lstDataBreaker.Count.ToString();
			lstcart = objCartDB.GetCartlist().ToList();
			// Project and section suggestions: the cart's names and the saved selections, when the cart has rows.
			if (lstcart.Count > 0)
			{
				// Names come from both cart rows and saved selections. Concat followed by Distinct
				// drops exact, case-sensitive duplicates only.
				var selections = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
				lstStrProjectName = lstcart.Select(s => s.ProjectName).Concat(selections.Select(d => d.IdProjectName)).Distinct().ToList();
				lstStrSectionName = lstcart.Select(s => s.SectionName).Concat(selections.Select(d => d.IdSectionName)).Distinct().ToList();
				SectionNameList.ItemsSource = lstStrSectionName;
				ProjectNameList.ItemsSource = lstStrProjectName;
			}
			// Set last so the "lststrRating" bindings made in InitializeComponent see the filled
			// list.
			BindingContext = this;
		}

		/// <summary>
		/// Only the rating frame starts visible, and each later frame is revealed by the handler
		/// before it. The popup layer AbsoluteLay starts hidden. It is added to Gridmain after the
		/// content grid, so both share a cell and the popup draws on top.
		/// </summary>
		private void InitializeComponent()
		{
			Color darkBlue = Color.FromHex("#003F72");
			Color lightBlue = Color.FromHex("#0077BD");
			Color lightGray = Color.FromHex("#EEEEEE");
			Color white = Color.FromHex("#FFFFFF");
			double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

			Title = "Breaker";

			var cartIcon = new ToolbarItem
			{
				Text = "Cart",
				Order = ToolbarItemOrder.Primary,
				Priority = 0,
				Icon = "CartTab"
			};
			cartIcon.Clicked += CartIcon_Clicked;
			ToolbarItems.Add(cartIcon);

			xRating = new Picker { TextColor = Color.Black, Title = "Select Rating" };
			xRating.SetBinding(Picker.ItemsSourceProperty, "lststrRating");
			xRating.SelectedIndexChanged += xRating_SelectedIndexChanged;
			FrameRating = new Frame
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
						new Label { TextColor = Color.Black, Text = "Rating", FontAttributes = FontAttributes.Bold },
						xRating
					}
				}
			};

			xPole = new Picker { TextColor = Color.Black, Title = "Select Pole" };
			xPole.SelectedIndexChanged += xPole_SelectedIndexChanged;
			FramePole = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = white,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = "Pole", TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						xPole
					}
				}
			};

			xVersion = new Picker { TextColor = Color.Black, Title = "Select Version" };
			xVersion.SelectedIndexChanged += xVersion_SelectedIndexChanged;
			Frameversion = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = white,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = "Version", TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						xVersion
					}
				}
			};

			xbreakCap = new Picker { TextColor = Color.Black, Title = "Select Break Cap" };
			xbreakCap.SetBinding(Picker.ItemsSourceProperty, "lststrRating");
			xbreakCap.SelectedIndexChanged += xbreakCap_SelectedIndexChanged;
			FrameBreakCap = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { TextColor = Color.Black, Text = "Break Cap", FontAttributes = FontAttributes.Bold },
						xbreakCap
					}
				}
			};

			xMake = new Picker { TextColor = Color.Black, Title = "Select Make" };
			xMake.SelectedIndexChanged += xMake_SelectedIndexChanged;
			FrameMake = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = white,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = "Make", TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						xMake
					}
				}
			};

			xType = new Picker { TextColor = Color.Black, Title = "Select Type" };
			xType.SelectedIndexChanged += xType_SelectedIndexChanged;
			FrameType = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = white,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = "Type", TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						xType
					}
				}
			};

			xRelease = new Picker { TextColor = Color.Black, Title = "Select release" };
			xRelease.SelectedIndexChanged += xRelease_SelectedIndexChanged;
			frameRelease = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = white,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = "Release", TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						xRelease
					}
				}
			};

			xControlVoltage = new Picker { TextColor = Color.Black, Title = "Select Control Voltage" };
			xControlVoltage.SelectedIndexChanged += xControlVoltage_SelectedIndexChanged;
			FrameControlVoltage = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = white,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = "Control Voltage", TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						xControlVoltage
					}
				}
			};

			xFrame = new Picker { TextColor = Color.Black, Title = "Select Frame" };
			xFrame.SelectedIndexChanged += xFrame_SelectedIndexChanged;
			FrameFrame = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(10, 10, 10, 5),
				BackgroundColor = white,
				CornerRadius = 10,
				Margin = new Thickness(0, 0, 0, 5),
				Content = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children =
					{
						new Label { Text = "Frame", TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
						xFrame
					}
				}
			};

			xRecommedProduct = new Frame
			{
				BackgroundColor = darkBlue,
				CornerRadius = 5,
				IsVisible = false,
				OutlineColor = Color.White,
				Content = new Label
				{
					Text = "Recommended Product",
					TextColor = Color.White,
					FontAttributes = FontAttributes.Bold,
					FontSize = mediumSize,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center
				}
			};

			xCATNO = new Label { FontSize = smallSize, TextColor = Color.Black };
			xDescription = new Label { TextColor = Color.Black, FontSize = smallSize };
			xMRP = new Label { TextColor = Color.Black, FontSize = smallSize };
			xFeatures = new Label { TextColor = Color.Black, FontSize = smallSize };
			FrameMCD = new Frame
			{
				IsVisible = false,
				Padding = new Thickness(5),
				BackgroundColor = white,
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
									Children =
									{
										new Label { Text = "CATNO: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold },
										xCATNO
									}
								},
								new StackLayout
								{
									Children =
									{
										new Label { Text = "Description: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold },
										xDescription
									}
								},
								new StackLayout
								{
									Orientation = StackOrientation.Horizontal,
									HorizontalOptions = LayoutOptions.Start,
									Children =
									{
										new Label { Text = "MRP: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold },
										xMRP
									}
								},
								new StackLayout
								{
									Children =
									{
										new Label { Text = "Features: ", TextColor = Color.Black, FontSize = smallSize, FontAttributes = FontAttributes.Bold },
										xFeatures
									}
								}
							}
						}
					}
				}
			};

			mainStack = new StackLayout
			{
				Margin = new Thickness(10, 10, 10, 5),
				Children =
				{
					new ScrollView
					{
						Content = new Frame
						{
							BackgroundColor = darkBlue,
							CornerRadius = 15,
							Padding = new Thickness(10),
							Content = new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								Children =
								{
									FrameRating,
									FramePole,
									Frameversion,
									FrameBreakCap,
									FrameMake,
									FrameType,
									frameRelease,
									FrameControlVoltage,
									FrameFrame,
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
				BackgroundColor = lightGray,
				FontAttributes = FontAttributes.Bold,
				FontSize = mediumSize,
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
				BackgroundColor = lightGray,
				Content = lstCount
			};
			LabelText = new Label
			{
				TextColor = Color.White,
				BackgroundColor = lightBlue,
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
				BackgroundColor = lightBlue,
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
						BackgroundColor = lightGray
					}
				}
			};
			StackSubmit.GestureRecognizers.Add(exploreTap);

			ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
			ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
			errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
			ProjectNameList = new ListView
			{
				IsVisible = false,
				HasUnevenRows = true,
				BackgroundColor = Color.Gray,
				SeparatorColor = Color.Black,
				SeparatorVisibility = SeparatorVisibility.Default,
				Margin = new Thickness(5),
				ItemTemplate = new DataTemplate(LoadProjectNameTemplate)
			};
			ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

			SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
			SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
			errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
			SectionNameList = new ListView
			{
				IsVisible = false,
				HasUnevenRows = true,
				BackgroundColor = Color.Gray,
				SeparatorColor = Color.Black,
				SeparatorVisibility = SeparatorVisibility.Default,
				Margin = new Thickness(5),
				ItemTemplate = new DataTemplate(LoadSectionNameTemplate)
			};
			SectionNameList.ItemTapped += SectionNameList_ItemTapped;

			QuantityLabel = new Label
			{
				BackgroundColor = Color.Transparent,
				Text = "1",
				TextColor = Color.Black,
				FontAttributes = FontAttributes.Bold,
				FontSize = mediumSize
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
				BackgroundColor = lightBlue,
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
			btnCancel = new Button
			{
				Text = "Cancel",
				BackgroundColor = lightBlue,
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			btnCancel.Clicked += btnCancel_Clicked;

			FramePopup = new Frame
			{
				Padding = new Thickness(6),
				OutlineColor = Color.Black,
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
												FontSize = mediumSize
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

			var overlay = new BoxView { Color = Color.Black, HeightRequest = 10, BackgroundColor = Color.Red };
			AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(1, 1, 1, 1));
			AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);

			AbsoluteLay = new AbsoluteLayout
			{
				IsVisible = false,
				Margin = new Thickness(20),
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			AbsoluteLay.Children.Add(overlay);
			AbsoluteLay.Children.Add(FramePopup);

			Gridmain = new Grid();
			var contentGrid = new Grid();
			contentGrid.Children.Add(new StackLayout { Children = { mainStack, StackSubmit } });
			Gridmain.Children.Add(contentGrid);
			Gridmain.Children.Add(AbsoluteLay);

			Content = Gridmain;
		}

		/// <summary>
		/// The project and section lists use the same cell layout.
		/// </summary>
		private object LoadProjectNameTemplate() { return LoadNameTemplate(); }
		private object LoadSectionNameTemplate() { return LoadNameTemplate(); }
		private object LoadNameTemplate()
		{
			var name = new Label { TextColor = Color.Black, FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
			// The "." path binds to the item itself, so each string in ItemsSource shows as the
			// label text.
			name.SetBinding(Label.TextProperty, ".");
			return new ViewCell { View = new StackLayout { BackgroundColor = Color.White, Margin = new Thickness(5), Padding = new Thickness(10), Children = { name } } };
		}

		/// <summary>
		/// Pads every run of digits to ten places so plain string ordering follows numeric size.
		/// For example "25" becomes "0000000025" and now sorts before "100" ("0000000100"); "6.3"
		/// becomes "0000000006.0000000003". Regex.Replace throws on a null input, so every value
		/// sorted through this must be non-null.
		/// </summary>
		public static string PadNumbers(string input)
		{
			return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
		}

		private void CartIcon_Clicked(object sender, EventArgs e)
		{
			// PushAsync is not awaited; the handler returns while navigation runs.
			Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
		}

		/// <summary>
		/// Rating &gt; Pole &gt; Version &gt; Break Cap &gt; Make &gt; Type &gt; Release &gt; Control Voltage &gt; Frame:
		/// each choice filters the full list by every picker up to it, fills and shows the next picker
		/// (a lone option is chosen by itself) and hides the later frames; the Frame choice shows the
		/// product when one row matches.
		/// </summary>
		private void xRating_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any exception is caught and logged, so the frames stay in whatever state the handler
			// had reached.
			try
			{
				// SelectedItem is null when nothing is chosen, and then the handler changes
				// nothing.
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// string.Equals(object) needs the selected item to be a string with the same
					// exact, case-sensitive text.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrPole = filteredDataBreakerList.Select(s => s.Pole).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					xPole.ItemsSource = lststrPole;
					// Showing the next frame and hiding every later one means a product panel from
					// an earlier full selection cannot stay on screen after the user changes an
					// earlier choice.
					FramePole.IsVisible = true;
					Frameversion.IsVisible = false;
					FrameBreakCap.IsVisible = false;
					FrameMake.IsVisible = false;
					FrameType.IsVisible = false;
					frameRelease.IsVisible = false;
					FrameControlVoltage.IsVisible = false;
					FrameFrame.IsVisible = false;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					// Setting SelectedItem raises xPole's handler, so lone options cascade. If the
					// chosen rating has one pole and that pole has one version, selecting the
					// rating runs the pole and version handlers in turn and stops at the first
					// picker with two or more options.
					if (lststrPole.Count == 1)
					{
						xPole.SelectedItem = lststrPole.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				// DeclaringType.Name yields the class name, so the log receives the page type name
				// in both of its first two arguments.
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xPole_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// The filter starts again from the full list and reads earlier choices from
					// the pickers. Re-choosing at this level therefore ignores any stale later
					// selections.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrVersion = filteredDataBreakerList.Select(s => s.Version).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					xVersion.ItemsSource = lststrVersion;
					Frameversion.IsVisible = true;
					FrameBreakCap.IsVisible = false;
					FrameMake.IsVisible = false;
					FrameType.IsVisible = false;
					frameRelease.IsVisible = false;
					FrameControlVoltage.IsVisible = false;
					FrameFrame.IsVisible = false;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					if (lststrVersion.Count == 1)
					{
						xVersion.SelectedItem = lststrVersion.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xVersion_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// This adds the version condition to rating and pole. Each handler further
					// down adds exactly one more column.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(xPole.SelectedItem) && s.Version.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrBreakCap = filteredDataBreakerList.Select(s => s.BreakCap).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					// Assigning ItemsSource here replaces the rating values that the binding set
					// on this picker in InitializeComponent.
					xbreakCap.ItemsSource = lststrBreakCap;
					FrameBreakCap.IsVisible = true;
					FrameMake.IsVisible = false;
					FrameType.IsVisible = false;
					frameRelease.IsVisible = false;
					FrameControlVoltage.IsVisible = false;
					FrameFrame.IsVisible = false;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					if (lststrBreakCap.Count == 1)
					{
						xbreakCap.SelectedItem = lststrBreakCap.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xbreakCap_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// The break-cap condition compares against the picker's current string item,
					// the same way as the earlier columns.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(xPole.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.BreakCap.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrMake = filteredDataBreakerList.Select(s => s.Make).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					xMake.ItemsSource = lststrMake;
					FrameMake.IsVisible = true;
					FrameType.IsVisible = false;
					frameRelease.IsVisible = false;
					FrameControlVoltage.IsVisible = false;
					FrameFrame.IsVisible = false;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					if (lststrMake.Count == 1)
					{
						xMake.SelectedItem = lststrMake.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xMake_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// There are five conditions at this level: rating, pole, version, break cap
					// and make.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(xPole.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.BreakCap.Equals(xbreakCap.SelectedItem) && s.Make.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrType = filteredDataBreakerList.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					xType.ItemsSource = lststrType;
					FrameType.IsVisible = true;
					frameRelease.IsVisible = false;
					FrameControlVoltage.IsVisible = false;
					FrameFrame.IsVisible = false;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					if (lststrType.Count == 1)
					{
						xType.SelectedItem = lststrType.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xType_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// Type narrows the rows, and the distinct Release values of the survivors fill
					// the next picker.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(xPole.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.BreakCap.Equals(xbreakCap.SelectedItem) && s.Make.Equals(xMake.SelectedItem) && s.Type.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrRelease = filteredDataBreakerList.Select(s => s.Release).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					xRelease.ItemsSource = lststrRelease;
					frameRelease.IsVisible = true;
					FrameControlVoltage.IsVisible = false;
					FrameFrame.IsVisible = false;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					if (lststrRelease.Count == 1)
					{
						xRelease.SelectedItem = lststrRelease.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xRelease_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// The Control_Voltage column feeds the next picker. Its frame is the
					// second-to-last picker frame.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(xPole.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.BreakCap.Equals(xbreakCap.SelectedItem) && s.Make.Equals(xMake.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Release.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrControlVoltage = filteredDataBreakerList.Select(s => s.Control_Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					xControlVoltage.ItemsSource = lststrControlVoltage;
					FrameControlVoltage.IsVisible = true;
					FrameFrame.IsVisible = false;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					if (lststrControlVoltage.Count == 1)
					{
						xControlVoltage.SelectedItem = lststrControlVoltage.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xControlVoltage_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// After voltage, only the Frame picker remains, and choosing it ends the
					// chain.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(xPole.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.BreakCap.Equals(xbreakCap.SelectedItem) && s.Make.Equals(xMake.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Release.Equals(xRelease.SelectedItem) && s.Control_Voltage.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					List<string> lststrFrame = filteredDataBreakerList.Select(s => s.Frame).OrderBy(s => PadNumbers(s)).Distinct().ToList();
					xFrame.ItemsSource = lststrFrame;
					FrameFrame.IsVisible = true;
					FrameMCD.IsVisible = false;
					xRecommedProduct.IsVisible = false;
					if (lststrFrame.Count == 1)
					{
						xFrame.SelectedItem = lststrFrame.FirstOrDefault();
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		private void xFrame_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedOption = (sender as Picker).SelectedItem;
				if (selectedOption != null)
				{
					// All nine columns must match. Normally that leaves one row, but duplicate
					// catalogue rows would leave several.
					filteredDataBreakerList = lstDataBreaker.Where(s => s.Rating.Equals(xRating.SelectedItem) && s.Pole.Equals(xPole.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.BreakCap.Equals(xbreakCap.SelectedItem) && s.Make.Equals(xMake.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Release.Equals(xRelease.SelectedItem) && s.Control_Voltage.Equals(xControlVoltage.SelectedItem) && s.Frame.Equals(selectedOption)).ToList();
					lstCount.Text = filteredDataBreakerList.Count.ToString();
					// Only exactly one match shows the product panel. Zero or several matches hide
					// it, and the count label still reports the number.
					if (filteredDataBreakerList.Count == 1)
					{
						DataBreaker item = filteredDataBreakerList.FirstOrDefault();
						xMRP.Text = item.MRP;
						xCATNO.Text = item.CATNO;
						xFeatures.Text = item.Features;
						xDescription.Text = item.Description;
						FrameMCD.IsVisible = true;
						xRecommedProduct.IsVisible = true;
						// Records the shown catalogue number under fixed category strings.
						UserBrowsingData.FillData(item.CATNO, "PowerGear", "ACB", "Breaker");
					}
					else
					{
						FrameMCD.IsVisible = false;
						xRecommedProduct.IsVisible = false;
					}
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}

		/// <summary>
		/// The branch follows the bar text set by lstCount_PropertyChanged, not the list count
		/// directly.
		/// </summary>
		private void OnStackGestureExploreTapped(object sender, EventArgs e)
		{
			try
			{
				if (LabelText.Text == "Explore")
				{
					// One unsaved Cart object is built per filtered row, all with the popup's
					// current quantity (1 unless the stepper moved). They are only handed to the
					// explore page.
					var items = filteredDataBreakerList.Select(item => new Cart { CATNO = item.CATNO, Description = item.Description, MRP = item.MRP, Features = item.Features, SubFamily = "ACB", Family = "Powergear", Quantity = Convert.ToInt32(QuantityLabel.Text) }).ToList();
					Navigation.PushAsync(new CyleRa.View.SharedItemsExplore.SharedExploreItems(items, "Breaker"));
				}
				else
				{
					// The main form is disabled and dimmed to 0.1 while the popup is open.
					AbsoluteLay.IsVisible = true;
					FramePopup.IsVisible = true;
					mainStack.IsEnabled = false;
					mainStack.Opacity = 0.1;
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}
		private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The handler is attached in InitializeComponent before LabelText is created, so
			// changes raised in between must be skipped.
			if (lstCount != null && LabelText != null)
			{
				// The comparison is on text: "1" gives "Add to Cart", while "0" or "12" give
				// "Explore".
				LabelText.Text = lstCount.Text == "1" ? "Add to Cart" : "Explore";
			}
		}
		private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (lstStrProjectName != null)
			{
				errorProjectSelectEntry.IsVisible = false;
				// Matching is a case-insensitive substring check, so typing "blo" lists "Main
				// Block". The list shows only when something matches and the entry is not empty.
				var projects = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
				ProjectNameList.ItemsSource = projects;
				ProjectNameList.IsVisible = projects.Count > 0 && ProjectSelectEntry.Text != "";
			}
		}
		private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (lstStrSectionName != null)
			{
				errorSelectionSelectEntry.IsVisible = false;
				var sections = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
				SectionNameList.ItemsSource = sections;
				SectionNameList.IsVisible = sections.Count > 0 && SelectSectionEntry.Text != "";
			}
		}
		private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			// Setting Text runs the text-changed handler, which can show the list again because
			// the tapped name matches itself. Hiding it afterwards keeps it closed.
			ProjectSelectEntry.Text = e.Item.ToString();
			ProjectNameList.IsVisible = false;
		}
		private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			SelectSectionEntry.Text = e.Item.ToString();
			SectionNameList.IsVisible = false;
		}
		private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			// The stepper keeps the value between 1 and 199. A whole double such as 3 prints as
			// "3", which Convert.ToInt32 later reads back.
			QuantityLabel.Text = e.NewValue.ToString();
		}
		private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// Clearing the field resets the discount to 0, which counts as valid.
				if (string.IsNullOrEmpty(xDiscount.Text))
				{
					discountValue = 0;
					errorDiscountLabel.IsVisible = false;
				}
				else if (Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$"))
				{
					// The regex allows an optional minus sign, digits and an optional fraction.
					// "12.5" gives 12.5 with no error, "-5" shows the error, and "100" shows it
					// because the limit excludes 100.
					discountValue = Convert.ToDecimal(xDiscount.Text);
					errorDiscountLabel.IsVisible = discountValue < 0 || discountValue >= 100;
				}
				else
				{
					// Text such as "12." or "1e2" fails the regex. The -1 makes validation fail
					// until the text is fixed.
					discountValue = -1;
					errorDiscountLabel.IsVisible = true;
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}
		private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Validation stops at the first failing field and shows only that field's error.
				if (ValidateFieldsInput())
				{
					// The popup is reached only when the bar reads "Add to Cart", which happens
					// when the count is 1. So this first row is the single match.
					DataBreaker item = filteredDataBreakerList.FirstOrDefault();
					// Duplicates are checked only against unsaved rows (status false). The same
					// catalogue number may go into a different project or section, with names
					// compared case-sensitively.
					List<Cart> checkNonSavedItem = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
					if (checkNonSavedItem.Find(s => s.CATNO.Equals(item.CATNO) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
					{
						DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
						return;
					}
					var objCart = new Cart { CATNO = item.CATNO, Description = item.Description, MRP = item.MRP, Features = item.Features, Family = "Powergear", SubFamily = "ACB", ItemAddedDate = DateTime.Now, ProjectName = ProjectSelectEntry.Text, SectionName = SelectSectionEntry.Text, IsSavedToServer = false, status = false, Quantity = Convert.ToInt32(QuantityLabel.Text) };
					if (!string.IsNullOrEmpty(xDiscount.Text))
					{
						// Reads the raw text again. This is only reached when discountValue
						// already passed the 0 to under 100 check.
						objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
					}
					objCartDB.AddToCart(objCart);
					AbsoluteLay.IsVisible = false;
					mainStack.IsEnabled = true;
					// Entries, quantity and discount keep their values for the next add.
					mainStack.Opacity = 0.9;
					lstcart = objCartDB.GetCartlist().ToList();
					// The badge shows the number of unsaved cart rows, matching the count in
					// OnAppearing.
					int cartcounts = lstcart.Where(s => s.status.Equals(false)).Count();
					if (ToolbarItems.Count > 0)
					{
						// A badge is set only when the toolbar holds an item, and the first item
						// is the cart icon added in InitializeComponent.
						DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartcounts), Color.DarkRed, Color.White);
					}
					DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}
		private void btnCancel_Clicked(object sender, EventArgs e)
		{
			// Closes the popup and restores full opacity without clearing the typed values.
			AbsoluteLay.IsVisible = false;
			FramePopup.IsVisible = false;
			mainStack.IsEnabled = true;
			mainStack.Opacity = 1;
		}
		public bool ValidateFieldsInput()
		{
			// All three error labels are hidden first so that an error from an earlier attempt
			// does not linger.
			errorProjectSelectEntry.IsVisible = errorSelectionSelectEntry.IsVisible = errorDiscountLabel.IsVisible = false;
			if (string.IsNullOrEmpty(ProjectSelectEntry.Text))
			{
				errorProjectSelectEntry.Text = "Please enter the project name";
				errorProjectSelectEntry.IsVisible = true;
				return false;
			}
			if (string.IsNullOrEmpty(SelectSectionEntry.Text))
			{
				errorSelectionSelectEntry.Text = "Please enter the Selection name";
				errorSelectionSelectEntry.IsVisible = true;
				return false;
			}
			// Uses the value stored by xDiscount_TextChanged instead of parsing the text again.
			if (discountValue < 0 || discountValue >= 100)
			{
				errorDiscountLabel.IsVisible = true;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs on every appearance, including after returning from the cart, so the badge picks up
		/// rows added or removed elsewhere.
		/// </summary>
		protected override void OnAppearing()
		{
			try
			{
				// With no catalogue rows the page alerts and pops itself. DisplayAlert is not
				// awaited, so the pop starts right away.
				if (lstDataBreaker == null || lstDataBreaker.Count == 0)
				{
					DisplayAlert("Warning", "No Data in Breaker", "Ok");
					Navigation.PopAsync();
					return;
				}
				lstcart = objCartDB.GetCartlist().ToList();
				int cartcounts = lstcart.Where(s => s.status.Equals(false)).Count();
				if (ToolbarItems.Count > 0)
				{
					// This blocks the calling thread for 300 milliseconds before the badge is set.
					Thread.Sleep(300);
					DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartcounts), Color.DarkRed, Color.White);
				}
			}
			catch (Exception error)
			{
				string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
			}
		}
	}
}
