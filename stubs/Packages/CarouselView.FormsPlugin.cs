// Stand-in for the CarouselView.FormsPlugin package (no registry here serves it): only the members CyleRa calls.
// A headless view holding the bindable state; in place of the renderer's pages it builds the page in view
// (CurrentView), as the package's page adapter builds each page, for the host to show and touch.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class CarouselViewControl : View
    {
        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay, propertyChanged: Build);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), propertyChanged: Build);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), propertyChanged: Build);

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        // The page of the item at Position (null when there is none): made from ItemTemplate, or
        // the template its selector picks, bound to the item, with the carousel as its parent.
        public View CurrentView { get; private set; }

        static void Build(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselViewControl)bindable;
            var item = carousel.ItemsSource?.Cast<object>().ElementAtOrDefault(carousel.Position);
            var template = carousel.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, carousel) : carousel.ItemTemplate;
            View view = null;
            if (item != null && template != null)
            {
                view = (View)template.CreateContent();
                view.BindingContext = item;
                view.Parent = carousel;
            }
            carousel.CurrentView = view;
        }
    }
}
