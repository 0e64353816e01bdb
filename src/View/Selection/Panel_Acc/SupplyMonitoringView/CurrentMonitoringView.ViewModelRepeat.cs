using CyleRa.DataServices.ParametricSelectionServices;
using CyleRa.DataServices.SelectionSaveServices;
using CyleRa.Model.Parametric.Selection;
using CyleRa.Model.SelectionSaveModel;
using CyleRa.Resx;
using CyleRa.Services.SelectionSaveServices;
using CyleRa.ViewModel.Paramentric.Selection;
using CyleRa.ViewModel.SelectionSaveViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
        /// <summary>
        /// Picker handlers and the add-to-cart flow read and write this instance directly,
        /// independent of whatever the page is bound to.
        /// </summary>
        SupplyCurrentMonitoringViewModel vm = new SupplyCurrentMonitoringViewModel(new ParametricSelection_Supply_MonitoringDataServices(), new SelectionSaveDataServices());
        /// <summary>
        /// Add-to-cart does nothing while this is null; the popup just closes.
        /// </summary>
        SelectionSaveModelItem selected = null;
        /// <summary>
        /// Init and ExploraryCountInit touch named XAML controls, so they must run after
        /// InitializeComponent.
        /// </summary>
        public CurrentMonitoringView()
        {
            InitializeComponent();
            BindingContext = vm;
            // The page is bound to vm while the initial lists load, then rebound to a
            // CurrentMonitoringViewModel below. XAML bindings resolve against that second object,
            // while the code-behind keeps using vm.
            Init();
            ExploraryCountInit();
            Irradiation_Environment irradiation_Environment = new Irradiation_Environment();
            DevMonitoring_Accessories_Enclosure devMonitoring_Accessories_Enclosure = new DevMonitoring_Accessories_Enclosure();
            BindingContext = new CurrentMonitoringViewModel(irradiation_Environment, devMonitoring_Accessories_Enclosure);
        }

        //Methods
        private void Init()
        {
            this.Title = AppResources.CurrentMonitoringHeader;
            LabelText.Text = AppResources.ExploreAdverialment;
            QuantityLabel.Text = AppResources.Quantity;
            btnokayAddtoCart.Text = AppResources.AddToCart;
            btnCancel.Text = AppResources.Cancel;

        }
        /// <summary>
        /// Loads the first picker sources, locks every picker except Product, and builds the cart
        /// popup list templates.
        /// </summary>
        private void ExploraryCountInit()
        {


            Gridmain.IsVisible = true;

            // Each of these loops runs its call once. A failure is logged and the page carries on.
            while (true)
            {
                try
                {
                    lstCount.Text = vm.submitCount.ToString();
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); break; }
                break;
            }
            while (true)
            {
                try
                {
                    vm.GetAllFunction();
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); break; }
                break;
            }
            while (true)
            {
                try
                {
                    vm.GetAllPhase();
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); break; }
                break;
            }
            // Runs after the function and phase lists load, so the page opens with only the
            // product step enabled.
            DependantsPicker();

            ProjectNameList.ItemTemplate = new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, new Binding("."));
                label.TextColor = Color.Black;
                label.FontAttributes = FontAttributes.Bold;
                label.FontSize = Device.GetNamedSize(NamedSize.Medium, label);
                label.VerticalTextAlignment = TextAlignment.Center;
                label.HorizontalTextAlignment = TextAlignment.Center;

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        BackgroundColor = Color.White,
                        Margin = 5,
                        Padding = 10,
                        Children =
                        {
                            label
                        }
                    }
                };
            });
            SectionNameList.ItemTemplate = new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, new Binding("."));
                label.TextColor = Color.Black;
                label.FontAttributes = FontAttributes.Bold;
                label.FontSize = Device.GetNamedSize(NamedSize.Medium, label);
                label.VerticalTextAlignment = TextAlignment.Center;
                label.HorizontalTextAlignment = TextAlignment.Center;

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        BackgroundColor = Color.White,
                        Margin = 5,
                        Padding = 10,
                        Children =
                        {
                            label
                        }
                    }
                };
            });
        }

        //Events  
        private void CancelBtnPopUp(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
        }

        /// <summary>
        /// The popup is hidden first, so it closes even when nothing is selected.
        /// </summary>
        private async void AddToCartMainPageAsync(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            if (selected != null)
            {
                // The bill of materials and the picker chain are reset before the item is saved,
                // so the next selection starts over from Product.
                vm.BillOfMaterialList.Clear();
                ResetAllPickers();
                Console.WriteLine("Called");
                vm.CateatlogNumber = selected.CATNO;
                vm.Quantity = StepperQty.Value;
                if (!string.IsNullOrEmpty(xDiscount.Text))
                {
                    // Above 50, or when not a number, the popup stays open with the error label
                    // shown and the item is not added.
                    double discount;
                    if (!double.TryParse(xDiscount.Text, out discount) || discount > 50)
                    {
                        errorDiscountLabel.Text = "Discount Cannot be more than 50%";
                        errorDiscountLabel.IsVisible = true;
                        AbsoluteLay.IsVisible = true;
                        return;
                    }
                    else
                    {
                        errorDiscountLabel.IsVisible = false;
                        vm.Discount = discount;
                    }
                }

                // The stepper value is a double and is truncated to int for the cart, so 2.9
                // becomes 2. OfferPrice comes from vm.PriceAccordDiscount after Quantity and
                // Discount were set above.
                var confi = new EquipmentProduct()
                {
                    CateatlogNumber = selected.CATNO,
                    CompleteTitle = selected.Complete_Title,
                    Description = selected.Description,
                    ListPrice = (double)selected.ListPrice,
                    Quantity = (int)StepperQty.Value,
                    ShortDescription = selected.ShortDescription,
                    OfferPrice = (decimal)vm.PriceAccordDiscount,
                    Discount = (float)vm.Discount
                };
                vm.EquipmentsList.Add(confi);
                // The whole accumulated EquipmentsList is sent, not just the new item.
                var res = await vm._selectionSaveDataServices.UpdateCart(vm.EquipmentsList);
                AbsoluteLay.Opacity = 0.2;
                FramePopup.IsVisible = false;
                AbsoluteLay.Opacity = 1;
                Gridmain.IsVisible = true;
            }
        }


        private void ResetAllPickers()
        {
            FrameProduct.IsEnabled = true;
            xProduct.IsEnabled = true;
            xFunction.IsEnabled = false;
            FrameFunction.IsEnabled = false;
            xPhase.IsEnabled = false;
            FramePhase.IsEnabled = false;
            xVoltage.IsEnabled = false;
            FrameVoltage.IsEnabled = false;
            xFunctionTwo.IsEnabled = false;
            FrameFunctionTwo.IsEnabled = false;
            xOutput.IsEnabled = false;
            FrameOutput.IsEnabled = false;
        }
        /// <summary>
        /// Changing the product disables the recommendation until an output is picked again.
        /// </summary>
        private void SetProduct(object sender, EventArgs e)
        {
            if (xProduct.SelectedItem != null)
            {
                vm.SelectedProduct = xProduct.SelectedItem.ToString();
                FrameFunction.IsEnabled = true;
                xFunction.IsEnabled = true;
            }

            xRecommedProduct.IsEnabled = false;
        }
        private void DependantsPicker()
        {

            FrameProduct.IsEnabled = true;
            FrameFunction.IsEnabled = false;
            xFunction.IsEnabled = false;
            FramePhase.IsEnabled = false;
            xPhase.IsEnabled = false;
            FrameVoltage.IsEnabled = false;
            xVoltage.IsEnabled = false;
            FrameOutput.IsEnabled = false;
            xOutput.IsEnabled = false;
            FrameFunctionTwo.IsEnabled = false;
            xFunctionTwo.IsEnabled = false;

        }
        /// <summary>
        /// Picking a phase re-enables Function, enables Voltage and locks the later steps (second
        /// function, output), so they must be chosen again.
        /// </summary>
        private void SetPhase(object sender, EventArgs e)
        {
            if (xPhase.SelectedItem != null)
            {
                vm.SelectedPhase = xPhase.SelectedItem.ToString();
                FrameFunction.IsEnabled = true;
                xFunction.IsEnabled = true;
                FrameVoltage.IsEnabled = true;
                xVoltage.IsEnabled = true;
                FrameFunctionTwo.IsEnabled = false;
                xFunctionTwo.IsEnabled = false;
                FrameOutput.IsEnabled = false;
                xOutput.IsEnabled = false;
            }
        }

        private void SetVoltage(object sender, EventArgs e)
        {
            if (xVoltage.SelectedItem != null)
            {
                vm.SelectedVoltage = xVoltage.SelectedItem.ToString();
                FrameFunctionTwo.IsEnabled = true;
                xFunctionTwo.IsEnabled = true;
            }

        }

        private void SetFunctionTwo(object sender, EventArgs e)
        {
            if (xFunctionTwo.SelectedItem != null)
            {
                vm.SelectedFunctionTwo = xFunctionTwo.SelectedItem.ToString();
                FrameOutput.IsEnabled = true;
                xOutput.IsEnabled = true;
            }

        }

        /// <summary>
        /// Output is the last filter. Only here is the base product fetched and the recommendation
        /// enabled.
        /// </summary>
        private void SetOutput(object sender, EventArgs e)
        {
            if (xOutput.SelectedItem != null)
            {
                vm.SelectedOutput = xOutput.SelectedItem.ToString();
                vm.GetAllMCDBaseProductFields();
                xRecommedProduct.IsEnabled = true;
            }

        }

        /// <summary>
        /// Once a function is chosen, the product picker is locked and stays locked until
        /// ResetAllPickers or a reload. Phase becomes the next step.
        /// </summary>
        private void SetFunction(object sender, EventArgs e)
        {

            if (xFunction.SelectedItem != null)
            {
                FramePhase.IsEnabled = true;
                xPhase.IsEnabled = true;
                vm.SelectedFunction = xFunction.SelectedItem.ToString();
                FrameProduct.IsEnabled = false;
                xProduct.IsEnabled = false;
            }
        }
    }
}
