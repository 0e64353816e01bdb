// Placeholders for pages whose own files are not in the build yet (see README): each is only its
// name, the constructors its callers use, and a page titled with its name.
using Xamarin.Forms;

namespace CyleRa.View.Catalog
{
    public class ExploreCatalog : ContentPage { public ExploreCatalog() { Title = nameof(ExploreCatalog); } }
}
namespace CyleRa.View.Search
{
    public class SearchProducts : ContentPage { public SearchProducts() { Title = nameof(SearchProducts); } }
}
