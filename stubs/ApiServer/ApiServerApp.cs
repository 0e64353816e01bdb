// Stands in for the app's web API server: the routes, written from the callers in src
// (CommonUtlity/ConsumeRestAPIs.cs, WebServiceCall/*, the pages' calls).
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CyleRa.Stubs.ApiServer;

/// <summary>Where the data lives and which Basic credentials the server accepts.</summary>
public sealed record ApiServerSettings(string DataDir, string User, string Password, int Port)
{
    public const string DefaultUser = "cylera";
    public const string DefaultPassword = "cylera-api";
    public const int DefaultPort = 5080;

    /// <summary>CYLERA_API_DATA, CYLERA_API_USER, CYLERA_API_PASSWORD, CYLERA_API_PORT, with the defaults
    /// (data: the <c>data</c> folder beside this project).</summary>
    public static ApiServerSettings FromEnvironment()
    {
        string? port = Environment.GetEnvironmentVariable("CYLERA_API_PORT");
        return new ApiServerSettings(
            Env("CYLERA_API_DATA") ?? DefaultDataDir(),
            Env("CYLERA_API_USER") ?? DefaultUser,
            Env("CYLERA_API_PASSWORD") ?? DefaultPassword,
            string.IsNullOrWhiteSpace(port) ? DefaultPort : int.Parse(port));
    }

    static string? Env(string name)
    {
        string? value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? null : value;
    }

    /// <summary>stubs/ApiServer/data: the project folder is recorded at build time, so the default
    /// does not depend on the folder the server is started from.</summary>
    public static string DefaultDataDir()
    {
        string? projectDir = typeof(ApiServerSettings).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(a => a.Key == "ProjectDir")?.Value;
        if (!string.IsNullOrEmpty(projectDir) && Directory.Exists(Path.Combine(projectDir, "data")))
        {
            return Path.Combine(projectDir, "data");
        }
        return Path.Combine(AppContext.BaseDirectory, "data");
    }
}

/// <summary>
/// The web API under <c>/api/</c>: the app forms each URL as <c>App.WebApiBaseUrl + controller</c>,
/// so its base URL is <c>http://127.0.0.1:PORT/api/</c> (with the trailing slash).
/// </summary>
public static class ApiServerApp
{
    public const string BasePath = "/api";

    /// <summary>Controllers the app calls that are not tables in the sync map; a GET of one of these
    /// with no file answers an empty list rather than 404.</summary>
    static readonly HashSet<string> OtherKnownControllers = new(StringComparer.OrdinalIgnoreCase)
    {
        "AllMobileAppAuthenticationApi", "AppInstallAndUnIstallHistoryApi", "CartAPI", "FaqManagementApi",
        "AppCrashLogTrackingApi", "BrowsingModelBIAPI", "UserUpdateProfileManagementApi", "CATNo_URLMappingAPI",
    };

