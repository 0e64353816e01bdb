using CyleRa.ViewModel.Selection.Panel_Acc.RotratSwitchesViewModel;
using System.Collections.Generic;
        /// <summary>
        /// Code-behind for the DC rotary switch page; the view model owns the selection logic and
        /// is given this page's Navigation.
        /// </summary>
        public RS_DCRotaryView()
        {
            InitializeComponent();
            // Quantity starts at one so an item is never added to the cart with zero quantity by
            // default.
            StepperQty.Value = 1;
            exploreCounts.IsVisible = false;
            LabelText.IsVisible = true;
            // The label is shown, then faded to fully transparent over one second; it stays in the
            // layout while invisible.
            LabelText.FadeTo(0.0, 1000, Easing.CubicInOut);
            // Set after the controls are initialised so the bindings find every named element.
            BindingContext = new RS_DCRotaryViewModel(Navigation);
            errorProjectSelectEntry.IsVisible = false;
            errorDiscountLabel.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            // Both lists show plain strings, so each cell binds its label to the item itself.
            ProjectNameList.ItemTemplate = new DataTemplate(() =>
            {
                Label PriceStringLabel = new Label() { FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), TextColor = Color.Black, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
                PriceStringLabel.SetBinding(Label.TextProperty, ".");
                return new ViewCell
                {
                    View = new StackLayout { BackgroundColor = Color.White, Children = { PriceStringLabel }, Margin = new Thickness(5), Padding = new Thickness(10) }
                };
            });
            // The project and section lists stay hidden until the user starts choosing.
            ProjectNameList.IsVisible = false;
            //Section Name List View
            SectionNameList.ItemTemplate = new DataTemplate(() =>
            {
                Label PriceStringLabel = new Label() { FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), TextColor = Color.Black, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
                PriceStringLabel.SetBinding(Label.TextProperty, ".");
                return new ViewCell
                {
                    View = new StackLayout { BackgroundColor = Color.White, Children = { PriceStringLabel }, Margin = new Thickness(5), Padding = new Thickness(10) }
                };
            });
            SectionNameList.IsVisible = false;
            // Desktop platforms only: a stack taller than 900 is centred and capped at 1100 by
            // 890.
            if (Device.RuntimePlatform == Device.UWP || Device.RuntimePlatform == Device.MacOS)
            {
                if (mainStack.HeightRequest > 900)
                {
                    mainStack.VerticalOptions = LayoutOptions.Center;
                    mainStack.HorizontalOptions = LayoutOptions.Center;
                    mainStack.WidthRequest = 1100;
                    mainStack.HeightRequest = 890;
                }
            }

            base.OnAppearing();
        }
    }
}
