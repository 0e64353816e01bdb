/*
 * Builds in code the two item templates for the SubcatalogItems page. Each loader returns a
 * shadowed, rounded frame that holds a tappable image frame above a bold, centred name label, and
 * binds the sizes, colours, image and name to properties of the item. The image bindings get the
 * "ByteArrayToImage" converter through FindConverter. Image taps go to handlers on root, so root
 * must be set before LoadDataTemplate runs.
 */
#pragma warning disable 1591

namespace CyleRa.View.Catalog {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	public partial class SubcatalogItems : global::Xamarin.Forms.ContentPage {
		
		/// <summary>
		/// Walks parentValues in order, treating a VisualElement as its Resources and a
		/// ResourceDictionary as itself, then falls back to the application resources; it returns
		/// null when nothing is found, and the binding then has no converter.
		/// </summary>
		private static IValueConverter FindConverter(object[] parentValues, string key) {
			object converter;
			foreach (var parent in parentValues) {
				var resources = parent as ResourceDictionary;
				var element = parent as VisualElement;
				if (element != null)
					resources = element.Resources;
				// The first dictionary holding the key wins; if its value is not an
				// IValueConverter, the method returns null without searching further.
				if (resources != null && resources.TryGetValue(key, out converter))
					return converter as IValueConverter;
			}
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out converter))
				return converter as IValueConverter;
			return null;
		}
		
		private sealed partial class CatalogueTemplateLoader {
			internal object LoadDataTemplate() {
				var itemFrame = new Frame {
					HasShadow = true,
					CornerRadius = 10,
					Margin = new Thickness(2, 5, 2, 2),
					Padding = new Thickness(5)
				};
				// Colour and height come from each item, so every tile can differ.
				itemFrame.SetBinding(VisualElement.BackgroundColorProperty, "ExtFrameColour");
				itemFrame.SetBinding(VisualElement.HeightRequestProperty, "ExtFrameHeight");
				var itemStack = new StackLayout {
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Orientation = StackOrientation.Vertical
				};
				var imageFrame = new Frame();
				imageFrame.SetBinding(VisualElement.HeightRequestProperty, "MidFrameSize");
				var imageTap = new TapGestureRecognizer();
				// The tapped item's ItemName becomes the event's parameter, which is how the
				// handler learns which item was tapped.
				imageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "ItemName");
				// Subscribing through root throws a NullReferenceException if root has not been
				// assigned.
				imageTap.Tapped += root.OnSubFamImageTap;
				imageFrame.GestureRecognizers.Add(imageTap);
				var itemImage = new Image {
					Margin = new Thickness(0, 0, 0, 0),
					BackgroundColor = Color.Transparent
				};
				// The converter is looked up once per template load, not once per bound item.
				itemImage.SetBinding(Image.SourceProperty, new Binding("ItemImageURL", converter: FindConverter(parentValues, "ByteArrayToImage")));
				imageFrame.Content = itemImage;
				itemStack.Children.Add(imageFrame);
				var itemLabel = new Label {
					TextColor = Color.Black,
					FontAttributes = FontAttributes.Bold,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
				};
				itemLabel.SetBinding(Label.TextProperty, "ItemName");
				itemStack.Children.Add(itemLabel);
				itemFrame.Content = itemStack;
				return itemFrame;
			}
		}
		
		private sealed class ChildItemTemplateLoader {
			/// <summary>
			/// parentValues is the search path for converter lookups, and root is the page that
			/// receives the image tap events.
			/// </summary>
			internal object[] parentValues;
			internal SubcatalogItems root;
			
			internal object LoadDataTemplate() {
				var itemFrame = new Frame {
					HasShadow = true,
					CornerRadius = 10,
					Margin = new Thickness(2, 5, 2, 2),
					Padding = new Thickness(5)
				};
				// These bindings use the Sub-prefixed properties, so this template expects a
				// different item shape from the catalogue template.
				itemFrame.SetBinding(VisualElement.BackgroundColorProperty, "SubExtFrameColour");
				itemFrame.SetBinding(VisualElement.HeightRequestProperty, "SubExtFrameHeight");
				var itemStack = new StackLayout {
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Orientation = StackOrientation.Vertical
				};
				var imageFrame = new Frame {
					CornerRadius = 0
				};
				imageFrame.SetBinding(VisualElement.HeightRequestProperty, "SubMidFrameSize");
				var imageTap = new TapGestureRecognizer();
				// The "." path passes the whole bound item as the tap parameter instead of only
				// its name.
				imageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				imageTap.NumberOfTapsRequired = 1;
				imageTap.Tapped += root.OnChildImageFrame_Tapped;
				imageFrame.GestureRecognizers.Add(imageTap);
				var itemImage = new Image {
					Margin = new Thickness(0, 0, 0, -12),
					Aspect = Aspect.AspectFit,
					BackgroundColor = Color.Transparent
				};
				itemImage.SetBinding(Image.SourceProperty, new Binding("SubItemImageURL", converter: FindConverter(parentValues, "ByteArrayToImage")));
				imageFrame.Content = itemImage;
				itemStack.Children.Add(imageFrame);
				var itemLabel = new Label {
					TextColor = Color.Black,
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center
				};
				// The label shows SubItemName under the image.
				itemLabel.SetBinding(Label.TextProperty, "SubItemName");
				itemStack.Children.Add(itemLabel);
				itemFrame.Content = itemStack;
				return itemFrame;
			}
		}
	}
}
