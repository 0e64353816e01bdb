using CyleRa.Controller.Selection.PowerGear.ACBC;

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
		/// Builds the page in code; only the rating frame starts visible, later frames stay hidden
		/// until shown.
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
	}
}
