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
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.EMS.DPM
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DPMPricingAppView : ContentPage
    {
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

        #region PAGE ELEMENTS
        private Grid Gridmain;
        private StackLayout mainStack;
        private Picker xFamily;
        private Frame FrameSubFamily;
        private Picker xSubFamily;
        private Frame FrameDisplay;
        private Picker xDisplay;
        private Frame FrameSeriesName;
        private Picker xSeriesName;
        private Frame FrameClass;
        private Picker xClass;
        private Frame FrameCommunicationPort;
        private Picker xCommunicationPort;
        private Frame FramePulseOutput;
        private Picker xPulseOutput;
        private Frame FrameAnalogInput;
        private Picker xAnalogInput;
        private Frame FrameAnalogOutput;
        private Picker xAnalogOutput;
        private Frame FrameDigitalInput;
        private Picker xDigitalInput;
        private Frame FrameDigitalOutput;
        private Picker xDigitalOutput;
        private Frame xRecommedProduct;
        private Frame FrameMCD;
        private Label xCATNO;
        private Label xDescription;
        private Label xMRP;
        private Label xFeatures;
        private StackLayout StackSubmit;
        private Frame exploreCounts;
        private Label lstCount;
        private Label LabelText;
        private AbsoluteLayout AbsoluteLay;
        private Frame FramePopup;
        private Entry ProjectSelectEntry;
        private Label errorProjectSelectEntry;
        private ListView ProjectNameList;
        private Entry SelectSectionEntry;
        private Label errorSelectionSelectEntry;
        private ListView SectionNameList;
        private Label QuantityLabel;
        private Stepper StepperQty;
        private Entry xDiscount;
        private Label errorDiscountLabel;
        private Button btnokayAddtoCart;
        private Button btnCancel;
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
                    FrameCommunicationPort.IsVisible = false;
                    FramePulseOutput.IsVisible = false;
                    FrameAnalogInput.IsVisible = false;
                    FrameAnalogOutput.IsVisible = false;
                    FrameDigitalInput.IsVisible = false;
                    FrameDigitalOutput.IsVisible = false;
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
            if (RepoManager.catType == "EMSDPM")
            {
                // The stored total is strMRP times itemQuantity. With 1000 and 3 it is 3000, while
                // the stepper value is held separately in countQty.
                DBHelper.SaveComboChartDataEMS(projectname, xFamily.SelectedItem.ToString(), xSubFamily.SelectedItem.ToString(), RepoManager.CatNo, RepoManager.decName,
                    priceTracker.itemQuantity, (decimal)priceTracker.strMRP, (decimal)priceTracker.strMRP * priceTracker.itemQuantity, Convert.ToInt32(GetSectionNumber), selectedsection,
                    RepoManager.technicNote, RepoManager.CatNoData, false, string.Empty, RepoManager.SimpleNoData, RepoManager.CatNoData, string.Empty, priceTracker.MCDTechpack,
                    RepoManager.ResultString, MCD_and_AFCData, RepoManager.vSDPMCutout);
                string str = "View Only";
                DBHelper.AddTimeline(1, priceTracker.itemQuantity, projectname, selectedsection, (decimal)priceTracker.strMRP * priceTracker.itemQuantity, RepoManager.CatNoData, priceTracker.MCDTechpack, false, str, String.Empty, true, RepoManager.ResultString);
            }
            else if (RepoManager.catType == "EMSSDPM")
            {
                DBHelper.SaveComboChartDataEMS(projectname, xFamily.SelectedItem.ToString(), xSubFamily.SelectedItem.ToString(), RepoManager.CatNo, RepoManager.decName,
                    priceTracker.itemQuantity, (decimal)priceTracker.strMRP, (decimal)priceTracker.strMRP * priceTracker.itemQuantity, Convert.ToInt32(GetSectionNumber), selectedsection,
                    RepoManager.technicNote, RepoManager.CatNoData, false, string.Empty, RepoManager.SimpleNoData, RepoManager.CatNoData, string.Empty, priceTracker.MCDTechpack,
                    RepoManager.ResultString, MCD_and_AFCData, RepoManager.vSDPMCutout);
                string str = "View Only";
                DBHelper.AddTimeline(1, priceTracker.itemQuantity, projectname, selectedsection, (decimal)priceTracker.strMRP * priceTracker.itemQuantity, RepoManager.CatNoData, priceTracker.MCDTechpack, false, str, String.Empty, true, RepoManager.ResultString);

            }

            // The matching count is taken once and reused by both AddTask checks below. It
            // compares the project number, section name and project name together.
            List<DBHelper.CartCount> listCount = DBHelper.ExecuteCartCount() as List<DBHelper.CartCount>;
            //Picker Section Zero Code

            int value = listCount.Where(v => v.ProjectNumber == GetSectionNumber && v.SectionName == selectedsection && v.ProjectName == projectname).Count();
            if (value == 0)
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

            if (value == 0)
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
        #endregion

        #region PAGE LAYOUT
        /// <summary>
        /// Builds the selection pickers, the product details, the explore bar and the add to cart popup.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "DPM";

            var cartIcon = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0,
            };
            cartIcon.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartIcon);

            double smallFont = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumFont = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            Color darkBlue = Color.FromHex("#003F72");
            Color lightBlue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");

            //Selection pickers
            xFamily = new Picker();
            xSubFamily = new Picker();
            xDisplay = new Picker();
            xSeriesName = new Picker();
            xClass = new Picker();
            xCommunicationPort = new Picker();
            xPulseOutput = new Picker();
            xAnalogInput = new Picker();
            xAnalogOutput = new Picker();
            xDigitalInput = new Picker();
            xDigitalOutput = new Picker();

            xFamily.SetBinding(Picker.ItemsSourceProperty, "lststrFamily");
            var familyFrame = BuildPickerFrame("Family", xFamily, "Select Family", xFamily_SelectedIndexChanged, true, false);
            xFamily.SetBinding(Picker.SelectedItemProperty, "FirstItem");
            FrameSubFamily = BuildPickerFrame("Sub Family", xSubFamily, "Select Sub Family", xSubFamily_SelectedIndexChanged, false, false);
            FrameDisplay = BuildPickerFrame("Display", xDisplay, "Select Display", xDisplay_SelectedIndexChanged, false, true);
            FrameSeriesName = BuildPickerFrame("Series Name", xSeriesName, "Select Series Name", xSeriesName_SelectedIndexChanged, false, true);
            FrameClass = BuildPickerFrame("Class", xClass, "Select Class", xClass_SelectedIndexChanged, false, true);
            FrameCommunicationPort = BuildPickerFrame("Communication Port", xCommunicationPort, "Select Communication Port", xCommunicationPort_SelectedIndexChanged, false, true);
            FramePulseOutput = BuildPickerFrame("Pulse Output", xPulseOutput, "Select Pulse Output", xPulseOutput_SelectedIndexChanged, false, true);
            FrameAnalogInput = BuildPickerFrame("Analog Input", xAnalogInput, "Select Analog Input", xAnalogInput_SelectedIndexChanged, false, true);
            FrameAnalogOutput = BuildPickerFrame("Analog Output", xAnalogOutput, "Select Analog Output", xAnalogOutput_SelectedIndexChanged, false, true);
            FrameDigitalInput = BuildPickerFrame("Digital Input", xDigitalInput, "Select Digital Input", xDigitalInput_SelectedIndexChanged, false, true);
            FrameDigitalOutput = BuildPickerFrame("Digital Output", xDigitalOutput, "Select Digital Output", xDigitalOutput_SelectedIndexChanged, false, true);

            //Recommended product header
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
                    FontSize = mediumFont,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                }
            };

            //Product details
            xCATNO = new Label();
            xDescription = new Label();
            xMRP = new Label();
            xFeatures = new Label();
            var detailsStack = new StackLayout { Orientation = StackOrientation.Vertical };
            detailsStack.Children.Add(BuildDetailRow("CATNO: ", xCATNO, true, smallFont));
            detailsStack.Children.Add(BuildDetailRow("Description: ", xDescription, false, smallFont));
            detailsStack.Children.Add(BuildDetailRow("MRP: ", xMRP, true, smallFont));
            detailsStack.Children.Add(BuildDetailRow("Features: ", xFeatures, false, smallFont));
            var mcdStack = new StackLayout { Orientation = StackOrientation.Vertical };
            mcdStack.Children.Add(detailsStack);
            FrameMCD = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 20),
                Content = mcdStack
            };

            var selectionStack = new StackLayout { Orientation = StackOrientation.Vertical };
            selectionStack.Children.Add(familyFrame);
            selectionStack.Children.Add(FrameSubFamily);
            selectionStack.Children.Add(FrameDisplay);
            selectionStack.Children.Add(FrameSeriesName);
            selectionStack.Children.Add(FrameClass);
            selectionStack.Children.Add(FrameCommunicationPort);
            selectionStack.Children.Add(FramePulseOutput);
            selectionStack.Children.Add(FrameAnalogInput);
            selectionStack.Children.Add(FrameAnalogOutput);
            selectionStack.Children.Add(FrameDigitalInput);
            selectionStack.Children.Add(FrameDigitalOutput);
            selectionStack.Children.Add(xRecommedProduct);
            selectionStack.Children.Add(FrameMCD);

            var selectionFrame = new Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 15,
                Padding = new Thickness(10),
                Content = selectionStack
            };
            mainStack = new StackLayout { Margin = new Thickness(10, 10, 10, 5) };
            mainStack.Children.Add(new ScrollView { Content = selectionFrame });

            //Explore bar
            lstCount = new Label
            {
                TextColor = Color.Black,
                BackgroundColor = lightGray,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumFont,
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
            var nextArrow = new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = lightGray
            };
            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = lightBlue,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exploreTap.Tapped += OnStackGestureExploreTapped;
            StackSubmit.GestureRecognizers.Add(exploreTap);
            StackSubmit.Children.Add(exploreCounts);
            StackSubmit.Children.Add(LabelText);
            StackSubmit.Children.Add(nextArrow);

            var pageStack = new StackLayout { Orientation = StackOrientation.Vertical };
            pageStack.Children.Add(mainStack);
            pageStack.Children.Add(StackSubmit);
            var pageGrid = new Grid();
            pageGrid.Children.Add(pageStack);

            //Add to cart popup
            ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            ProjectNameList = BuildNameList(ProjectNameList_ItemTapped, new DataTemplate(LoadProjectNameTemplate));

            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            SectionNameList = BuildNameList(SectionNameList_ItemTapped, new DataTemplate(LoadSectionNameTemplate));

            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumFont
            };
            var quantityCaption = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start };
            quantityCaption.Children.Add(new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "Qty: ",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumFont
            });
            quantityCaption.Children.Add(QuantityLabel);

            StepperQty = new Stepper
            {
                Maximum = 199,
                Minimum = 1,
                Value = 1,
                Increment = 1,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(StepperQty, 0);
            StepperQty.ValueChanged += StepperQty_ValueChanged;
            var stepperStack = new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand };
            stepperStack.Children.Add(StepperQty);

            var quantityStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10),
                Padding = new Thickness(5)
            };
            quantityStack.Children.Add(quantityCaption);
            quantityStack.Children.Add(stepperStack);

            xDiscount = new Entry { Placeholder = "Enter Discount(%)", Keyboard = Keyboard.Numeric };
            xDiscount.TextChanged += xDiscount_TextChanged;
            errorDiscountLabel = new Label
            {
                Text = "Discount should be in between 0-100%",
                IsVisible = false,
                BackgroundColor = Color.Red,
                FontAttributes = FontAttributes.Bold
            };
            var discountStack = new StackLayout { Orientation = StackOrientation.Vertical };
            discountStack.Children.Add(new Label
            {
                Text = "Discount Requested :",
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = 15
            });
            discountStack.Children.Add(xDiscount);
            discountStack.Children.Add(errorDiscountLabel);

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
            var buttonStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            buttonStack.Children.Add(btnokayAddtoCart);
            buttonStack.Children.Add(btnCancel);

            var popupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            popupStack.Children.Add(new Label { TextColor = Color.Black, Text = "Project Name", FontAttributes = FontAttributes.Bold, FontSize = 15 });
            popupStack.Children.Add(ProjectSelectEntry);
            popupStack.Children.Add(errorProjectSelectEntry);
            popupStack.Children.Add(ProjectNameList);
            popupStack.Children.Add(new Label { TextColor = Color.Black, Text = "Section Name", FontAttributes = FontAttributes.Bold, FontSize = 15 });
            popupStack.Children.Add(SelectSectionEntry);
            popupStack.Children.Add(errorSelectionSelectEntry);
            popupStack.Children.Add(SectionNameList);
            popupStack.Children.Add(quantityStack);
            popupStack.Children.Add(discountStack);
            popupStack.Children.Add(buttonStack);

            FramePopup = new Frame
            {
                Padding = new Thickness(6),
                OutlineColor = Color.Black,
                BackgroundColor = Color.White,
                Content = new ScrollView { Content = popupStack }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            var overlay = new BoxView
            {
                Color = Color.Black,
                HeightRequest = 10,
                BackgroundColor = Color.Red
            };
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
            Gridmain.Children.Add(pageGrid);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Wires the handler before the picker is returned. Any ItemsSource or SelectedIndex set
        /// afterwards fires it.
        /// </summary>
        private static Frame BuildPickerFrame(string caption, Picker picker, string title, EventHandler selectedIndexChanged, bool isVisible, bool whiteBackground)
        {
            var frame = new Frame
            {
                IsVisible = isVisible,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5)
            };
            if (whiteBackground)
            {
                frame.BackgroundColor = Color.White;
            }
            var stack = new StackLayout { Orientation = StackOrientation.Vertical };
            stack.Children.Add(new Label { Text = caption, TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            picker.TextColor = Color.Black;
            picker.Title = title;
            picker.SelectedIndexChanged += selectedIndexChanged;
            stack.Children.Add(picker);
            frame.Content = stack;
            return frame;
        }

        private static StackLayout BuildDetailRow(string caption, Label valueLabel, bool horizontal, double fontSize)
        {
            var row = new StackLayout();
            if (horizontal)
            {
                row.Orientation = StackOrientation.Horizontal;
                row.HorizontalOptions = LayoutOptions.Start;
            }
            row.Children.Add(new Label { Text = caption, TextColor = Color.Black, FontSize = fontSize, FontAttributes = FontAttributes.Bold });
            valueLabel.TextColor = Color.Black;
            valueLabel.FontSize = fontSize;
            row.Children.Add(valueLabel);
            return row;
        }

        /// <summary>
        /// The list starts hidden; the entry TextChanged handlers show it.
        /// </summary>
        private static ListView BuildNameList(EventHandler<ItemTappedEventArgs> itemTapped, DataTemplate itemTemplate)
        {
            var list = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5),
                ItemTemplate = itemTemplate
            };
            list.ItemTapped += itemTapped;
            return list;
        }
        #endregion
    }


}
