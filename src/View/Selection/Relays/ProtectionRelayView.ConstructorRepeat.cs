using DLToolkit.Forms.Controls;
using CyleRa.Model;
using CyleRa.SQLite;
using CyleRa.ViewModel;
using Newtonsoft.Json;
        public ProtectionRelayView()
        {
            InitializeComponent();
            // Must run after InitializeComponent, since the list fields are null until the XAML
            // loads.
            ApplyListTemplates();