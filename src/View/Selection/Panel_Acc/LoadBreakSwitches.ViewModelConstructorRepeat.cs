using System.Net.Http;
using System.Runtime.CompilerServices;
using CyleRa.Model;
using CyleRa.Scripts;
using CyleRa.ViewModels;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;

#pragma warning disable CS0168
#pragma warning disable CS0025
#pragma warning disable CS0219

namespace CyleRa.View.Selection.Panel_Acc
{
    public partial class LoadBreakSwitches : ContentPage
    {
        public LoadBreakSwitches()
        {
            InitializeComponent();
            // Both lists share one template layout but call the factory separately, so neither
            // holds the other's cells.
            ProjectNameList.ItemTemplate = CreateNameItemTemplate();
            SectionNameList.ItemTemplate = CreateNameItemTemplate();
        }