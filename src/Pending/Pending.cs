// Placeholders for pages whose own files are not in the build yet (see README): each is only its
// name, the constructors its callers use, and a page titled with its name.
using Xamarin.Forms;

namespace CyleRa.View.Selection.Agri_Products
{
    public class CapacitorsView : ContentPage { public CapacitorsView() { Title = nameof(CapacitorsView); } }
    public class CommunicationDeviceView : ContentPage { public CommunicationDeviceView() { Title = nameof(CommunicationDeviceView); } }
    public class OnePhaseView : ContentPage { public OnePhaseView() { Title = nameof(OnePhaseView); } }
    public class SCPDView : ContentPage { public SCPDView() { Title = nameof(SCPDView); } }
    public class SPPRView : ContentPage { public SPPRView() { Title = nameof(SPPRView); } }
    public class SparesView : ContentPage { public SparesView() { Title = nameof(SparesView); } }
    public class SubmerisbleView : ContentPage { public SubmerisbleView() { Title = nameof(SubmerisbleView); } }
    public class ThreePhaseView : ContentPage { public ThreePhaseView() { Title = nameof(ThreePhaseView); } }
    public class TimersView : ContentPage { public TimersView() { Title = nameof(TimersView); } }
    public class WaterLevelView : ContentPage { public WaterLevelView() { Title = nameof(WaterLevelView); } }
}
namespace CyleRa.View.Selection.Automation
{
    public class ACDriversView : ContentPage { public ACDriversView() { Title = nameof(ACDriversView); } }
    public class Automation_DrivesView : ContentPage { public Automation_DrivesView() { Title = nameof(Automation_DrivesView); } }
    public class HMIView : ContentPage { public HMIView() { Title = nameof(HMIView); } }
    public class PLCView : ContentPage { public PLCView() { Title = nameof(PLCView); } }
    public class SoftStartersView : ContentPage { public SoftStartersView() { Title = nameof(SoftStartersView); } }
}
namespace CyleRa.View.Selection.Automation.SoftstartersSecondView
{
    public class SoftStart : ContentPage { public SoftStart() { Title = nameof(SoftStart); } }
}
