using CyleRa.Model;
using CyleRa.Resx;
using CyleRa.Services;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

        public Actuators()
        {
            InitializeComponent();
        }
            lstCount.PropertyChanged += lstCount_PropertyChanged;

        private async void CartIcon_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CyleRa.View.MasterPage.GlobalCartPage());
        }
        

        private async void CheckApp()
        {
            await GetProjects();
           await GetLstCountAsync();
        }

        protected override void OnAppearing()
        {
            // Not awaited. Projects and the explore count load after OnAppearing returns.
            CheckApp();
            // The page fades out quickly and back in only when arriving from a marked previous
            // page. The marker is cleared either way so the fade runs once.
            if (AppSettings.ActuatorPrevPage != null)
            {
                this.Content.FadeTo(0, 20);

                if (AppSettings.ActuatorPrevPage == "Planetary")
                {
                    AppSettings.ActuatorPrevPage = null;
                    this.Content.FadeTo(1, 200);
                }
                else
                {
                    AppSettings.ActuatorPrevPage = null;
                    this.Content.FadeTo(1, 200);
                }
            }
            base.OnAppearing();
        }

        private async Task GetLstCountAsync()
        {
            // The explore count is refreshed only while online; offline it keeps its last text.
            if (CrossConnectivity.Current.IsConnected)
            {
                    GetExploreCount();
            }
        }

        private void GetExploreCount()
        {
            // A count of zero and any other count both end as their decimal text, so the label
            // always shows a number.
            int getproductcount = SingleItemPushButton.GetPushButtonCount();
            lstCount.Text = getproductcount != 0 ? getproductcount.ToString() : "0";
        }

        private async Task GetProjects()
        {
            try
            {
                var lstProduct = ProductPanelandActuator.GetProjectName();

                // Selecting index 0 keeps the product picker in its "nothing chosen" state after
                // loading.
                if (lstProduct != null)
                {
                    xProduct.ItemsSource = lstProduct;
                    xProduct.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("PCB Comp: get Product Name " + ex.Message);
                await DisplayAlert("Alert", "PCB Comp: get Product Name " + ex.Message.ToString(), "OK");
            }
        }

        private async void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 counts as "nothing chosen" on every picker on this page. Any other index
                // starts the cascade, and index 0 clears the later steps.
                if (xProduct.SelectedIndex != 0)
                {
                    var selectedProduct = xProduct.Items[xProduct.SelectedIndex];

                    // All downstream choices are cleared before the new product's families load,
                    // so stale values cannot leak into the lookup keys built later.
                    AppSettings.ActuatorFamilyHeader = null;
                    AppSettings.ActuatorFamily = null;
                    AppSettings.ActuatorIlluminated = null;
                    AppSettings.ActuatorHead = null;
                    AppSettings.ActuatorHandle = null;
                    AppSettings.ActuatorColor = null;

                    var lstFamily = SingleItemPushButton.GetPushButtonFamilyHeader(selectedProduct);

                    AppSettings.ActuatorProduct = selectedProduct;

                    // With exactly one family, it is taken automatically and its picker stays
                    // hidden. The cascade then continues straight to illumination. With several,
                    // the family picker is filled and shown for the user to choose.
                    if (lstFamily.Count == 1)
                    {
                        AppSettings.ActuatorFamilyHeader = lstFamily[0];
                        Framefamily.IsVisible = false;
                        IlluminatedSelection();
                    }
                    else
                    {
                        xFamily.ItemsSource = lstFamily;
                        xFamily.SelectedIndex = 0;
                        Framefamily.IsVisible = true;
                    }


                    // Reaching here with no family header means more than one family exists and
                    // none is chosen yet, so the user is prompted.
                    if (AppSettings.ActuatorProduct != null && AppSettings.ActuatorFamilyHeader != null)
                    {
                    }
                    else
                    {
                        await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + "Material", AppResource.BtnOkText);
                    }
                }
                else
                {
                    // The resets walk the chain in order. Each hides the next step's frame and
                    // clears that step's value.
                    AppSettings.ActuatorProduct = null;
                    Framefamily.IsVisible = false;

                    AppSettings.ActuatorFamily = null;
                    Frameilluminated.IsVisible = false;

                    AppSettings.ActuatorIlluminated = null;
                    FrameHead.IsVisible = false;

                    AppSettings.ActuatorHead = null;
                    FrameHandle.IsVisible = false;

                    AppSettings.ActuatorHandle = null;
                    FrameColor.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("PCB Comp: Get Material Name " + ex.Message);
                await DisplayAlert("Alert", "PCB Comp: Get Material Name " + ex.Message.ToString(), "OK");
            }
        }

        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xFamily.SelectedIndex != 0)
            {
                var selectedFamily = xFamily.Items[xFamily.SelectedIndex];
                AppSettings.ActuatorFamilyHeader = selectedFamily;

                IlluminatedSelection();
            }
            else
            {
                AppSettings.ActuatorFamilyHeader = null;

                AppSettings.ActuatorFamily = null;
                Frameilluminated.IsVisible = false;

                AppSettings.ActuatorIlluminated = null;
                FrameHead.IsVisible = false;

                AppSettings.ActuatorHead = null;
                FrameHandle.IsVisible = false;

                AppSettings.ActuatorHandle = null;
                FrameColor.IsVisible = false;
            }
        }

        private void IlluminatedSelection()
        {
            // The key is the product followed by the family header, with no separator, matching
            // the data layer's stored keys.
            var productFamilyHeader = AppSettings.ActuatorProduct + AppSettings.ActuatorFamilyHeader;
            var lstIlluminated = SingleItemPushButton.GetPushButtonFamilyHeader_Illuminated(productFamilyHeader);

            // One option is chosen automatically and its frame stays hidden; several options show
            // the picker and wait for the user.
            if (lstIlluminated.Count == 1)
            {
                AppSettings.ActuatorIlluminated = lstIlluminated[0];
                Frameilluminated.IsVisible = false;

                HeadSelection();
            }
            else
            {
                Frameilluminated.IsVisible = true;
                xIlluminated.ItemsSource = lstIlluminated;
            }
        }

        private void xIlluminated_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xIlluminated.SelectedIndex != 0)
            {
                var illuminatedSelected = xIlluminated.Items[xIlluminated.SelectedIndex];
                AppSettings.ActuatorIlluminated = illuminatedSelected;

                HeadSelection();
            }
            else
            {
                AppSettings.ActuatorIlluminated = null;

                AppSettings.ActuatorHead = null;
                FrameHead.IsVisible = false;
                AppSettings.ActuatorHandle = null;
                FrameHandle.IsVisible = false;

                AppSettings.ActuatorColor = null;
                FrameColor.IsVisible = false;
            }
        }

        private void HeadSelection()
        {
            // && binds tighter than ||, so "Non-illuminated" is required only for X0B2, X0F3 and
            // X0D6. Every other listed family header forces the head to "Non-illuminated" whatever
            // the illumination choice. Put brackets in carefully if this list changes.
            if (AppSettings.ActuatorIlluminated == "Non-illuminated" &&
                (AppSettings.ActuatorFamilyHeader == "X0B2" || AppSettings.ActuatorFamilyHeader == "X0F3"
                 || AppSettings.ActuatorFamilyHeader == "X0D6") ||
                AppSettings.ActuatorFamilyHeader == "X0E0" || AppSettings.ActuatorFamilyHeader == "X0F1"
                 || AppSettings.ActuatorFamilyHeader == "X0F4" || AppSettings.ActuatorFamilyHeader == "X0G7" ||
                AppSettings.ActuatorFamilyHeader == "N5B2" || AppSettings.ActuatorFamilyHeader == "N5F3"
                 || AppSettings.ActuatorFamilyHeader == "N5D6" || AppSettings.ActuatorFamilyHeader == "N5E0" ||
                AppSettings.ActuatorFamilyHeader == "N5F1" || AppSettings.ActuatorFamilyHeader == "N5F4" ||
                AppSettings.ActuatorFamilyHeader == "N5G7")
            {
                AppSettings.ActuatorHead = "Non-illuminated";
                FrameHead.IsVisible = false;

                HandleSelection();
            }
            else
            {
                var productFamilyHeaderIllu = AppSettings.ActuatorProduct + AppSettings.ActuatorFamilyHeader + AppSettings.ActuatorIlluminated;
                var lstHead = SingleItemPushButton.GetPushButtonFamilyHeader_Illuminated_Head(productFamilyHeaderIllu);

                // The same rule applies to heads as to illumination: a single head is
                // auto-selected.
                if (lstHead.Count == 1)
                {
                    AppSettings.ActuatorHead = lstHead[0];
                    FrameHead.IsVisible = false;

                    HandleSelection();
                }
                else
                {
                    FrameHead.IsVisible = true;
                    xHead.ItemsSource = lstHead;
                }
            }
        }

        private void xHead_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xHead.SelectedIndex != 0)
            {
                var headSelected = xHead.Items[xHead.SelectedIndex];
                AppSettings.ActuatorHead = headSelected;

                HandleSelection();
            }
            else
            {
                AppSettings.ActuatorHead = null;

                AppSettings.ActuatorHandle = null;
                FrameHandle.IsVisible = false;

                AppSettings.ActuatorColor = null;
                FrameColor.IsVisible = false;
            }
        }

        private void HandleSelection()
        {
            // These two branches fix the handle from the head for non-illuminated buttons of six
            // family headers, without a lookup. Raised latching or round flat heads take a key
            // handle; a round latching head takes a double D button handle. Any other combination
            // falls through to the data lookup.
            if (AppSettings.ActuatorIlluminated == "Non-illuminated" &&
                     (AppSettings.ActuatorFamilyHeader == "X0B2" || AppSettings.ActuatorFamilyHeader == "X0D6" || AppSettings.ActuatorFamilyHeader == "X0F1" ||
                     AppSettings.ActuatorFamilyHeader == "N5B2" || AppSettings.ActuatorFamilyHeader == "N5D6" || AppSettings.ActuatorFamilyHeader == "N5F1") &&
                     (AppSettings.ActuatorHead == "Raised latching" || AppSettings.ActuatorHead == "Round flat"))
            {
                AppSettings.ActuatorHandle = "With key handle";
                FrameHandle.IsVisible = false;

                ColorSelection();
            }
            else if (AppSettings.ActuatorIlluminated == "Non-illuminated" &&
                     (AppSettings.ActuatorFamilyHeader == "X0B2" || AppSettings.ActuatorFamilyHeader == "X0D6" || AppSettings.ActuatorFamilyHeader == "X0F1" ||
                     AppSettings.ActuatorFamilyHeader == "N5B2" || AppSettings.ActuatorFamilyHeader == "N5D6" || AppSettings.ActuatorFamilyHeader == "N5F1") &&
                     AppSettings.ActuatorHead == "Round latching")
            {
                AppSettings.ActuatorHandle = "With double D button handle";
                FrameHandle.IsVisible = false;

                ColorSelection();
            }
            else
            {
                var productFamilyHeaderIlluHead = AppSettings.ActuatorProduct + AppSettings.ActuatorFamilyHeader + AppSettings.ActuatorIlluminated + AppSettings.ActuatorHead;
                var lstHandle = SingleItemPushButton.GetPushButtonFamilyHeader_Illuminated_Head_Handle(productFamilyHeaderIlluHead);

                // The same rule applies to handles: a single handle is auto-selected.
                if (lstHandle.Count == 1)
                {
                    AppSettings.ActuatorHandle = lstHandle[0];
                    FrameHandle.IsVisible = false;

                    ColorSelection();
                }
                else
                {
                    FrameHandle.IsVisible = true;
                    xHandle.ItemsSource = lstHandle;
                }
            }
        }

        private void xHandle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xHandle.SelectedIndex != 0)
            {
                var handlerSelected = xHandle.Items[xHandle.SelectedIndex];
                AppSettings.ActuatorHandle = handlerSelected;

                ColorSelection();
            }
            else
            {
                AppSettings.ActuatorHandle = null;

                AppSettings.ActuatorColor = null;
                FrameColor.IsVisible = false;
            }
        }

        private void ColorSelection()
        {
            // The lookup key is the plain concatenation of every earlier choice plus the literal
            // "Colour", with no separators. The data layer must store keys built the same way. For
            // example "A"+"B"+"C"+"D"+"E" gives "ABCDEColour".
            var productHeaderIllhandleColor = AppSettings.ActuatorProduct + AppSettings.ActuatorFamilyHeader +
                                              AppSettings.ActuatorIlluminated + AppSettings.ActuatorHead +
                                              AppSettings.ActuatorHandle + "Colour";

            var lstcolor = SingleItemPushButton.GetPushButtonFamilyHeader_Illuminated_Head_Handle_Colour(productHeaderIllhandleColor);

            // A lone "Not Applicable" entry means the item has no colour choice. The colour stays
            // null and the price lookup runs directly. Because concatenating null adds nothing,
            // the price key is then Product+FamilyHeader+Illuminated+Head+Handle.
            if (lstcolor.Count == 1 && lstcolor.Contains("Not Applicable"))
            {
                AppSettings.ActuatorColor = null;
                FrameColor.IsVisible = false;

                ToGetPrice();
            }
            else
            {
                FrameColor.IsVisible = true;
                xColor.ItemsSource = lstcolor;
            }
        }

        private async void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xColor.SelectedIndex != 0)
            {
                var colorSelected = xColor.Items[xColor.SelectedIndex];

                AppSettings.ActuatorColor = colorSelected;
                await ColorSelectedPrice();
            }
            else
            {
                AppSettings.ActuatorColor = null;

                AppSettings.ActuatorListPrice = AppResource.PriceUponReq;
                xMRP.Text = AppSettings.ActuatorListPrice;

                if (StackSubmit.IsVisible == true)
                    StackSubmit.IsVisible = false;

                xFeatures.Text = null;
                xCATNO.Text = null;
                xDescription.Text = null;
                FrameMCD.IsVisible = false;

                GetRecommendedProductCount = 0;

                GetRecommendedProductFrameVisible();
            }
        }

        private async Task ColorSelectedPrice()
        {
            AppSettings.ActuatorImage = null;
            AppSettings.ActuatorDescription = null;
            AppSettings.ActuatorPlantMaterial = null;

            // The single-item row key extends the colour key with the chosen colour and the
            // literal "Row". It must stay in step with the key used in ToGetPrice, which omits
            // "Colour".
            var selectedColorSingleItem = AppSettings.ActuatorProduct + AppSettings.ActuatorFamilyHeader + AppSettings.ActuatorIlluminated + AppSettings.ActuatorHead
                                          + AppSettings.ActuatorHandle + "Colour" + AppSettings.ActuatorColor + "Row";

            var lstcolorSelectedPrice = SingleItemPushButton.GetProductPrice(selectedColorSingleItem);

            AppSettings.ActuatorImage = lstcolorSelectedPrice.FirstOrDefault()?.Image;
            AppSettings.ActuatorColorCode = lstcolorSelectedPrice.FirstOrDefault()?.ColourCode;
            AppSettings.ActuatorDescription = lstcolorSelectedPrice.FirstOrDefault()?.DescriptionfurtherdetailsNotes;
            AppSettings.ActuatorPlantMaterial = lstcolorSelectedPrice.FirstOrDefault()?.Plant;
            AppSettings.ActuatorLtPrice = lstcolorSelectedPrice.FirstOrDefault()?.MaterialListPrice;
            AppSettings.ActuatorMinOrderQty = (int)(lstcolorSelectedPrice.FirstOrDefault()?.MinOrderQuantity ?? 0);
            AppSettings.ActuatorDiscountAvailable = lstcolorSelectedPrice.FirstOrDefault()?.DiscountAvailable;

            // When there is no row or the row has no minimum order quantity, the colour choice is
            // undone and the result panel, submit bar and recommendation frame are reset as if
            // index 0 had been picked.
            if (lstcolorSelectedPrice.FirstOrDefault()?.MinOrderQuantity == null)
            {
                await DisplayAlert(AppResource.AlertTitle,
                    AppResource.ExistErr + AppResource.MinOrderQty + AppResource.Space +
                    AppResource.ToastSelected, AppResource.BtnOkText);

                xColor.SelectedIndex = 0;
                AppSettings.ActuatorColor = null;

                AppSettings.ActuatorListPrice = AppResource.PriceUponReq;
                xMRP.Text = AppSettings.ActuatorListPrice;

                if (StackSubmit.IsVisible == true)
                    StackSubmit.IsVisible = false;

                xFeatures.Text = null;
                xCATNO.Text = null;
                xDescription.Text = null;
                FrameMCD.IsVisible = false;

                GetRecommendedProductCount = 0;

                GetRecommendedProductFrameVisible();
            }
            else
            {
                ToGetPrice();
            }
        }

        private void ToGetPrice()
        {
            // Without "Colour" and without "Row", this key serves GetSignleItemPrice. Adding "Row"
            // gives the GetProductPrice key, so both lookups describe the same item.
            var productFamilyHIHC = AppSettings.ActuatorProduct + AppSettings.ActuatorFamilyHeader +
                                    AppSettings.ActuatorIlluminated + AppSettings.ActuatorHead +
                                    AppSettings.ActuatorHandle + AppSettings.ActuatorColor;

            var lstItemstemp =
          SingleItemPushButton
              .GetSignleItemPrice(productFamilyHIHC);

            var lstcolorSelectedPrice = SingleItemPushButton.GetProductPrice(productFamilyHIHC + "Row");

            AppSettings.PriceDescription = lstcolorSelectedPrice.FirstOrDefault()?.Company + AppResource.Space +
                                        AppSettings.ActuatorProduct    + AppResource.Space +
                                        AppResource.SubLine + AppSettings.ActuatorFamilyHeader                             + AppResource.space +
                                        AppSettings.ActuatorHead                                                                               + AppResource.space +
                                        AppSettings.ActuatorHandle                                                                               + AppResource.space +
                                        AppSettings.ActuatorIlluminated                                                                               + AppResource.space +
                                        AppSettings.ActuatorColor;

            AppSettings.ActuatorImage = lstcolorSelectedPrice.FirstOrDefault()?.Image;
            AppSettings.ActuatorColorCode = lstcolorSelectedPrice.FirstOrDefault()?.ColourCode;
            AppSettings.ActuatorDescription = lstcolorSelectedPrice.FirstOrDefault()?.DescriptionfurtherdetailsNotes;
            AppSettings.ActuatorPlantMaterial = lstcolorSelectedPrice.FirstOrDefault()?.Plant;
            AppSettings.ActuatorLtPrice = lstcolorSelectedPrice.FirstOrDefault()?.MaterialListPrice;
            AppSettings.ActuatorMinOrderQty = (int)(lstcolorSelectedPrice.FirstOrDefault()?.MinOrderQuantity ?? 0);
            AppSettings.ActuatorDiscountAvailable = lstcolorSelectedPrice.FirstOrDefault()?.DiscountAvailable;
            AppSettings.ActuatorItemNo = lstcolorSelectedPrice.FirstOrDefault()?.ItemDescription;
            AppSettings.ActuatorListPrice = lstcolorSelectedPrice.FirstOrDefault()?.MaterialListPrice;
            // Shows "Rs" plus the GST label plus the price. When the lookup returns the
            // price-upon-request text itself, that text is shown alone with no currency prefix.
            xMRP.Text = lstItemstemp.ItemPrice != AppResource.PriceUponReq ? AppResource.Rs + AppSettings.WithGstStringLabel + lstItemstemp.ItemPrice : AppResource.PriceUponReq;
            xCATNO.Text = lstItemstemp.ItemMaterial;
            xDescription.Text = lstItemstemp.ItemPart;
            xFeatures.Text = null;
            FrameMCD.IsVisible = true;
            StackSubmit.IsVisible = true;

            if (Device.RuntimePlatform == "iOS")
            {
                // The height adds the widths of the four value labels plus 300. For example,
                // widths 0, 60, 120 and 80 give 560.
                FrameMCD.HeightRequest = xFeatures.Width + xMRP.Width + xDescription.Width + xCATNO.Width + 300;
            }
            else if (Device.RuntimePlatform == "Android")
            {
                FrameMCD.HeightRequest = xFeatures.Width + xMRP.Width + xDescription.Width + xCATNO.Width + 300;
            }

            GetRecommendedProducts();
        }

        /// <summary>
        /// Starts from the shared recommended-product count and is then overwritten by each lookup
        /// or reset on this page.
        /// </summary>
        public int GetRecommendedProductCount = AddProductToCart.RecommendedProductCount;

        private async void GetRecommendedProducts()
        {
            int groupCode = LabelGroupDataAccess.GetOnlyGroupCode(AppSettings.ActuatorProduct);
            string productType = "";
            var lstRecommedProducts = LabelGroupDataAccess.RecommendedProducts(groupCode, "PushButtons/Actuator-Illuminated", productType);

            if (lstRecommedProducts != null)
            {
                AppSettings.GstlstRecomendedProducts = lstRecommedProducts;

                // The filter text is built from the sub-line settings and the chosen head, handle
                // and colour. Illumination is appended only for the combined
                // "Illuminated/Non-Illuminated" value.
                var recommedProducts = AppSettings.SubLine + AppSettings.SubLine1 + AppSettings.space +
                                    AppSettings.ActuatorHead + AppSettings.space +
                                    AppSettings.ActuatorHandle + AppSettings.space +
                                    AppSettings.ActuatorColor;

                if (AppSettings.ActuatorIlluminated == "Illuminated/Non-Illuminated")
                {
                    recommedProducts += AppSettings.space + AppSettings.ActuatorIlluminated;
                }
                // Keeps only recommendations whose Series contains the trimmed text, so leading
                // and trailing separators left by null parts do not block a match.
                lstRecommedProducts = lstRecommedProducts.Where(x => x.Series.Contains(recommedProducts.Trim())).ToList();
                GetRecommendedProductCount = lstRecommedProducts.Count;
            }
            else
                GetRecommendedProductCount = 0;

            GetRecommendedProductFrameVisible();
        }

        private void GetRecommendedProductFrameVisible()
        {
            // The frame is shown only when at least one recommendation survives the filter.
            xRecommedProduct.IsVisible = GetRecommendedProductCount != 0;
            // The height is fixed at 75 whether or not the frame is shown.
            xRecommedProduct.HeightRequest = 75;
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.MasterPage.GlobalCartPage());
        }

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The badge turns green only when the label's IsFocused property changes.
            if (e.PropertyName == "IsFocused")
            {
                exploreCounts.BackgroundColor = Color.FromHex("#6FF3BB");
                lstCount.BackgroundColor = Color.FromHex("#6FF3BB");
            }
        }

        [Obsolete]
        private async void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            // The checks run top to bottom, and only the first failing step is reported. A step
            // counts only when its frame is visible, because auto-selected steps keep their frames
            // hidden.
            if (xProduct.SelectedIndex <= 0)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + AppResource.Category, AppResource.BtnOkText);
            }
            else if (Framefamily.IsVisible == true && xFamily.SelectedIndex <= 0)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + AppResource.Family, AppResource.BtnOkText);
            }
            else if (Frameilluminated.IsVisible == true && xIlluminated.SelectedIndex <= 0)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + "Illuminated or Non-Illuminated Or Module", AppResource.BtnOkText);
            }
            else if (FrameHead.IsVisible == true && xHead.SelectedIndex <= 0)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + AppResource.Head, AppResource.BtnOkText);
            }
            else if (FrameHandle.IsVisible == true && xHandle.SelectedIndex <= 0)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + AppResource.Handle, AppResource.BtnOkText);
            }
            else if (FrameColor.IsVisible == true && xColor.SelectedIndex <= 0)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + AppResource.Color, AppResource.BtnOkText);
            }
            else if (StepperQty.Value == 0)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.RequiredFieldErr + AppResource.Qty, AppResource.BtnOkText);
            }
            else if (AppSettings.ActuatorCurrencyType != null)
            {
                await DisplayAlert(AppResource.AlertTitle, AppResource.UnableToAddCart, AppResource.BtnOkText);
            }
            else
            {
                // The popup frame shows inside AbsoluteLay, which was created hidden, so both are
                // shown.
                AbsoluteLay.IsVisible = true;
                FramePopup.IsVisible = true;
                // The popup is marked visible before the add starts, and a successful add hides it
                // again.
                AddToCart();
            }
        }

        private async void AddToCart()
        {
            // The loop runs at most StepperQty.Value times and retries while the XML change call
            // returns false. The first true result adds the item once and pushes i past the bound,
            // so one confirmed call ends the loop. The quantity is never added as that many cart
            // lines.
            for (int i = 0; i < StepperQty.Value; i++)
            {
                var result = await ZenvevexChangesInXMLFileService.ZenvevexChangesInXMLFile(AddProductToCart.GetActuatorXML,
                  AppSettings.ActuatorProduct 	+ AppResource.Hyphen	+
                  AppSettings.ActuatorFamilyHeader	+ AppResource.Hyphen	+
                  AppSettings.ActuatorHead	+ AppResource.Hyphen	+
                  AppSettings.ActuatorHandle	+ AppResource.Hyphen	+
                  AppSettings.ActuatorIlluminated	+ AppResource.Hyphen	+
                  AppSettings.ActuatorColorCode	+ AppResource.Hyphen	+
                  AppSettings.ActuatorPlantMaterial
                  );
                if (result == true)
                {
                    await AddProductToCart.AddingProductToCart(AppSettings.ActuatorProduct,
                            AppSettings.ActuatorListPrice,
                            AppSettings.ActuatorColor,
                            AppSettings.ActuatorPlantMaterial,
                            AppSettings.ActuatorFamilyHeader,
                            AppSettings.ActuatorHead,
                            AppSettings.ActuatorHandle,
                            AppSettings.ActuatorIlluminated,
                            null,
                            null,
                            AppSettings.ActuatorColorCode);

                    // Adding the stepper value guarantees i >= Value after the increment, which
                    // stops the loop after this pass.
                    i += (int)StepperQty.Value;
                    AbsoluteLay.IsVisible = false;
                    FramePopup.IsVisible = false;
                }
            }
        }

        [Obsolete]
        private async void btnCancel_Clicked(object sender, EventArgs e)
        {
            bool okCancelBtn;

            // The first branch applies when the family picker is on screen with a real choice.
            // "Discard data" clears all later steps but keeps the product. The other button also
            // clears the family and returns to the product picker instead of leaving the page.
            if (AppSettings.ActuatorProduct != null && AppSettings.ActuatorFamilyHeader != null
                                                    && Framefamily.IsVisible == true && xFamily.SelectedIndex >= 1)
            {
                okCancelBtn = await DisplayAlert("General Query",
                    "1. Do you wish to clear this populated data or " + Environment.NewLine +
                    "2. Do you wish to go back to Actuators & Push Buttons List?"
                    , "Discard data", "Push Buttons List");
                if (okCancelBtn == true)
                {
                    AppSettings.ActuatorFamilyHeader = null;
                    xFamily.SelectedIndex = 0;

                    AppSettings.ActuatorIlluminated = null;
                    xIlluminated.SelectedIndex = 0;

                    AppSettings.ActuatorHead = null;
                    xHead.SelectedIndex = 0;

                    AppSettings.ActuatorHandle = null;
                    xHandle.SelectedIndex = 0;

                    AppSettings.ActuatorColor = null;
                    xColor.SelectedIndex = 0;

                    AppSettings.ActuatorDescription = null;
                    AppSettings.ActuatorImage = null;
                    AppSettings.ActuatorListPrice = AppResource.PriceUponReq;
                    AppSettings.ActuatorPlantMaterial = null;

                    AppSettings.PriceDescription = null;

                    xMRP.Text = AppSettings.ActuatorListPrice;

                    if (StackSubmit.IsVisible == true)
                        StackSubmit.IsVisible = false;
                }
                else
                {
                    AppSettings.ActuatorFamilyHeader = null;
                    xFamily.SelectedIndex = 0;
                    Framefamily.IsVisible = false;

                    AppSettings.ActuatorIlluminated = null;
                    xIlluminated.SelectedIndex = 0;
                    Frameilluminated.IsVisible = false;

                    AppSettings.ActuatorHead = null;
                    xHead.SelectedIndex = 0;
                    FrameHead.IsVisible = false;

                    AppSettings.ActuatorHandle = null;
                    xHandle.SelectedIndex = 0;
                    FrameHandle.IsVisible = false;

                    AppSettings.ActuatorColor = null;
                    xColor.SelectedIndex = 0;
                    FrameColor.IsVisible = false;

                    if (GetRecommendedProductCount > 0)
                    {
                        xRecommedProduct.IsVisible = false;
                        GetRecommendedProductCount = 0;
                    }

                    AppSettings.ActuatorDescription = null;
                    AppSettings.ActuatorImage = null;
                    AppSettings.ActuatorListPrice = AppResource.PriceUponReq;
                    AppSettings.ActuatorPlantMaterial = null;

                    AppSettings.PriceDescription = null;

                    xMRP.Text = AppSettings.ActuatorListPrice;

                    if (StackSubmit.IsVisible == true)
                        StackSubmit.IsVisible = false;

                    FrameProduct.IsVisible = true;
                    xProduct.SelectedIndex = 0;
                }
            }
            else if (AppSettings.ActuatorProduct != null && AppSettings.ActuatorFamilyHeader != null)
            {
                okCancelBtn = await DisplayAlert("General Query",
                    "1. Do you wish to clear this populated data or " + Environment.NewLine +
                    "2. Do you wish to go back to Actuators & Push Buttons List?"
                    , "Discard data", "Push Buttons List");
                if (okCancelBtn == true)
                {
                    AppSettings.ActuatorIlluminated = null;
                    xIlluminated.SelectedIndex = 0;

                    AppSettings.ActuatorHead = null;
                    xHead.SelectedIndex = 0;

                    AppSettings.ActuatorHandle = null;
                    xHandle.SelectedIndex = 0;

                    AppSettings.ActuatorColor = null;
                    xColor.SelectedIndex = 0;

                    AppSettings.ActuatorDescription = null;
                    AppSettings.ActuatorImage = null;
                    AppSettings.ActuatorListPrice = AppResource.PriceUponReq;
                    AppSettings.ActuatorPlantMaterial = null;

                    AppSettings.PriceDescription = null;

                    xMRP.Text = AppSettings.ActuatorListPrice;

                    if (StackSubmit.IsVisible == true)
                        StackSubmit.IsVisible = false;
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        private async Task ProductSelected(string AppSettingsProductName)
        {
            try
            {
                var lstProductFamily = SingleItemPushButtonDataAccess.GetPushButtonFamilyHeader(AppSettingsProductName);

                if (lstProductFamily != null)
                {
                    AppSettings.ActuatorProduct = AppSettingsProductName;
                    FrameProduct.IsVisible = false;

                    xFamily.ItemsSource = lstProductFamily;
                    xFamily.SelectedIndex = 0;
                    Framefamily.IsVisible = true;
                    AppSettings.ActuatorFamilyHeader = null;
                }
                else
                {
                    // A null family list leaves the product unset and only alerts the user.
                    await DisplayAlert("Alert",
                        "Actuators & Push Buttons " + AppSettingsProductName, "OK");
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Actuators & Push Buttons: Get Product Name " + ex.Message);
                await DisplayAlert("Alert", "Actuators & Push Buttons: Get Product Name " + ex.Message.ToString(), "OK");
            }
        }

        private async void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Taps that carry no item are ignored.
                if (e?.Item == null)
                    return;
                else
                {
                    // The picked product is stored in settings before the family lookup so
                    // ProductSelected and later searches read the same value.
                    AppSettings.GstItemSource_SelectProduct = e.Item.ToString();
                    Framefamily.IsVisible = false;
                    Frameilluminated.IsVisible = false;
                    FrameHead.IsVisible = false;
                    FrameHandle.IsVisible = false;
                    FrameColor.IsVisible = false;

                    await ProductSelected(AppSettings.GstItemSource_SelectProduct);
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alert", "Actuators & Push Buttons: List Selected Product - " + ex.Message, "OK");
                Debug.WriteLine("Actuators & Push Buttons: List Selected Product - " + ex.Message);
                // The error alert is followed by a five-second pause before the fallback
                // navigation.
                await Task.Delay(5000);
                await NavPagesForExcAsync();
            }
        }
        
        private async void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // An empty previous value, such as the first keystroke, shows the full section
                // list rather than filtering.
                if (string.IsNullOrWhiteSpace(e.OldTextValue) == false)
                {
                    SectionNameList.Focus();
                    SelectSectionEntry.RemoveBinding(IsFocusedProperty);
                    GetSectionList();

                    // The filter uses OldTextValue, the text before this change, matched as a
                    // case-insensitive prefix.
                    var searchResult = lstSection.Where(lbl => lbl.ToUpper().StartsWith(e.OldTextValue.ToUpper())).ToList();

                    SectionNameList.ItemsSource = searchResult;

                    if (searchResult == null || searchResult.Count <= 0)
                    {
                        SectionNameList.IsVisible = false;
                        errorSelectionSelectEntry.IsVisible = true;
                        errorSelectionSelectEntry.Text = AppResource.NotExistErr;
                        // Clearing the entry raises TextChanged again with the failed text as
                        // OldTextValue.
                        SelectSectionEntry.Text = null;
                    }
                    else
                        SectionNameList.ItemsSource = searchResult;
                }
                else
                {
                    SectionNameList.IsVisible = true;
                    Framefamily.IsVisible = false;
                    errorSelectionSelectEntry.IsVisible = false;
                    GetSectionList();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alert", "Actuators & Push Buttons: List Selected Product - " + ex.Message, "OK");
                Debug.WriteLine("Actuators & Push Buttons: List Selected Product - " + ex.Message);
                await Task.Delay(5000);
                await NavPagesForExcAsync();
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e?.Item == null)
                return;
            else
            {
                SectionNameList.IsVisible = false;
                AppSettings.GstItemSource_SelectSection = e.Item.ToString();

                SelectSectionEntry.Text = AppSettings.GstItemSource_SelectSection;
                // Once a section is chosen, the entry is locked so the product list stays tied to
                // that section.
                SelectSectionEntry.BindingContext = false;
                SelectSectionEntry.IsEnabled = false;

                Framefamily.IsVisible = false;
                GetSectionProduct();
            }
        }

        private void GetSectionList()
        {
            try
            {
                // Loading sections clears the chosen product, so a later product lookup cannot use
                // a product from another section.
                AppSettings.ActuatorProduct = null;

                lstSection = ProductFamilyIlluminatedfeaturesHandleHeadDataAccess.GetSection();

                SectionNameList.ItemsSource = lstSection;
            }
            catch (Exception e)
            {
                DisplayAlert("ZENVEVEX Price List", "" + e.Message, "Ok");
                Debug.WriteLine(e.Message);
            }
        }

        private async void GetSectionProduct()
        {
            FrameHandle.IsVisible = false;
            FrameColor.IsVisible = false;

            try
            {
                // The product list is filtered by the section text currently in the entry.
                lstProduct = ProductFamilyIlluminatedfeaturesHandleHeadDataAccess.SelectProduct(SelectSectionEntry.Text);

                ProjectNameList.ItemsSource = lstProduct;
            }
            catch (Exception e)
            {
                DisplayAlert("ZENVEVEX Price List", "" + e.Message, "Ok");
                Debug.WriteLine(e.Message);
            }
        }
        
        private async void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // As with sections, filtering uses the previous text, and an empty previous value
                // reloads the product list for the chosen section.
                if (string.IsNullOrWhiteSpace(e.OldTextValue) == false)
                {
                    ProjectNameList.Focus();
                    ProjectSelectEntry.RemoveBinding(IsFocusedProperty);

                    var searchResult = lstProduct.Where(lbl => lbl.ToUpper().StartsWith(e.OldTextValue.ToUpper())).ToList();

                    ProjectNameList.ItemsSource = searchResult;

                    if (searchResult == null || searchResult.Count <= 0)
                    {
                        ProjectNameList.IsVisible = false;
                        errorProjectSelectEntry.IsVisible = true;
                        errorProjectSelectEntry.Text = AppResource.NotExistErr;
                        ProjectSelectEntry.Text = null;
                    }
                    else
                        ProjectNameList.ItemsSource = searchResult;
                }
                else
                {
                    ProjectNameList.IsVisible = true;
                    Framefamily.IsVisible = false;
                    errorProjectSelectEntry.IsVisible = false;
                    GetSectionProduct();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alert", "Actuators & Push Buttons: List Selected Product - " + ex.Message, "OK");
                Debug.WriteLine("Actuators & Push Buttons: List Selected Product - " + ex.Message);
                await Task.Delay(5000);
                await NavPagesForExcAsync();
            }
        }
    }
}
