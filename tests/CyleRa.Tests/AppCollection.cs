// Every test that starts the app goes in this collection: the app and Xamarin.Forms keep
// process-wide static state (DependencyService, Application.Current, App's flags), so they run one at a time.
using Xunit;

namespace CyleRa.Tests
{
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection
    {
    }
}
