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
namespace CyleRa.View.Selection.ControlGear.Contactors
{
    public class ControlContactorsView : ContentPage { public ControlContactorsView() { Title = nameof(ControlContactorsView); } }
    public class PowerContactorsView : ContentPage { public PowerContactorsView() { Title = nameof(PowerContactorsView); } }
}
namespace CyleRa.View.Selection.ControlGear
{
    public class ControlGear_AccView : ContentPage { public ControlGear_AccView() { Title = nameof(ControlGear_AccView); } }
    public class ControlGear_MPCBAccView : ContentPage { public ControlGear_MPCBAccView() { Title = nameof(ControlGear_MPCBAccView); } }
    public class ControlGear_SparesView : ContentPage { public ControlGear_SparesView() { Title = nameof(ControlGear_SparesView); } }
    public class MPCBView : ContentPage { public MPCBView() { Title = nameof(MPCBView); } }
    public class MS_ISView : ContentPage { public MS_ISView() { Title = nameof(MS_ISView); } }
    public class OLR_RelayView : ContentPage { public OLR_RelayView() { Title = nameof(OLR_RelayView); } }
}
namespace CyleRa.View.Selection.EMS.DPM
{
    public class DPMPricingAppView : ContentPage { public DPMPricingAppView() { Title = nameof(DPMPricingAppView); } }
}
namespace CyleRa.View.Selection.Relays
{
    public class ProtectionRelayView : ContentPage { public ProtectionRelayView() { Title = nameof(ProtectionRelayView); } }
}
