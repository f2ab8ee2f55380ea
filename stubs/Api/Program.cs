// Stand-in for the Calvavik Tiltak REST server (with its SMS service and the public BrReg register)
// that the phone app calls. Written from the app's calls as described in /work/shared/API.md; the
// data lives in memory, loaded from seed.json at start.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Calvavik.Tiltak.Api;

public static class Program
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>Builds the app without running it. Every call starts from a fresh copy of the seed.</summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory
        });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        }
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

        var seedPath = Environment.GetEnvironmentVariable("CALVAVIK_SEED");
        if (string.IsNullOrEmpty(seedPath))
        {
            seedPath = Path.Combine(AppContext.BaseDirectory, "seed.json");
        }
        builder.Services.AddSingleton(new Store(seedPath));
        builder.Services.AddSingleton<SmsOutbox>();
        builder.Services.AddSingleton<Accounts>();

        var app = builder.Build();
        Accounts.Map(app);
        BrReg.Map(app);
        app.Map("/api/{**path}", DataApi.Handle);
        return app;
    }

    /// <summary>The last two-factor code "sent by SMS" to the user, or null.</summary>
    public static string LastSmsCode(WebApplication app, string userName) =>
        app.Services.GetRequiredService<SmsOutbox>().LastCodeFor(userName);
}

/// <summary>JSON helpers shared by the endpoints: dates stay naive ISO strings throughout.</summary>
internal static class Json
{
    public const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

    private static readonly JsonSerializerSettings Settings = new() { DateParseHandling = DateParseHandling.None };

    public static JToken Parse(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;
        try { return JsonConvert.DeserializeObject<JToken>(text, Settings); }
        catch (JsonException) { return null; }
    }

    /// <summary>The request body as a JSON object with PascalCase names (camelCase clients are accepted too).</summary>
    public static async Task<JObject> ReadBody(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        return Pascal(Parse(await reader.ReadToEndAsync())) as JObject;
    }

    private static JToken Pascal(JToken token)
    {
        switch (token)
        {
            case JObject obj:
                var result = new JObject();
                foreach (var p in obj.Properties())
                {
                    var name = p.Name.Length == 0 ? p.Name : char.ToUpperInvariant(p.Name[0]) + p.Name[1..];
                    result[name] = Pascal(p.Value);
                }
                return result;
            case JArray array:
                return new JArray(array.Select(Pascal));
            default:
                return token;
        }
    }

    public static IResult Result(JToken value, int status = 200) =>
        Results.Content(value.ToString(Formatting.None), "application/json", null, status);

    public static string Now() => DateTime.Now.ToString(DateFormat);

    /// <summary>A stored date (naive ISO string), or null.</summary>
    public static DateTime? Date(JToken token)
    {
        if (token == null || token.Type != JTokenType.String) return null;
        return DateTime.TryParse((string)token, System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None, out var d) ? d : null;
    }

    /// <summary>Rewrites an incoming ISO date (with fractions or a zone) as a naive yyyy-MM-ddTHH:mm:ss.</summary>
    public static JToken NormalizeDate(JToken value)
    {
        if (value.Type != JTokenType.String) return value;
        var s = (string)value;
        if (!System.Text.RegularExpressions.Regex.IsMatch(s, @"^\d{4}-\d{2}-\d{2}T\d{2}:\d{2}")) return value;
        if (!DateTimeOffset.TryParse(s, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AssumeLocal, out var d)) return value;
        var naive = s.EndsWith("Z") || System.Text.RegularExpressions.Regex.IsMatch(s, @"[+-]\d{2}:\d{2}$")
            ? d.LocalDateTime : d.DateTime;
        return naive.ToString(DateFormat);
    }
}
