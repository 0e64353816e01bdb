// Placeholders for pages whose own files are not in the build yet (see README): each is only its
// name, the constructors its callers use, and a page titled with its name.
using Xamarin.Forms;

namespace CyleRa.View.HomePage
{
    public class MasterHomePageDetail : ContentPage { public MasterHomePageDetail() { Title = nameof(MasterHomePageDetail); } }
}
namespace CyleRa.View.SharedItemsExplore
{
    public class SharedExploreItems : ContentPage { public SharedExploreItems() { Title = nameof(SharedExploreItems); } public SharedExploreItems(System.Collections.Generic.List<CyleRa.CommonUtlity.Cart> objCart, string pageName = "") : this() { } }
}
namespace MeldaNix.Views
{
    public class FaqQuestionAnswer : ContentPage { public FaqQuestionAnswer() { Title = nameof(FaqQuestionAnswer); } }
}
namespace CyleRa.View.Selection.DiscountinuedProductsView
{
    public class DiscontinueProductsView : ContentPage { public DiscontinueProductsView() { Title = nameof(DiscontinueProductsView); } }
}
namespace CyleRa.View.Selection
{
    public class OffersImageView : ContentPage { public OffersImageView() { Title = nameof(OffersImageView); } }
}
