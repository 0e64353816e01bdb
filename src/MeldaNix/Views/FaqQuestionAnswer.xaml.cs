using System;
using MeldaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MeldaNix.Views
{
    // The FAQ page: the questions of FaqQuestionsViewModel; a tap on a question shows or hides its answers.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqQuestionAnswer : ContentPage
    {
        FaqQuestionsViewModel objFaqQuestionsViewModel = new FaqQuestionsViewModel();

        public FaqQuestionAnswer()
        {
            InitializeComponent();
            BindingContext = objFaqQuestionsViewModel;
        }

        void HeaderTapped(object sender, EventArgs e)
        {
            objFaqQuestionsViewModel.HeaderTappedToExpand.Execute(((TappedEventArgs)e).Parameter);
        }
    }
}
