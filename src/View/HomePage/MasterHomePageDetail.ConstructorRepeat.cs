/*
 * Builds the page's declared controls when the page is created.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CyleRa.View.HomePage
{
	public partial class MasterHomePageDetail : ContentPage
	{
		public MasterHomePageDetail ()
		{
			InitializeComponent ();
		}
	}
}
