using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CyleRa.Repository;
using CyleRa.Services.Common;
using CyleRa.Services.Managers;
using CyleRa.Services.Price;
using CyleRa.ViewModel.Selection.EMS.DPM;
using CyleRa.ViewModel.Selection.EMS.DPM.DPM;
using SQLite;
        #region DECLARE VARIABLES


        int pkId;
        private ContentView contentView;
        PriceTrackerStatus priceTracker;
        int countQty;
        private StackLayout FrameStackLayout;
        public class ProjectComparer : IEqualityComparer<ProjectDetails>
        {
            public bool Equals(ProjectDetails x, ProjectDetails y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;

                // Two projects are equal only when both number and name match. Hashing the number
                // alone stays consistent with that.
                return x.ProjectNumber == y.ProjectNumber && x.ProjectName == y.ProjectName;
            }

            public int GetHashCode(ProjectDetails obj)
            {
                return obj.ProjectNumber.GetHashCode();
            }
        }

        public class SectionComparer : IEqualityComparer<SectionDetails>
        {
            public bool Equals(SectionDetails x, SectionDetails y)
            {
                // No null check here, so comparing a null section throws.
                return x.ProjectNumber == y.ProjectNumber && x.SectionNumber == y.SectionNumber;
            }

            public int GetHashCode(SectionDetails obj)
            {
                return obj.SectionNumber.GetHashCode();
            }
        }

        public class PPAProductComparer : IEqualityComparer<ProductNameandFeatures>
        {
            public bool Equals(ProductNameandFeatures x, ProductNameandFeatures y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;

                // Products are equal by catalog number alone, so features are ignored when
                // removing duplicates.
                return x.CatalogNumber == y.CatalogNumber;
            }

            public int GetHashCode(ProductNameandFeatures obj)
            {

                return obj.CatalogNumber.GetHashCode();
            }
        }

        #endregion

        #endregion

        #region MAIN CONSTRUCTOR
        /// <summary>
        /// the Below Contructor is used to initialize the DPM Pricing calculator
        /// </summary>
        public DPMPricingAppView()
        {
            InitializeComponent();

            // contentView refers to the popup frame built in InitializeComponent, so
            // InitializeComponent must run first.
            contentView = FramePopup;

            priceTracker = PriceTrackerStatus.GetInstance();
            xFamily.ItemsSource = priceTracker.lststrFamily;
            // Selecting the placeholder fires xFamily_SelectedIndexChanged, which hides the
            // dependent frames.
            xFamily.SelectedItem = priceTracker.FirstItem;
            xSubFamily.ItemsSource = priceTracker.lststrSubFamily;
            if (xSubFamily.Items.Count > 0)
            {
                xSubFamily.SelectedIndex = 0;
            }
            xDisplay.ItemsSource = priceTracker.lststrDisplay;
            if (xDisplay.Items.Count > 0)
            {
                xDisplay.SelectedIndex = 0;
            }

            xSeriesName.ItemsSource = priceTracker.lststrSeriesName;
            if (xSeriesName.Items.Count > 0)
            {
                xSeriesName.SelectedIndex = 0;
            }
            xClass.ItemsSource = priceTracker.lststrClass;
            if (xClass.Items.Count > 0)
            {
                xClass.SelectedIndex = 0;
            }
            xCommunicationPort.ItemsSource = priceTracker.lststrCommPortCount;
            if (xCommunicationPort.Items.Count > 0)
            {
                xCommunicationPort.SelectedIndex = 0;
            }
            xPulseOutput.ItemsSource = priceTracker.lststrPulseOutput;
            if (xPulseOutput.Items.Count > 0)
            {
                xPulseOutput.SelectedIndex = 0;
            }
            xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
            if (xAnalogInput.Items.Count > 0)
            {
                xAnalogInput.SelectedIndex = 0;
            }
            xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
            if (xAnalogOutput.Items.Count > 0)
            {
                xAnalogOutput.SelectedIndex = 0;
            }
            xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
            if (xDigitalInput.Items.Count > 0)
            {
                xDigitalInput.SelectedIndex = 0;
            }
            xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
            if (xDigitalOutput.Items.Count > 0)
            {
                xDigitalOutput.SelectedIndex = 0;
            }
        }
        #endregion

        #region SELECTION CHANGED EVENT
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex becomes -1 while ItemsSource is being replaced. Returning early avoids
            // calling ToString on a null SelectedItem.
            if (xFamily.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                // SelectedItem is typed as object, so == here compares references. It matches only
                // when the selected entry is the same string instance as FirstItem.
                if (xFamily.SelectedItem == priceTracker.FirstItem)
                {
                    FrameSubFamily.IsVisible = false;
                    FrameDisplay.IsVisible = false;
                    FrameSeriesName.IsVisible = false;
                    FrameClass.IsVisible = false;
                    ((ContentView)(FrameSubFamily).Content).Content = null;
                    ((ContentView)(FrameDisplay).Content).Content = null;
                    ((ContentView)(FrameSeriesName).Content).Content = null;
                    ((ContentView)(FrameClass).Content).Content = null;
                }
                else
                {
                    string FamilyText = xFamily.SelectedItem.ToString();
                    if (FamilyText == "DPM")
                    {
                        // Only the family text "DPM" shows the dependent frames; other
                        // non-placeholder families leave visibility unchanged.
                        FrameSubFamily.IsVisible = true;
                        FrameDisplay.IsVisible = true;
                        FrameSeriesName.IsVisible = true;
                        FrameClass.IsVisible = true;
                        // Reassigning each ItemsSource clears its selection first, and setting
                        // index 0 afterwards fires the dependent handlers in cascade.
                        xSubFamily.ItemsSource = priceTracker.lststrSubFamily;
                        xDisplay.ItemsSource = priceTracker.lststrDisplay;
                        xSeriesName.ItemsSource = priceTracker.lststrSeriesName;
                        xClass.ItemsSource = priceTracker.lststrClass;
                        if (xSubFamily.Items.Count > 0)
                        {
                            xSubFamily.SelectedIndex = 0;
                        }
                        if (xDisplay.Items.Count > 0)
                        {
                            xDisplay.SelectedIndex = 0;
                        }
                        if (xSeriesName.Items.Count > 0)
                        {
                            xSeriesName.SelectedIndex = 0;
                        }
                        if (xClass.Items.Count > 0)
                        {
                            xClass.SelectedIndex = 0;
                        }
                    }
                }
            }
        }

        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xSubFamily.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                if (xSubFamily.SelectedItem == priceTracker.FirstItem)
                {
                    FrameDisplay.IsVisible = false;
                    FrameSeriesName.IsVisible = false;
                    FrameClass.IsVisible = false;
                    ((ContentView)(FrameDisplay).Content).Content = null;
                    ((ContentView)(FrameSeriesName).Content).Content = null;
                    ((ContentView)(FrameClass).Content).Content = null;
                }
                else
                {
                    string FamilyText = xFamily.SelectedItem.ToString();
                    string SubFamilyText = xSubFamily.SelectedItem.ToString();
                    if (FamilyText == "DPM")
                    {
                        if (SubFamilyText == "Standard")
                        {
                            FrameDisplay.IsVisible = true;
                            FrameSeriesName.IsVisible = true;
                            FrameClass.IsVisible = true;
                            xDisplay.ItemsSource = priceTracker.lststrDisplay;
                            xSeriesName.ItemsSource = priceTracker.lststrSeriesName;
                            xClass.ItemsSource = priceTracker.lststrClass;
                            if (xDisplay.Items.Count > 0)
                            {
                                xDisplay.SelectedIndex = 0;
                            }
                            if (xSeriesName.Items.Count > 0)
                            {
                                xSeriesName.SelectedIndex = 0;
                            }
                            if (xClass.Items.Count > 0)
                            {
                                xClass.SelectedIndex = 0;
                            }
                        }
                        // "Process" hides the display, series and class pickers, so later handlers
                        // see their frames as invisible.
                        if (SubFamilyText == "Process")
                        {
                            FrameDisplay.IsVisible = false;
                            FrameSeriesName.IsVisible = false;
                            FrameClass.IsVisible = false;
                            ((ContentView)(FrameDisplay).Content).Content = null;
                            ((ContentView)(FrameSeriesName).Content).Content = null;
                            ((ContentView)(FrameClass).Content).Content = null;
                        }
                    }
                }
            }
        }
        #endregion

        private void xDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any display change resets the series to its first entry, which then cascades into
            // class and the I/O pickers.
            xSeriesName.ItemsSource = priceTracker.lststrSeriesName;
            if (xSeriesName.Items.Count > 0)
            {
                xSeriesName.SelectedIndex = 0;
            }
        }
        private void xSeriesName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xSeriesName.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                // Returning the series to the placeholder hides the class frame, but the I/O
                // frames below keep their current visibility.
                if (xSeriesName.SelectedItem == priceTracker.FirstItem)
                {
                    FrameClass.IsVisible = false;
                    ((ContentView)(FrameClass).Content).Content = null;
                }
                else
                {
                    string FamilyText = xFamily.SelectedItem.ToString();
                    string SubFamilyText = xSubFamily.SelectedItem.ToString();
                    string strSeriesName = xSeriesName.SelectedItem.ToString();
                    if (FamilyText == "DPM")
                    {
                        if (SubFamilyText == "Standard")
                        {
                            FrameClass.IsVisible = true;
                            xClass.ItemsSource = priceTracker.lststrClass;
                            if (xClass.Items.Count > 0)
                            {
                                xClass.SelectedIndex = 0;
                            }
                        }
                    }
                }
            }
        }
        #region COMMON FOR LOADING PRODUCTS
        /// <summary>
        /// this method is used to build the recommnded product and PAS products to empty or null
        /// and will create on each user selection to providing the Updates recommned products 
        /// and Updated PAS products
        /// </summary>
        public void loadProducts()
        {
            //Building the list for recommended products
            List<RecommnedProductModel> newProd = new List<RecommnedProductModel>();
            newProd.Clear();
            // Puts the explore bar in row 0, hides the details frame and collapses row 1 to zero
            // height.
            Grid.SetRow(exploreCounts, 0);
            FrameMCD.IsVisible = false;
            if (Gridmain.RowDefinitions.Count > 1)
            {
                Gridmain.RowDefinitions[1] = new RowDefinition() { Height = new GridLength(0, GridUnitType.Absolute) };
            }
            newProd.Add(new RecommnedProductModel()
            {
                CatalogNumber = "EMSBTSMA1003",
                Features = "Vortex Breaker withou "
            });
            newProd.Add(new RecommnedProductModel()
            {
                CatalogNumber = "EMSBTSMA1004",
                Features = "Vortex Breaker withou "
            });
            newProd.Add(new RecommnedProductModel()
            {
                CatalogNumber = "EMSBTSMA1005",
                Features = "Vortex Breaker withou "
            });

            if (newProd.Count < 2)
            {
                xRecommedProduct.IsVisible = false;
            }
        }
        #endregion
        #region LOAD THE RECOMMENDED DATA
        /// <summary>
        /// This method is used to load the all the basic details of the Product in the Recommended product section
        /// </summary>
        /// <param name="catNo">The catalog with which details needs to fetch</param>
        public void LoadRecommendedData(string catNo, string desc, double mrp, bool isTechSelected, string features)
        {
        }

        private void xClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xClass.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                if (xClass.SelectedItem == priceTracker.FirstItem)
                {
                    ((ContentView)(FrameCommunicationPort).Content).Content = null;
                    ((ContentView)(FramePulseOutput).Content).Content = null;
                    ((ContentView)(FrameAnalogInput).Content).Content = null;
                    ((ContentView)(FrameAnalogOutput).Content).Content = null;
                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                }
                else
                {
                    string FamilyText = xFamily.SelectedItem.ToString();
                    string SubFamilyText = xSubFamily.SelectedItem.ToString();
                    string strSeriesName = xSeriesName.SelectedItem.ToString();
                    string strClass = xClass.SelectedItem.ToString();
                    if (FamilyText == "DPM")
                    {
                        if (SubFamilyText == "Standard")
                        {
                            // Visible I/O frames depend on series and class. PX 500 Value shows
                            // only pulse output; Advance adds analog I/O; Premium adds both analog
                            // and digital I/O. Osprey 100 also always shows the communication
                            // port.
                            if (strSeriesName == "PX 500")
                            {
                                if (strClass == "Value")
                                {
                                    FrameCommunicationPort.IsVisible = false;
                                    FramePulseOutput.IsVisible = true;
                                    FrameAnalogInput.IsVisible = false;
                                    FrameAnalogOutput.IsVisible = false;
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FramePulseOutput).Content).Content = null;
                                    xPulseOutput.ItemsSource = priceTracker.lststrPulseOutput;
                                    if (xPulseOutput.Items.Count > 0)
                                    {
                                        xPulseOutput.SelectedIndex = 0;
                                    }
                                }
                                if (strClass == "Advance")
                                {
                                    FrameCommunicationPort.IsVisible = false;
                                    FramePulseOutput.IsVisible = false;
                                    FrameAnalogInput.IsVisible = true;
                                    FrameAnalogOutput.IsVisible = true;
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FrameAnalogInput).Content).Content = null;
                                    ((ContentView)(FrameAnalogOutput).Content).Content = null;
                                    xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
                                    if (xAnalogInput.Items.Count > 0)
                                    {
                                        xAnalogInput.SelectedIndex = 0;
                                    }
                                    xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
                                    if (xAnalogOutput.Items.Count > 0)
                                    {
                                        xAnalogOutput.SelectedIndex = 0;
                                    }
                                }
                                if (strClass == "Premium")
                                {
                                    FrameCommunicationPort.IsVisible = false;
                                    FramePulseOutput.IsVisible = false;
                                    FrameAnalogInput.IsVisible = true;
                                    FrameAnalogOutput.IsVisible = true;
                                    FrameDigitalInput.IsVisible = true;
                                    FrameDigitalOutput.IsVisible = true;
                                    ((ContentView)(FrameAnalogInput).Content).Content = null;
                                    ((ContentView)(FrameAnalogOutput).Content).Content = null;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                    xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
                                    if (xAnalogInput.Items.Count > 0)
                                    {
                                        xAnalogInput.SelectedIndex = 0;
                                    }
                                    xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
                                    if (xAnalogOutput.Items.Count > 0)
                                    {
                                        xAnalogOutput.SelectedIndex = 0;
                                    }
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                            if (strSeriesName == "Osprey 100")
                            {
                                if (strClass == "Value")
                                {
                                    FrameCommunicationPort.IsVisible = true;
                                    FramePulseOutput.IsVisible = true;
                                    FrameAnalogInput.IsVisible = false;
                                    FrameAnalogOutput.IsVisible = false;
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FrameCommunicationPort).Content).Content = null;
                                    ((ContentView)(FramePulseOutput).Content).Content = null;
                                    xCommunicationPort.ItemsSource = priceTracker.lststrCommPortCount;
                                    if (xCommunicationPort.Items.Count > 0)
                                    {
                                        xCommunicationPort.SelectedIndex = 0;
                                    }
                                    xPulseOutput.ItemsSource = priceTracker.lststrPulseOutput;
                                    if (xPulseOutput.Items.Count > 0)
                                    {
                                        xPulseOutput.SelectedIndex = 0;
                                    }
                                }
                                if (strClass == "Advance")
                                {
                                    FrameCommunicationPort.IsVisible = true;
                                    FramePulseOutput.IsVisible = false;
                                    FrameAnalogInput.IsVisible = true;
                                    FrameAnalogOutput.IsVisible = true;
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FrameCommunicationPort).Content).Content = null;
                                    ((ContentView)(FrameAnalogInput).Content).Content = null;
                                    ((ContentView)(FrameAnalogOutput).Content).Content = null;
                                    xCommunicationPort.ItemsSource = priceTracker.lststrCommPortCount;
                                    if (xCommunicationPort.Items.Count > 0)
                                    {
                                        xCommunicationPort.SelectedIndex = 0;
                                    }
                                    xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
                                    if (xAnalogInput.Items.Count > 0)
                                    {
                                        xAnalogInput.SelectedIndex = 0;
                                    }
                                    xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
                                    if (xAnalogOutput.Items.Count > 0)
                                    {
                                        xAnalogOutput.SelectedIndex = 0;
                                    }
                                }
                                if (strClass == "Premium")
                                {
                                    FrameCommunicationPort.IsVisible = true;
                                    FramePulseOutput.IsVisible = false;
                                    FrameAnalogInput.IsVisible = true;
                                    FrameAnalogOutput.IsVisible = true;
                                    FrameDigitalInput.IsVisible = true;
                                    FrameDigitalOutput.IsVisible = true;
                                    ((ContentView)(FrameCommunicationPort).Content).Content = null;
                                    ((ContentView)(FrameAnalogInput).Content).Content = null;
                                    ((ContentView)(FrameAnalogOutput).Content).Content = null;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                    xCommunicationPort.ItemsSource = priceTracker.lststrCommPortCount;
                                    if (xCommunicationPort.Items.Count > 0)
                                    {
                                        xCommunicationPort.SelectedIndex = 0;
                                    }
                                    xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
                                    if (xAnalogInput.Items.Count > 0)
                                    {
                                        xAnalogInput.SelectedIndex = 0;
                                    }
                                    xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
                                    if (xAnalogOutput.Items.Count > 0)
                                    {
                                        xAnalogOutput.SelectedIndex = 0;
                                    }
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void xCommunicationPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xCommunicationPort.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                // Visibility is captured before any frame changes, so each block below depends on
                // the state at entry, not on changes made earlier in this call.
                bool pulseOutputVisible = FramePulseOutput.IsVisible;
                bool analogInputVisible = FrameAnalogInput.IsVisible;
                bool analogOutputVisible = FrameAnalogOutput.IsVisible;
                bool digitalInputVisible = FrameDigitalInput.IsVisible;
                bool digitalOutputVisible = FrameDigitalOutput.IsVisible;
                if (pulseOutputVisible)
                {
                    if (xCommunicationPort.SelectedItem == priceTracker.FirstItem)
                    {
                        FramePulseOutput.IsVisible = false;
                        ((ContentView)(FramePulseOutput).Content).Content = null;
                    }
                    else
                    {
                        string FamilyText = xFamily.SelectedItem.ToString();
                        string SubFamilyText = xSubFamily.SelectedItem.ToString();
                        string strSeriesName = xSeriesName.SelectedItem.ToString();
                        string strCommPort = xCommunicationPort.SelectedItem.ToString();
                        if (FamilyText == "DPM")
                        {
                            if (SubFamilyText == "Standard")
                            {
                                // Outside Osprey 100, a non-placeholder port leaves these frames
                                // unchanged.
                                if (strSeriesName == "Osprey 100")
                                {
                                    FramePulseOutput.IsVisible = true;
                                    xPulseOutput.ItemsSource = priceTracker.lststrPulseOutput;
                                    if (xPulseOutput.Items.Count > 0)
                                    {
                                        xPulseOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                if (analogInputVisible)
                {
                    if (xCommunicationPort.SelectedItem == priceTracker.FirstItem)
                    {
                        FrameAnalogInput.IsVisible = false;
                        ((ContentView)(FrameAnalogInput).Content).Content = null;
                    }
                    else
                    {
                        string FamilyText = xFamily.SelectedItem.ToString();
                        string SubFamilyText = xSubFamily.SelectedItem.ToString();
                        string strSeriesName = xSeriesName.SelectedItem.ToString();
                        string strCommPort = xCommunicationPort.SelectedItem.ToString();
                        if (FamilyText == "DPM")
                        {
                            if (SubFamilyText == "Standard")
                            {
                                if (strSeriesName == "Osprey 100")
                                {
                                    FrameAnalogInput.IsVisible = true;
                                    xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
                                    if (xAnalogInput.Items.Count > 0)
                                    {
                                        xAnalogInput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                if (analogOutputVisible)
                {
                    if (xCommunicationPort.SelectedItem == priceTracker.FirstItem)
                    {
                        FrameAnalogOutput.IsVisible = false;
                        ((ContentView)(FrameAnalogOutput).Content).Content = null;
                    }
                    else
                    {
                        string FamilyText = xFamily.SelectedItem.ToString();
                        string SubFamilyText = xSubFamily.SelectedItem.ToString();
                        string strSeriesName = xSeriesName.SelectedItem.ToString();
                        string strCommPort = xCommunicationPort.SelectedItem.ToString();
                        if (FamilyText == "DPM")
                        {
                            if (SubFamilyText == "Standard")
                            {
                                if (strSeriesName == "Osprey 100")
                                {
                                    FrameAnalogOutput.IsVisible = true;
                                    xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
                                    if (xAnalogOutput.Items.Count > 0)
                                    {
                                        xAnalogOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                if (digitalInputVisible)
                {
                    if (xCommunicationPort.SelectedItem == priceTracker.FirstItem)
                    {
                        FrameDigitalInput.IsVisible = false;
                        ((ContentView)(FrameDigitalInput).Content).Content = null;
                    }
                    else
                    {
                        string FamilyText = xFamily.SelectedItem.ToString();
                        string SubFamilyText = xSubFamily.SelectedItem.ToString();
                        string strSeriesName = xSeriesName.SelectedItem.ToString();
                        string strCommPort = xCommunicationPort.SelectedItem.ToString();
                        if (FamilyText == "DPM")
                        {
                            if (SubFamilyText == "Standard")
                            {
                                if (strSeriesName == "Osprey 100")
                                {
                                    FrameDigitalInput.IsVisible = true;
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                if (digitalOutputVisible)
                {
                    if (xCommunicationPort.SelectedItem == priceTracker.FirstItem)
                    {
                        FrameDigitalOutput.IsVisible = false;
                        ((ContentView)(FrameDigitalOutput).Content).Content = null;
                    }
                    else
                    {
                        string FamilyText = xFamily.SelectedItem.ToString();
                        string SubFamilyText = xSubFamily.SelectedItem.ToString();
                        string strSeriesName = xSeriesName.SelectedItem.ToString();
                        string strCommPort = xCommunicationPort.SelectedItem.ToString();
                        if (FamilyText == "DPM")
                        {
                            if (SubFamilyText == "Standard")
                            {
                                if (strSeriesName == "Osprey 100")
                                {
                                    FrameDigitalOutput.IsVisible = true;
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                loadProducts();
            }
        }

        private void xPulseOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xPulseOutput.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                if (xPulseOutput.SelectedItem == priceTracker.FirstItem)
                {
                    FrameAnalogInput.IsVisible = false;
                    FrameAnalogOutput.IsVisible = false;
                    FrameDigitalInput.IsVisible = false;
                    FrameDigitalOutput.IsVisible = false;
                    ((ContentView)(FrameAnalogInput).Content).Content = null;
                    ((ContentView)(FrameAnalogOutput).Content).Content = null;
                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                }
                else
                {
                    string FamilyText = xFamily.SelectedItem.ToString();
                    string SubFamilyText = xSubFamily.SelectedItem.ToString();
                    string strSeriesName = xSeriesName.SelectedItem.ToString();
                    string strClass = xClass.SelectedItem.ToString();
                    string strPO = xPulseOutput.SelectedItem.ToString();
                    if (FamilyText == "DPM")
                    {
                        if (SubFamilyText == "Standard")
                        {
                            // For PX 500, only the Value class reveals the analog and digital
                            // pickers on a pulse-output choice.
                            if (strSeriesName == "PX 500")
                            {
                                if (strClass == "Value")
                                {
                                    FrameAnalogInput.IsVisible = true;
                                    FrameAnalogOutput.IsVisible = true;
                                    FrameDigitalInput.IsVisible = true;
                                    FrameDigitalOutput.IsVisible = true;
                                    xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
                                    if (xAnalogInput.Items.Count > 0)
                                    {
                                        xAnalogInput.SelectedIndex = 0;
                                    }
                                    xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
                                    if (xAnalogOutput.Items.Count > 0)
                                    {
                                        xAnalogOutput.SelectedIndex = 0;
                                    }
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                            // For Osprey 100, any non-placeholder pulse output reveals all four
                            // I/O pickers, whatever the class.
                            if (strSeriesName == "Osprey 100")
                            {
                                FrameAnalogInput.IsVisible = true;
                                FrameAnalogOutput.IsVisible = true;
                                FrameDigitalInput.IsVisible = true;
                                FrameDigitalOutput.IsVisible = true;
                                xAnalogInput.ItemsSource = priceTracker.lststrAnalogInput;
                                if (xAnalogInput.Items.Count > 0)
                                {
                                    xAnalogInput.SelectedIndex = 0;
                                }
                                xAnalogOutput.ItemsSource = priceTracker.lststrAnalogOutput;
                                if (xAnalogOutput.Items.Count > 0)
                                {
                                    xAnalogOutput.SelectedIndex = 0;
                                }
                                xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                if (xDigitalInput.Items.Count > 0)
                                {
                                    xDigitalInput.SelectedIndex = 0;
                                }
                                xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                if (xDigitalOutput.Items.Count > 0)
                                {
                                    xDigitalOutput.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                }
                loadProducts();
            }
        }

        private void xAnalogInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xAnalogInput.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                if (xAnalogInput.SelectedItem == priceTracker.FirstItem)
                {
                    FrameDigitalInput.IsVisible = false;
                    FrameDigitalOutput.IsVisible = false;
                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                }
                else
                {
                    string FamilyText = xFamily.SelectedItem.ToString();
                    string SubFamilyText = xSubFamily.SelectedItem.ToString();
                    string strSeriesName = xSeriesName.SelectedItem.ToString();
                    string strClass = xClass.SelectedItem.ToString();
                    string strAI = xAnalogInput.SelectedItem.ToString();
                    if (FamilyText == "DPM")
                    {
                        if (SubFamilyText == "Standard")
                        {
                            if (strSeriesName == "PX 500")
                            {
                                // The Advance class never shows digital I/O, even after an analog
                                // choice.
                                if (strClass == "Advance")
                                {
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                }
                                if (strClass == "Premium")
                                {
                                    FrameDigitalInput.IsVisible = true;
                                    FrameDigitalOutput.IsVisible = true;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                            if (strSeriesName == "Osprey 100")
                            {
                                if (strClass == "Advance")
                                {
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                }
                                if (strClass == "Premium")
                                {
                                    FrameDigitalInput.IsVisible = true;
                                    FrameDigitalOutput.IsVisible = true;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                loadProducts();
            }
        }

        private void xAnalogOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xAnalogOutput.SelectedIndex == -1)
            {
                return;
            }
            else
            {
                if (xAnalogOutput.SelectedItem == priceTracker.FirstItem)
                {
                    FrameDigitalInput.IsVisible = false;
                    FrameDigitalOutput.IsVisible = false;
                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                }
                else
                {
                    string FamilyText = xFamily.SelectedItem.ToString();
                    string SubFamilyText = xSubFamily.SelectedItem.ToString();
                    string strSeriesName = xSeriesName.SelectedItem.ToString();
                    string strClass = xClass.SelectedItem.ToString();
                    string strAI = xAnalogInput.SelectedItem.ToString();
                    string strAO = xAnalogOutput.SelectedItem.ToString();
                    if (FamilyText == "DPM")
                    {
                        if (SubFamilyText == "Standard")
                        {
                            if (strSeriesName == "PX 500")
                            {
                                if (strClass == "Advance")
                                {
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                }
                                if (strClass == "Premium")
                                {
                                    FrameDigitalInput.IsVisible = true;
                                    FrameDigitalOutput.IsVisible = true;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                            if (strSeriesName == "Osprey 100")
                            {
                                if (strClass == "Advance")
                                {
                                    FrameDigitalInput.IsVisible = false;
                                    FrameDigitalOutput.IsVisible = false;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                }
                                if (strClass == "Premium")
                                {
                                    FrameDigitalInput.IsVisible = true;
                                    FrameDigitalOutput.IsVisible = true;
                                    ((ContentView)(FrameDigitalInput).Content).Content = null;
                                    ((ContentView)(FrameDigitalOutput).Content).Content = null;
                                    xDigitalInput.ItemsSource = priceTracker.lststrDigitalInput;
                                    if (xDigitalInput.Items.Count > 0)
                                    {
                                        xDigitalInput.SelectedIndex = 0;
                                    }
                                    xDigitalOutput.ItemsSource = priceTracker.lststrDigitalOutput;
                                    if (xDigitalOutput.Items.Count > 0)
                                    {
                                        xDigitalOutput.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                loadProducts();
            }
        }

        private void xDigitalInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadProducts();
        }

        private void xDigitalOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadProducts();
        }
        #endregion

        #region EXPLORE PRODUCTS FUNCTIONALITY
        //stack Tap Gesture for List Of Products
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            JetPriceHelper jetPriceHelper = JetPriceHelper.Instance;

            // Every picker must have a selection, since ToString is called on each SelectedItem,
            // including pickers hidden by other choices.
            string FamilyText = xFamily.SelectedItem.ToString();
            string SubFamilyText = xSubFamily.SelectedItem.ToString();
            string DisplayText = xDisplay.SelectedItem.ToString();
            string SeriesNameText = xSeriesName.SelectedItem.ToString();
            string ClassText = xClass.SelectedItem.ToString();
            string CommPortText = xCommunicationPort.SelectedItem.ToString();
            string PulseOPText = xPulseOutput.SelectedItem.ToString();
            string AnalogIPText = xAnalogInput.SelectedItem.ToString();
            string AnalogOPText = xAnalogOutput.SelectedItem.ToString();
            string DigitalIPText = xDigitalInput.SelectedItem.ToString();
            string DigitalOPText = xDigitalOutput.SelectedItem.ToString();

            // For example, this builds "DPM, Standard, PX 500, Value, PO: x Model". Placeholder
            // entries are skipped, and != here compares string values.
            string SelectionString = $"{FamilyText}";

            if (xFamily.SelectedItem.ToString() == "DPM")
            {
                if (SubFamilyText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, {SubFamilyText}";

                }
                if (DisplayText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, {DisplayText}";
                }
                if (SeriesNameText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, {SeriesNameText}";
                }
                if (ClassText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, {ClassText}";
                }
                if (CommPortText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, {CommPortText}";
                }
                if (PulseOPText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, PO: {PulseOPText}";
                }
                if (AnalogIPText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, AI: {AnalogIPText}";
                }
                if (AnalogOPText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, AO: {AnalogOPText}";
                }
                if (DigitalIPText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, DI: {DigitalIPText}";
                }
                if (DigitalOPText != priceTracker.FirstItem)
                {
                    SelectionString = $"{SelectionString}, DO: {DigitalOPText}";
                }
            }
            SelectionString += " Model";
            ProductEquationBuilderMethod();
            // The price is formatted as currency with the helper's custom culture, not the device
            // culture.
            lstCount.Text = SelectionString + " MRP: " + priceTracker.strMRP.ToString("C", jetPriceHelper.getCustomCultureInfo);
            AbsoluteLay.IsVisible = true;
            // Prefills the last project the user chose so repeated adds target the same project.
            ProjectSelectEntry.Text = JetApplication.lastProjectName;
            priceTracker.MCDTechpack = "Explore Product";
            ProjectNameList.IsVisible = false;
            // The label reads "Qty: 1" while the stepper keeps its previous value until it
            // changes.
            QuantityLabel.Text = "Qty: 1";
        }
        #endregion


        #region CART ICON
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new View.Cart.Cart());
        }
        #endregion

        #region USING THIS WE HAVE CREATED THE LIST OF MCD, FEATURES AND REC ACCESSORIES
        /// <summary>
        /// This method is used to create the list of MCD, Technical Spec and Recommended Acccesiores
        /// </summary>
        public void LoadRecommendedProdDetails(string FormatType, string ProdName, string catNo, string Desc, string FeatDesc, float MRP, int qty)
        {
            JetPriceHelper jetPriceHelper = JetPriceHelper.Instance;
            // Turns the total into a per-unit price before display, so 5000 for a quantity of 5
            // gives 1000. The caller passes countQty, which only StepperQty_ValueChanged sets.
            MRP = MRP / qty;
            /****MHS MRP Display****/
            var MRPLabel = new Label();

            // Visitors who are not logged in always see "On Request", whatever the price.
            if (!priceTracker.IsLoggedIn)
            {
                MRPLabel.Text = "On Request";
            }
            else
            {
                // This batch-user check for prices below 1000 runs before the frozen-price
                // threshold, so such prices always show an expected rate and never "On Request".
                if (jetPriceHelper.getIsBatchUser == true && MRP < 1000)
                {
                    if (DBHelper.CurrencySign == "INR")
                    {
                        // Worked example for an INR price of 800: 800 * 0.9336 = 746.88, then
                        // 746.88 / 0.6725 ≈ 1110.60, formatted with the custom culture.
                        MRPLabel.Text = $"Expected Rate: {((MRP * 0.9336) / 0.6725).ToString("C", jetPriceHelper.getCustomCultureInfo)}";
                    }
                    else
                    {
                        // Other currencies get only the first factor, so 800 gives 746.88.
                        MRPLabel.Text = $"Expected Rate: {(MRP * 0.9336).ToString("C", jetPriceHelper.getCustomCultureInfo)}";
                    }
                }
                else if (MRP < double.Parse(DBHelper.PREF_FREEZEDPRICE))
                {
                    MRPLabel.Text = "On Request";
                }
                else
                {
                    // This is reached only when the price is at or above PREF_FREEZEDPRICE. The
                    // batch-user flag is read from DBHelper here, not from JetPriceHelper as in
                    // the first branch.
                    if (DBHelper.PREF_IsJETBatchUser)
                    {
                        if (DBHelper.CurrencySign == "INR")
                        {
                            MRPLabel.Text = $"Expected Rate: {((MRP * 0.9336) / 0.6725).ToString("C", jetPriceHelper.getCustomCultureInfo)}";
                        }
                        else
                        {
                            MRPLabel.Text = $"Expected Rate: {(MRP * 0.9336).ToString("C", jetPriceHelper.getCustomCultureInfo)}";
                        }
                    }
                    else
                    {
                        MRPLabel.Text = MRP.ToString("C", jetPriceHelper.getCustomCultureInfo);
                    }
                }
            }
        }
        #endregion
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ProjectSelectEntry.Text))
            {
                ProjectNameList.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                ProjectSelectEntry.Focus();
            }
            else
            {
                ProjectNameList.IsVisible = true;
                errorProjectSelectEntry.IsVisible = false;
                // A null section text stops here, so the section list stays as it is.
                if (SelectSectionEntry.Text == null)
                {
                    return;
                }

                SectionNameList.IsVisible = true;
                ProjectNameList.IsVisible = true;
            }
        }

        #region LIST OF PROJECT NAMES TAP
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as ProjectDetails;
            if (selectedItem == null)
                return;

            // Update the UI or perform actions based on the selected item
            ProjectNameList.IsVisible = false;
            ProjectSelectEntry.Text = selectedItem.ProjectName;
            // The chosen name is kept on JetApplication so the next explore tap can prefill it.
            JetApplication.lastProjectName = selectedItem.ProjectName;

        }

        #endregion

        #region SELECT SECTION ENTRY TEXT CHANGED
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(SelectSectionEntry.Text))
            {
                SectionNameList.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                SelectSectionEntry.Focus();
            }
            else
            {
                SectionNameList.IsVisible = true;
                errorSelectionSelectEntry.IsVisible = false;
                // Typing a section hides the project list, so only one suggestion list shows at a
                // time.
                ProjectNameList.IsVisible = false;
            }
        }
        #endregion

        #region LIST OF SECTION NAMES TAP
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as SectionDetails;
            if (selectedItem == null)
                return;

            // Update the UI or perform actions based on the selected item
            SectionNameList.IsVisible = false;
            SelectSectionEntry.Text = selectedItem.SectionName;
            // The chosen section is kept on JetApplication for later pages.
            JetApplication.lastSectionName = selectedItem.SectionName;
        }
        #endregion

        #region STEPPER QUANTITY UPDATE BASED ON VALUE CHANGED
        /// <summary>
        /// This is used to update the count of the quantity based on the updated value.
        /// This method has been used to update the equipments Quantity and Accessories Quantity.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            JetPriceHelper jetPriceHelper = JetPriceHelper.Instance;
            // The stepper is bounded from 1 to 199, so the cast yields an integer in that range.
            countQty = (int)e.NewValue;
            QuantityLabel.Text = $"Qty: {(int)e.NewValue}";
            // The MRP label always shows the single-unit strMRP, not a value scaled by quantity.
            xMRP.Text = priceTracker.strMRP.ToString("C", jetPriceHelper.getCustomCultureInfo);
        }
        #endregion

        #region Discount entry text changed event and ok and cancel and Addtocart functionalitt
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                double intDis = Convert.ToDouble(xDiscount.Text);
                // Accepted discounts lie between 0 and 10 inclusive; anything outside disables the
                // Ok button.
                if (intDis < 0 || intDis > 10)
                {
                    errorDiscountLabel.IsVisible = true;
                    btnokayAddtoCart.IsEnabled = false;
                    return;
                }
                else
                {
                    errorDiscountLabel.IsVisible = false;
                    btnokayAddtoCart.IsEnabled = true;
                }
            }
            catch (Exception)
            {
                errorDiscountLabel.IsVisible = true;
                btnokayAddtoCart.IsEnabled = false;
            }
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            // Blank discount text only hides the error label; it does not re-enable the button.
            if (string.IsNullOrWhiteSpace(xDiscount.Text))
            {
                errorDiscountLabel.IsVisible = false;
            }

            JetPriceHelper jetPriceHelper = JetPriceHelper.Instance;
            //Getting the MCD details like Base pump/Motor Product Name, FTS, Battery Pack
            ProductEquationBuilderMethod();
            if (Features.Count == 0)
            {
                LoadRecommendedProdDetails("Main", priceTracker.PumpModelName, priceTracker.PumpCatNo, priceTracker.pumpDescription, RepoManager.decName, (float)priceTracker.strMRP, countQty);
            }
            else
            {
                LoadRecommendedProdDetails("Main", priceTracker.PumpModelName, RepoManager.CatNo, RepoManager.decName, RepoManager.ResultString, (float)priceTracker.strMRP, countQty);
            }
            if (!string.IsNullOrEmpty(RepoManager.CatNoData) && (!RepoManager.CatNoData.Contains("-S")))
            {
                if (Features.Count == 0)
                {
                    LoadRecommendedProdDetails(String.Empty, priceTracker.PumpModelName, priceTracker.PumpCatNo, priceTracker.pumpDescription, RepoManager.decName, (float)priceTracker.strMRP, countQty);
                }
                else
                {
                    LoadRecommendedProdDetails(String.Empty, priceTracker.PumpModelName, RepoManager.CatNo, RepoManager.decName, RepoManager.ResultString, (float)priceTracker.strMRP, countQty);
                }
            }
            DBHelper.AddTimeline(0, 1, ProjectSelectEntry.Text, SelectSectionEntry.Text, 0);

            if (priceTracker.FrameStackLayout != null)
            {
                FrameStackLayout = priceTracker.FrameStackLayout;
            }
            else
            {
                FrameStackLayout = new StackLayout();
            }
            DBHelper.AddTimeline(0, 1, ProjectSelectEntry.Text, SelectSectionEntry.Text, 0);
            string projectname = ProjectSelectEntry.Text;
            string selectedsection = SelectSectionEntry.Text;
            // A blank project or section falls back to the default cart names. The two checks
            // below cover each field on its own, so this combined check sets nothing they would
            // not.
            if (string.IsNullOrWhiteSpace(ProjectSelectEntry.Text) && string.IsNullOrWhiteSpace(SelectSectionEntry.Text))
            {
                projectname = Constants.MyCartText;
                selectedsection = Constants.SectionNameText;
            }
            if (string.IsNullOrWhiteSpace(ProjectSelectEntry.Text))
            {
                projectname = Constants.MyCartText;
            }

            if (string.IsNullOrWhiteSpace(SelectSectionEntry.Text))
            {
                selectedsection = Constants.SectionNameText;
            }


            List<ProjectDetails> ProjectDetailsList = JetApplication.ProjectDetailsList;
            // Catalog numbers containing "-S" use this page's pkId field; all others use the
            // shared Constants.Pk_ID.
            int pump_ids = priceTracker.PumpCatNo.Contains("-S") ? pkId : Constants.Pk_ID;

            List<TechSpec> MCDList1 = MainViewModel.MCDTechFeatList(pump_ids);

            //for clearing data base details
            var H2OIndC = DBHelper.ClearProjectWiseConnection.Table<H2OIndC>().Where(v => v.ProjectNumber == ProjectSelectEntry.Text).ToList();
            if (H2OIndC.Count > 0)
            {
                foreach (var item in H2OIndC)
                {
                    DBHelper.ClearProjectWiseConnection.Delete(item);
                }
            }

            string MCD_and_AFCData = string.Empty;
            foreach (TechSpec tech in MCDList1)
            {
                // Each spec is appended as "\nDescription,Value", so the result starts with a
                // newline. Two specs give "\nA,1\nB,2".
                MCD_and_AFCData = $"{MCD_and_AFCData}\n{tech.Description},{tech.Value}";

            }
            // FirstOrDefault gives 0 when no project has this name. Despite its name, the variable
            // holds a project number.
            int GetSectionNumber = ProjectDetailsList.Where(x => x.ProjectName == ProjectSelectEntry.Text).Select(x => x.ProjectNumber).FirstOrDefault();
            // The number becomes 1 only when the entry text is null; a non-matching non-null name
            // keeps 0.
            if (GetSectionNumber == 0 && ProjectSelectEntry.Text == null)
            {
                GetSectionNumber = 1;
            }
            int SelectSectionEntryORNot = 0;
            // The section name is saved here only when the section text is filled and CatNoData is
            // empty.
            if (!string.IsNullOrEmpty(SelectSectionEntry.Text) && string.IsNullOrEmpty(RepoManager.CatNoData))
            {
                if (SelectSectionEntryORNot == 0)
                {
                    if (priceTracker.FrameStackLayout != null)
                    {
                        DBHelper.SaveSectionName(SelectSectionEntry.Text, Convert.ToInt32(GetSectionNumber), FrameStackLayout.StyleId);
                    }
                    else
                    {
                        DBHelper.SaveSectionName(SelectSectionEntry.Text, Convert.ToInt32(GetSectionNumber), String.Empty);
                    }
                }
                DBHelper.AddTimeline(2, 1, ProjectSelectEntry.Text, SelectSectionEntry.Text, 0);
            }
            // Only the "EMSDPM" and "EMSSDPM" catalog types are saved to the cart; any other
            // catType writes no item.
            int qty = (int)StepperQty.Value;
            if (RepoManager.catType == "EMSDPM")
            {
                // The stored total is strMRP times the stepper quantity. With 1000 and 3 it is
                // 3000.
                DBHelper.SaveComboChartDataEMS(projectname, xFamily.SelectedItem.ToString(), xSubFamily.SelectedItem.ToString(), RepoManager.CatNo, RepoManager.decName,
                    qty, (decimal)priceTracker.strMRP, (decimal)priceTracker.strMRP * qty, Convert.ToInt32(GetSectionNumber), selectedsection,
                    RepoManager.technicNote, RepoManager.CatNoData, false, string.Empty, RepoManager.SimpleNoData, RepoManager.CatNoData, string.Empty, priceTracker.MCDTechpack,
                    RepoManager.ResultString, MCD_and_AFCData, RepoManager.vSDPMCutout);
                string str = "View Only";
                DBHelper.AddTimeline(1, qty, projectname, selectedsection, (decimal)priceTracker.strMRP * qty, RepoManager.CatNoData, priceTracker.MCDTechpack, false, str, String.Empty, true, RepoManager.ResultString);
            }
            else if (RepoManager.catType == "EMSSDPM")
            {
                DBHelper.SaveComboChartDataEMS(projectname, xFamily.SelectedItem.ToString(), xSubFamily.SelectedItem.ToString(), RepoManager.CatNo, RepoManager.decName,
                    qty, (decimal)priceTracker.strMRP, (decimal)priceTracker.strMRP * qty, Convert.ToInt32(GetSectionNumber), selectedsection,
                    RepoManager.technicNote, RepoManager.CatNoData, false, string.Empty, RepoManager.SimpleNoData, RepoManager.CatNoData, string.Empty, priceTracker.MCDTechpack,
                    RepoManager.ResultString, MCD_and_AFCData, RepoManager.vSDPMCutout);
                string str = "View Only";
                DBHelper.AddTimeline(1, qty, projectname, selectedsection, (decimal)priceTracker.strMRP * qty, RepoManager.CatNoData, priceTracker.MCDTechpack, false, str, String.Empty, true, RepoManager.ResultString);

            }

            // The matching count is taken once and reused by both AddTask checks below. It
            // compares the project number, section name and project name together.
            List<DBHelper.CartCount> listCount = DBHelper.ExecuteCartCount() as List<DBHelper.CartCount>;
            //Picker Section Zero Code

            int value = listCount.Where(v => v.ProjectNumber == GetSectionNumber && v.SectionName == selectedsection && v.ProjectName == projectname).Count();
            if (value == 0 && !string.IsNullOrEmpty(ProjectSelectEntry.Text))
            {
                DBHelper.AddTask(projectname, selectedsection, Convert.ToInt32(GetSectionNumber));
            }

            SQLiteConnection conn = new SQLiteConnection(DBHelper.DB_PATH);
            // With no project typed, the default cart project is added and its number is reread
            // from the database. This replaces the number looked up by name earlier.
            if (string.IsNullOrEmpty(ProjectSelectEntry.Text))
            {
                DBHelper.AddProject(Constants.MyCartText);
                GetSectionNumber = conn.Table<DBHelper.ProjectDetails>().Where(V => V.ProjectName == Constants.MyCartText).Select(x => x.ProjectNumber).FirstOrDefault();

                DBHelper.ProjectNameData = Constants.MyCartText;
                DBHelper.PickerSectionData = SelectSectionEntry.Text;
                JetApplication.lastProjectNumber = Convert.ToInt32(GetSectionNumber);

                if (SelectSectionEntryORNot == 0)
                {
                    DBHelper.SaveSectionName(Constants.SectionNameText, Convert.ToInt32(GetSectionNumber), String.Empty);
                }
                // The section entry is overwritten with the cart text, so the empty-section block
                // below is skipped for this path.
                SelectSectionEntry.Text = Constants.MyCartText;
            }

            if (value == 0 && string.IsNullOrEmpty(ProjectSelectEntry.Text))
            {
                DBHelper.AddTask(projectname, selectedsection, Convert.ToInt32(GetSectionNumber));
            }

            List<DBHelper.SectionDetails> parentSectionList = DBHelper.PickerSectionName;
            // When only the section is empty, the default section is saved under the typed
            // project's number.
            if (string.IsNullOrEmpty(SelectSectionEntry.Text))
            {
                if (!string.IsNullOrEmpty(ProjectSelectEntry.Text))
                {
                    GetSectionNumber = conn.Table<DBHelper.ProjectDetails>().Where(V => V.ProjectName == ProjectSelectEntry.Text).Select(x => x.ProjectNumber).FirstOrDefault();


                    if (SelectSectionEntryORNot == 0)
                    {
                        if (priceTracker.FrameStackLayout != null)
                        {
                            DBHelper.SaveSectionName(Constants.SectionNameText, Convert.ToInt32(GetSectionNumber), FrameStackLayout.StyleId);
                        }
                        else
                        {
                            DBHelper.SaveSectionName(Constants.SectionNameText, Convert.ToInt32(GetSectionNumber), String.Empty);
                        }

                    }
                    DBHelper.AddTimeline(2, 1, ProjectSelectEntry.Text, Constants.SectionNameText, 0);

                }
            }
            // The cart page is pushed after all database writes; the popup is not hidden here.
            Navigation.PushAsync(new CyleRa.View.Cart.Cart());

        }
        #endregion

        #region Cancel Button Logic
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            //For Cancel just currently making visible false
            AbsoluteLay.IsVisible = false;
        }

        #endregion

        #region this method has been used to build the Features and Recommended accessories
        /// <summary>
        /// Recomputes the price for the current family selection and stores it in the shared
        /// PriceTrackerStatus singleton, so it must run before anything reads strMRP.
        /// </summary>
        public void ProductEquationBuilderMethod()
        {
            priceTracker = PriceTrackerStatus.GetInstance();
            // strrec must start at 0 because the branch below only adds to it; a value left from
            // an earlier call would be carried into strMRP.
            priceTracker.strrec = 0;
            if (xFamily.SelectedItem.ToString() == "DPM")
            {
                // catType picks which SaveComboChartDataEMS branch runs in
                // btnokayAddtoCart_Clicked.
                RepoManager.catType = "EMSDPM";
                Services.EMS.DPM.DPM.EMSDPM EMSDPMobj = new Services.EMS.DPM.DPM.EMSDPM();
                EMSDPMobj.EMSDPMResult();


            }
            else if (xFamily.SelectedItem.ToString() == "Sanipor DPM" || xFamily.SelectedItem.ToString() == "Sanchek DPM" || xFamily.SelectedItem.ToString() == "Sani DPM" || xFamily.SelectedItem.ToString() == "Tetra DPM")
            {
                DataSet dsrecprod = new DataSet();
                // Only tables 0, 1, 2, 4 and 5 of the result are read below. Table 0 must hold at
                // least one row, otherwise Rows[0] throws.
                dsrecprod = RepoManager.PriceListCutOutBuilder(1, 0, 0, 1 * 1, 0, 0, false);
                string vmodel = "EMSS DPM";

                // "Tetra DPM" keeps its own name as the model prefix, and the other three families
                // share "EMSS DPM".
                if (xFamily.SelectedItem.ToString() == "Tetra DPM")
                {
                    vmodel = xFamily.SelectedItem.ToString();
                }
                string prodoutput = vmodel + ",";
                string prodoutput1 = vmodel + ",";
                string prodoutput2 = vmodel + ",";
                string prodoutput3 = vmodel + ",";
                string prodoutput4 = vmodel + ",";
                string finaloutput = "x";
                double bodyle = 0, mcdle = 0, FTSle = 0, acc1 = 0, acc2 = 0;
                // A DBNull Drive or Motor counts as 0. For example, Drive 1200.4 and Motor 799.7
                // sum to 2000.1, which rounds to 2000.
                bodyle = Math.Round((dsrecprod.Tables[0].Rows[0]["Drive"] != DBNull.Value ? Convert.ToDouble(dsrecprod.Tables[0].Rows[0]["Drive"]) : 0) + (dsrecprod.Tables[0].Rows[0]["Motor"] != DBNull.Value ? Convert.ToDouble(dsrecprod.Tables[0].Rows[0]["Motor"]) : 0));
                // Builds "DriveCat,MotorCat", with an empty string for any DBNull part, e.g. "A,"
                // when the motor catalog is missing.
                finaloutput = ((dsrecprod.Tables[0].Rows[0]["DriveCat"] != DBNull.Value ? Convert.ToString(dsrecprod.Tables[0].Rows[0]["DriveCat"]) : "") + "," + ((dsrecprod.Tables[0].Rows[0]["MotorCat"] != DBNull.Value ? Convert.ToString(dsrecprod.Tables[0].Rows[0]["MotorCat"]) : "")));
                // Extra-cost tables may be empty, and then their contribution stays 0. Each value
                // is rounded to a whole number before it is added.
                if (dsrecprod.Tables[1].Rows.Count > 0)
                {
                    mcdle = Math.Round(dsrecprod.Tables[1].Rows[0]["extra_cost"] != DBNull.Value ? Convert.ToDouble(dsrecprod.Tables[1].Rows[0]["extra_cost"]) : 0);

                }

                if (dsrecprod.Tables[2].Rows.Count > 0)
                {
                    FTSle = Math.Round(dsrecprod.Tables[2].Rows[0]["extra_cost"] != DBNull.Value ? Convert.ToDouble(dsrecprod.Tables[2].Rows[0]["extra_cost"]) : 0);

                }
                if (dsrecprod.Tables[4].Rows.Count > 0)
                {
                    acc1 = Math.Round(dsrecprod.Tables[4].Rows[0]["extra_cost"] != DBNull.Value ? Convert.ToDouble(dsrecprod.Tables[4].Rows[0]["extra_cost"]) : 0);

                }
                if (dsrecprod.Tables[5].Rows.Count > 0)
                {
                    acc2 = Math.Round(dsrecprod.Tables[5].Rows[0]["extra_cost"] != DBNull.Value ? Convert.ToDouble(dsrecprod.Tables[5].Rows[0]["extra_cost"]) : 0);

                }


                prodoutput = prodoutput + "Pump,LE,";
                prodoutput1 = prodoutput1 + "Drive,";
                prodoutput2 = prodoutput2 + "Motor,";
                prodoutput2 = prodoutput2 + "flow_regulator_present,";
                prodoutput = prodoutput + "Features,LE,";
                prodoutput = prodoutput + "Recommended,LE,";
                prodoutput = prodoutput + "Recommended1,LE,";
                prodoutput = prodoutput + "Cat No";

                // Writes a fixed, comma-separated block of header and value lines. The readers of
                // savetemp depend on its line order, so the order of the segments must not change.
                DBHelper.savetemp(prodoutput + "\n" + vmodel + ((dsrecprod.Tables[0].Rows[0]["Drive"] != DBNull.Value ? Convert.ToString(dsrecprod.Tables[0].Rows[0]["Drive"]) : "0") + ",0,0," + "\n" + prodoutput1 + "\n" + (dsrecprod.Tables[0].Rows[0]["Drive"] != DBNull.Value ? Convert.ToString(dsrecprod.Tables[0].Rows[0]["Drive"]) : "0") + "," + (dsrecprod.Tables[0].Rows[0]["LoadEquivalence"] != DBNull.Value ? Convert.ToString(dsrecprod.Tables[0].Rows[0]["LoadEquivalence"]) : "0") + ",\n" + prodoutput2 + "\n0,0," + "\n" + prodoutput3 + "\n" + "0,0," + "\n" + prodoutput4 + "\n" + "0,0," + "\n" + finaloutput));
                priceTracker.strMRP = bodyle;
                priceTracker.strrec = priceTracker.strrec + bodyle;

                // Only positive extras are added; a zero or negative extra cost leaves both totals
                // unchanged.
                if (mcdle > 0)
                {
                    priceTracker.strMRP = priceTracker.strMRP + mcdle;
                    priceTracker.strrec = priceTracker.strrec + mcdle;
                }
                if (FTSle > 0)
                {
                    priceTracker.strMRP = priceTracker.strMRP + FTSle;
                    priceTracker.strrec = priceTracker.strrec + FTSle;
                }
                if (acc1 > 0)
                {
                    priceTracker.strMRP = priceTracker.strMRP + acc1;
                    priceTracker.strrec = priceTracker.strrec + acc1;
                }
                if (acc2 > 0)
                {
                    priceTracker.strMRP = priceTracker.strMRP + acc2;
                    priceTracker.strrec = priceTracker.strrec + acc2;
                }
                // strrec is reset to 0 at entry and collects the same parts as strMRP. Adding it
                // here therefore doubles the sum: body 2000 plus one extra of 150 gives 2150, and
                // strMRP ends at 4300.
                priceTracker.strMRP = priceTracker.strMRP + priceTracker.strrec;

            }




            /* for accessories start*/

            if (RepoManager.CatNoData != null)
            {

                // Runs for every family, including "DPM", whenever CatNoData is not null.
                RepoManager.NonTechnicSub2();
            }


            /* for accessories end*/
        }
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            ProjectNameList = BuildNameList(ProjectNameList_ItemTapped, new DataTemplate(LoadProjectNameTemplate));

            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            SectionNameList = BuildNameList(SectionNameList_ItemTapped, new DataTemplate(LoadSectionNameTemplate));


}
