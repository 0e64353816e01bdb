// Stands in for the app's web API server: starts it on 127.0.0.1 (CYLERA_API_PORT, default 5080, or --urls).
using CyleRa.Stubs.ApiServer;

var settings = ApiServerSettings.FromEnvironment();
var app = ApiServerApp.Build(args, settings);
await app.StartAsync();
foreach (string url in app.Urls)
{
    Console.WriteLine($"CyleRa API stand-in: base URL {url.TrimEnd('/')}{ApiServerApp.BasePath}/ (user '{settings.User}'), data {settings.DataDir}");
}
await app.WaitForShutdownAsync();
