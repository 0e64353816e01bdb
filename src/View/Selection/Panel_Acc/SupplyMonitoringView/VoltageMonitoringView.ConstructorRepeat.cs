/*
 * Builds the voltage monitoring page by loading its XAML layout, then hooks a handler to the count
 * label and gives the project and section suggestion lists their row templates.
 */
using System.Linq;
using CyleRa.Helpers;
using CyleRa.Model;
using CyleRa.View.Products;
using CyleRa.ViewModel;
using CyleRa.ViewModels;
using CyleRa.ViewModels.Selection.Panel_ACC.SupplyMonitoringViewModel;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    public partial class VoltageMonitoringView : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Layout must exist before any handler runs, since every field is assigned in
        /// InitializeComponent.
        /// </summary>
        public VoltageMonitoringView()
        {
            InitializeComponent();
        }
            /// <summary>
            /// PropertyChanged fires for every property of lstCount, not only its text.
            /// </summary>
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            /// <summary>
            /// This template form calls CreateProjectNameCell once for each row the list creates,
            /// so rows never share a cell.
            /// </summary>
            ProjectNameList.ItemTemplate = new Xamarin.Forms.DataTemplate(CreateProjectNameCell);
            SectionNameList.ItemTemplate = new Xamarin.Forms.DataTemplate(CreateSectionNameCell);
    }
}
