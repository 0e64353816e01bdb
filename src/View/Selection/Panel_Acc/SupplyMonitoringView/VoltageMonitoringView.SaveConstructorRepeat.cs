using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.ViewModel.Selection.Panel;
using static Xamarin.Forms.Device;
using System.Net.Http;
using Newtonsoft.Json;
using CyleRa.ViewModel.Selection;
using CyleRa.Models;
using System.Drawing;
using System.Net.Http.Headers;
        string saveBtn = "";
        public VoltageMonitoringView()
        {
            InitializeComponent();
       
    }
}
