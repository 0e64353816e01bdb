using Acr.UserDialogs;
using CyleRa.Models;
using CyleRa.ViewModel;
using System;
using System.Linq;
        #region Contructor
        public LoadBreakSwitches()
        {
            InitializeComponent();
        }
        #endregion

        #region Layout
            ProjectNameList.ItemTemplate = new DataTemplate(new ProjectNameTemplate { root = this }.LoadDataTemplate);
            SectionNameList.ItemTemplate = new DataTemplate(new SectionNameTemplate { root = this }.LoadDataTemplate);
    }
}
