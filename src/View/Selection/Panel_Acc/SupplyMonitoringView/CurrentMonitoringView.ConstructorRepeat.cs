using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
        public CurrentMonitoringView()
        {
            InitializeComponent();
        }
            var projectTemplate = new DataTemplate();
            var projectTemplateLoader = new ProjectNameTemplate();
            projectTemplateLoader.parentValues = new object[] { projectTemplate, ProjectNameList, popupStack, popupScroll, FramePopup, popupOuterScroll, AbsoluteLay, Gridmain, this };
            projectTemplateLoader.root = this;
            ((IDataTemplate)projectTemplate).LoadTemplate = projectTemplateLoader.LoadDataTemplate;
            ProjectNameList.ItemTemplate = projectTemplate;
            var sectionTemplate = new DataTemplate();
            var sectionTemplateLoader = new SectionNameTemplate();
            sectionTemplateLoader.parentValues = new object[] { sectionTemplate, SectionNameList, popupStack, popupScroll, FramePopup, popupOuterScroll, AbsoluteLay, Gridmain, this };
            sectionTemplateLoader.root = this;
            ((IDataTemplate)sectionTemplate).LoadTemplate = sectionTemplateLoader.LoadDataTemplate;
            SectionNameList.ItemTemplate = sectionTemplate;
    }
}
