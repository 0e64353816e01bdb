using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CyleRa.View.HomePage
{
	public partial class MasterHomePageDetail : ContentPage
	{
		public MasterHomePageDetail ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Builds one list row in code: catalogue number and price stacked on the left, date added
		/// and the add-to-cart image on the right. The bindings take their values from the row's
		/// BindingContext, so a missing property leaves that label blank.
		/// </summary>
		private ViewCell LoadItemTemplate ()
		{
			var catalogCaption = new Label
			{
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.Start,
				Text = "Catalog No.: ",
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
				FontAttributes = FontAttributes.Bold,
				FontFamily = "Regular"
			};

			var catalogValue = new Label
			{
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.Start,
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label))
			};
			// The binding path must match the item's property name exactly; a mismatch leaves the
			// value empty without raising an error.
			catalogValue.SetBinding (Label.TextProperty, "CATNO");

			var catalogRow = new StackLayout
			{
				HorizontalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Horizontal
			};
			catalogRow.Children.Add (catalogCaption);
			catalogRow.Children.Add (catalogValue);

			var priceCaption = new Label
			{
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.Start,
				Text = "MRP: ",
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
				FontAttributes = FontAttributes.Bold,
				FontFamily = "Regular"
			};

			var priceValue = new Label
			{
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.Start,
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label))
			};
			priceValue.SetBinding (Label.TextProperty, "MRP");

			var priceRow = new StackLayout
			{
				HorizontalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Horizontal
			};
			priceRow.Children.Add (priceCaption);
			priceRow.Children.Add (priceValue);

			var detailsColumn = new StackLayout
			{
				HorizontalOptions = LayoutOptions.Start,
				Orientation = StackOrientation.Vertical
			};
			detailsColumn.Children.Add (catalogRow);
			detailsColumn.Children.Add (priceRow);

			var addedDateLabel = new Label
			{
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.Start,
				FontSize = Device.GetNamedSize (NamedSize.Micro, typeof (Label)),
				FontFamily = "Regular",
				FontAttributes = FontAttributes.Bold
			};
			addedDateLabel.SetBinding (Label.TextProperty, "ItemAddedDate");

			var addToCartTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			// The tap recognizer carries the row's CATNO as its command parameter, so
			// AddToCartTapped can tell which product was tapped even though one handler serves
			// every row.
			addToCartTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, "CATNO");
			addToCartTap.Tapped += AddToCartTapped;

			var addToCart = new Image
			{
				Source = ImageSource.FromFile ("AddtoCart.png"),
				WidthRequest = 60,
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				BackgroundColor = Color.Transparent,
				StyleId = "AddToCart"
			};
			addToCart.GestureRecognizers.Add (addToCartTap);

			var actionColumn = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			actionColumn.Children.Add (addedDateLabel);
			actionColumn.Children.Add (addToCart);

			// The fixed width of 380 is a request, so narrower screens may still clip or squeeze
			// the row.
			var rowLayout = new StackLayout
			{
				WidthRequest = 380,
				Orientation = StackOrientation.Horizontal,
				Margin = new Thickness (5)
			};
			rowLayout.Children.Add (detailsColumn);
			rowLayout.Children.Add (actionColumn);

			var listFrame = new Frame
			{
				HasShadow = true,
				CornerRadius = 2f,
				Margin = new Thickness (5, 0, 5, 5),
				Padding = new Thickness (2),
				BackgroundColor = Color.White,
				StyleId = "ListFrame",
				Content = rowLayout
			};

			var cellLayout = new StackLayout ();
			cellLayout.Children.Add (listFrame);

			var cell = new ViewCell
			{
				View = cellLayout
			};

			// Each cell gets its own name scope, so every row can register the same "ListFrame"
			// and "AddToCart" names without clashing with other rows or with the page.
			var nameScope = new NameScope ();
			NameScope.SetNameScope (cell, nameScope);
			((INameScope)nameScope).RegisterName ("ListFrame", listFrame);
			((INameScope)nameScope).RegisterName ("AddToCart", addToCart);

			return cell;
		}
	}
}