    /// <summary>Builds the server. It listens on http://127.0.0.1:PORT unless <c>--urls</c> (or
    /// ASPNETCORE_URLS) names the addresses. Port 0 picks a free port (see <c>app.Urls</c> after start).</summary>
    public static WebApplication Build(string[] args, ApiServerSettings settings)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory,
        });
        builder.Logging.ClearProviders();
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls($"http://127.0.0.1:{settings.Port}");
        }
        var app = builder.Build();
        Map(app, settings);
        return app;
    }

    public static void Map(WebApplication app, ApiServerSettings settings)
    {
        var store = new JsonTableStore(settings.DataDir);
        string expected = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(settings.User + ":" + settings.Password));

        // Basic credentials on every call; anything else is 401, as the real server answers.
        app.Use(async (context, next) =>
        {
            string auth = context.Request.Headers.Authorization.ToString();
            bool ok = TryDecodeBasic(auth, out string user, out string password)
                && user == settings.User && password == settings.Password;
            if (!ok)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.Headers.WWWAuthenticate = "Basic realm=\"CyleRa\"";
                Console.WriteLine($"{context.Request.Method} {context.Request.Path} -> 401");
                return;
            }
            try
            {
                await next();
            }
            catch (Exception ex) when (ex is InvalidDataException or JsonException)
            {
                context.Response.StatusCode = StatusCodes.Status500InternalServerError;
                await context.Response.WriteAsync(ex.Message);
            }
            Console.WriteLine($"{context.Request.Method} {context.Request.Path} -> {context.Response.StatusCode}");
        });

        var api = app.MapGroup(BasePath);

        api.MapGet("/{controller}", (string controller) => GetAll(store, controller));
        api.MapGet("/{controller}/{key}", (string controller, string key) => GetByKey(store, controller, key));
        api.MapPost("/{controller}", async (string controller, HttpRequest request) =>
            Post(store, controller, await ReadBody(request)));
    }

    static bool TryDecodeBasic(string header, out string user, out string password)
    {
        user = password = string.Empty;
        const string scheme = "Basic ";
        if (!header.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        try
        {
            string decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header[scheme.Length..].Trim()));
            int colon = decoded.IndexOf(':');
            if (colon < 0)
            {
                return false;
            }
            user = decoded[..colon];
            password = decoded[(colon + 1)..];
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    static async Task<JsonNode?> ReadBody(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body, Encoding.UTF8);
        string text = await reader.ReadToEndAsync();
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }
        try
        {
            return JsonNode.Parse(text);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static IResult Json(JsonNode? node) =>
        Results.Text(node == null ? "null" : node.ToJsonString(JsonTableStore.WriteOptions), "application/json; charset=utf-8");

    static IResult JsonTrue() => Results.Text("true", "application/json; charset=utf-8");

    static bool IsKnown(JsonTableStore store, string controller) =>
        OtherKnownControllers.Contains(controller)
        || store.ReadSyncMap().Any(p => string.Equals(p.Value, controller, StringComparison.OrdinalIgnoreCase));

    // ---------- GET ----------

    static IResult GetAll(JsonTableStore store, string controller)
    {
        if (!JsonTableStore.IsValidName(controller))
        {
            return Results.NotFound();
        }
        switch (controller.ToLowerInvariant())
        {
            case "syncallupdateddatasapi":
                return Json(SyncRows(store));
            case "syntablecountapi":
                return Json(JsonValue.Create(SyncRows(store).Count));
            case "appreviewapi":
                return Json(JsonValue.Create(IsUnderAppleReview(store)));
        }
        JsonArray? rows = store.Read(controller);
        if (rows == null)
        {
            return IsKnown(store, controller) ? Json(new JsonArray()) : Results.NotFound();
        }
        return Json(rows);
    }

    /// <summary>
    /// GET {controller}/{key}. What the key is, and whether one row or a list comes back, follows the
    /// caller: <c>AllMobileAppAuthenticationApi/{MobileUniqueID}</c> → the user registered for that
    /// device (object); <c>AppInstallAndUnIstallHistoryApi/{package with '.' → '_'}</c> → that app's
    /// AppManagementModel (object); <c>BannerMgmtApi/{MobileAppID}</c> → that app's banners (list);
    /// <c>CartAPI/{UserID}</c> → the user's saved cart rows (list); any other controller → the row
    /// whose ID/Id/id is the key (object). A missing object is answered with JSON <c>null</c>.
    /// </summary>
    static IResult GetByKey(JsonTableStore store, string controller, string key)
    {
        if (!JsonTableStore.IsValidName(controller))
        {
            return Results.NotFound();
        }
        JsonArray rows = store.Read(controller) ?? new JsonArray();
        switch (controller.ToLowerInvariant())
        {
            case "allmobileappauthenticationapi":
                return Json(rows.FirstOrDefault(r => Scalar(r, "MobileUniqueID")?.Trim() == key.Trim())?.DeepClone());
            case "appinstallandunistallhistoryapi":
                return Json(rows.FirstOrDefault(r => string.Equals(
                    Scalar(r, "AppPackageName")?.Replace('.', '_'), key.Replace('.', '_'), StringComparison.OrdinalIgnoreCase))?.DeepClone());
            case "bannermgmtapi":
                return Json(new JsonArray(rows.Where(r => Scalar(r, "MobileAppID") == key).Select(r => r!.DeepClone()).ToArray()));
            case "cartapi":
                return Json(new JsonArray(rows.Where(r => Scalar(r, "UserId") == key).Select(r => r!.DeepClone()).ToArray()));
        }
        if (store.FindFile(controller) == null && !IsKnown(store, controller))
        {
            return Results.NotFound();
        }
        return Json(rows.FirstOrDefault(r => IdOf(r) == key)?.DeepClone());
    }

    /// <summary>
    /// SyncALLUpdatedDatasApi: one SyncDataFromDBModel row per table of the sync map
    /// (sync-tables.json: sync key → controller) whose file exists: its sync key, the file's last
    /// write time as UpdatedDate, its row count as ItemCount. The ID is the key's place in the map, so
    /// it stays the same as tables come and go.
    /// </summary>
    static JsonArray SyncRows(JsonTableStore store)
    {
        var result = new JsonArray();
        var map = store.ReadSyncMap();
        for (int i = 0; i < map.Count; i++)
        {
            string controller = map[i].Value;
            JsonArray? rows = store.Read(controller);
            DateTime? updated = store.LastWrite(controller);
            if (rows == null || updated == null)
            {
                continue;
            }
            string stamp = updated.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff");
            result.Add(new JsonObject
            {
                ["ID"] = i + 1,
                ["FamilyName"] = null,
                ["SubFamilyName"] = null,
                ["SubFamilyChildName"] = null,
                ["UpdatedDate"] = stamp,
                ["ItemCount"] = rows.Count,
                ["CreatedDate"] = stamp,
                ["CreatedBy"] = null,
                ["UpdatedBy"] = null,
                ["Status"] = 1,
                ["SyncTableName"] = map[i].Key,
            });
        }
        return result;
    }

    /// <summary>AppReviewApi (iOS only): true while any row of AppReviewApi.json has
    /// <c>"IsAppUnderReview": true</c>; no file → false.</summary>
    static bool IsUnderAppleReview(JsonTableStore store) =>
        (store.Read("AppReviewApi") ?? new JsonArray()).Any(r => Scalar(r, "IsAppUnderReview") == "true");

    // ---------- POST ----------

    /// <summary>
    /// POST {controller}: stores what is sent. A list (PostAsync, PostAsyncData, PostAppErrorLog) is
    /// appended row by row and answered with <c>true</c>, which those callers read (CartAPI compares the
    /// raw text with "true"); CartAPI replaces a row the same user posted before under the same Id.
    /// One object (PostObjectDataAsync) is appended and answered with the stored row.
    /// UserUpdateProfileManagementApi updates the user's row in AllMobileAppAuthenticationApi and answers
    /// it with IsUserUpdated = true.
    /// </summary>
    static IResult Post(JsonTableStore store, string controller, JsonNode? body)
    {
        if (!JsonTableStore.IsValidName(controller))
        {
            return Results.NotFound();
        }
        if (body is not JsonArray && body is not JsonObject)
        {
            return Results.BadRequest("the body must be a JSON object or array");
        }
        if (string.Equals(controller, "UserUpdateProfileManagementApi", StringComparison.OrdinalIgnoreCase))
        {
            return body is JsonObject user ? UpdateProfile(store, controller, user) : Results.BadRequest("expected one UserModel");
        }
        bool isCart = string.Equals(controller, "CartAPI", StringComparison.OrdinalIgnoreCase);
        lock (store.Gate)
        {
            JsonArray rows = store.Read(controller) ?? new JsonArray();
            JsonNode? answer = null;
            foreach (JsonObject row in Rows(body))
            {
                if (isCart)
                {
                    int index = IndexOf(rows, r => Scalar(r, "UserId") == Scalar(row, "UserId") && Scalar(r, "Id") == Scalar(row, "Id"));
                    if (index >= 0)
                    {
                        rows[index] = row;
                        continue;
                    }
                }
                else
                {
                    AssignIdIfMissing(rows, row);
                }
                rows.Add(row);
                answer = row;
            }
            store.Write(controller, rows);
            return body is JsonArray ? JsonTrue() : Json(answer?.DeepClone() ?? body.DeepClone());
        }
    }

    /// <summary>
    /// The profile update the app sends when a device is not (or no longer) authorised: the user's row,
    /// found by UserID, takes the sent values (e.g. IsContainerLoggedIN 0, MobileUniqueID ""); the
    /// request is also logged in UserUpdateProfileManagementApi.json. Answers the user with
    /// IsUserUpdated = true, or the sent object with IsUserUpdated = false when no such user exists.
    /// </summary>
    static IResult UpdateProfile(JsonTableStore store, string controller, JsonObject sent)
    {
        const string users = "AllMobileAppAuthenticationApi";
        lock (store.Gate)
        {
            JsonArray log = store.Read(controller) ?? new JsonArray();
            log.Add(sent.DeepClone());
            store.Write(controller, log);

            JsonArray rows = store.Read(users) ?? new JsonArray();
            string? userId = Scalar(sent, "UserID");
            int index = userId == null ? -1 : IndexOf(rows, r => Scalar(r, "UserID") == userId);
            if (index < 0)
            {
                JsonObject answer = (JsonObject)sent.DeepClone();
                answer["IsUserUpdated"] = false;
                return Json(answer);
            }
            var stored = (JsonObject)rows[index]!;
            foreach (var pair in sent)
            {
                if (pair.Key is "ID" or "IsUserUpdated")
                {
                    continue;
                }
                stored[pair.Key] = pair.Value?.DeepClone();
            }
            store.Write(users, rows);
            JsonObject reply = (JsonObject)stored.DeepClone();
            reply["IsUserUpdated"] = true;
            return Json(reply);
        }
    }

    // ---------- helpers ----------

    static IEnumerable<JsonObject> Rows(JsonNode body) => body is JsonArray list
        ? list.Select(n => n is JsonObject o ? (JsonObject)o.DeepClone() : throw new InvalidDataException("each row must be a JSON object")).ToList()
        : new[] { (JsonObject)body.DeepClone() };

    static int IndexOf(JsonArray rows, Func<JsonNode?, bool> match)
    {
        for (int i = 0; i < rows.Count; i++)
        {
            if (match(rows[i]))
            {
                return i;
            }
        }
        return -1;
    }

    static readonly string[] IdNames = { "ID", "Id", "id" };

    static string? IdOf(JsonNode? row)
    {
        foreach (string name in IdNames)
        {
            string? value = Scalar(row, name);
            if (value != null)
            {
                return value;
            }
        }
        return null;
    }

    /// <summary>A row sent with no ID (or 0) gets the next free one, as the server's identity column would.</summary>
    static void AssignIdIfMissing(JsonArray rows, JsonObject row)
    {
        string? name = IdNames.FirstOrDefault(row.ContainsKey);
        string? value = name == null ? null : Scalar(row, name);
        if (name != null && value != null && value != "0")
        {
            return;
        }
        name ??= IdNames.Select(n => rows.OfType<JsonObject>().Any(r => r.ContainsKey(n)) ? n : null).FirstOrDefault(n => n != null);
        if (name == null)
        {
            return;
        }
        long max = 0;
        foreach (JsonObject r in rows.OfType<JsonObject>())
        {
            if (long.TryParse(Scalar(r, name), out long id) && id > max)
            {
                max = id;
            }
        }
        row[name] = max + 1;
    }

    /// <summary>A property's value as text (numbers and booleans as JSON writes them), or null.</summary>
    static string? Scalar(JsonNode? row, string property)
    {
        if (row is not JsonObject obj || !obj.TryGetPropertyValue(property, out JsonNode? value) || value is not JsonValue v)
        {
            return null;
        }
        return v.GetValueKind() switch
        {
            JsonValueKind.String => v.GetValue<string>(),
            JsonValueKind.Null => null,
            _ => v.ToJsonString(),
        };
    }
}
