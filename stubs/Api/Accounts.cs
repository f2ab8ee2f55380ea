// Stand-in for the Calvavik Tiltak server's sign-in (account/*, API.md §1) and for the SMS service
// that delivers its two-factor codes: a "sent" code is printed to the console and kept in memory.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace Calvavik.Tiltak.Api;

/// <summary>The SMS stand-in: remembers the last code sent to each user.</summary>
public sealed class SmsOutbox
{
    private readonly ConcurrentDictionary<string, string> _lastCodes = new(StringComparer.OrdinalIgnoreCase);

    public string Send(string userName, string mobile)
    {
        var code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
        _lastCodes[userName] = code;
        Console.WriteLine($"SMS to {mobile}: {code}");
        return code;
    }

    /// <summary>The last code sent to the user, or null when none was sent.</summary>
    public string LastCodeFor(string userName) =>
        userName != null && _lastCodes.TryGetValue(userName, out var code) ? code : null;
}

/// <summary>Checks credentials and issues the bearer tokens every other route requires.</summary>
internal sealed class Accounts
{
    private readonly ConcurrentDictionary<string, int> _tokens = new();
    private readonly Store _store;
    private readonly SmsOutbox _sms;

    public Accounts(Store store, SmsOutbox sms)
    {
        _store = store;
        _sms = sms;
    }

    /// <summary>The user a "Bearer token" header belongs to, or null when this instance did not issue it.</summary>
    public int? UserFor(string authorization)
    {
        const string prefix = "Bearer ";
        if (authorization == null || !authorization.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) return null;
        return _tokens.TryGetValue(authorization[prefix.Length..].Trim(), out var userId) ? userId : null;
    }

    public static void Map(WebApplication app)
    {
        var accounts = app.Services.GetRequiredService<Accounts>();
        app.MapGet("/api/account/available", () => Results.Text("Available"));
        app.MapGet("/api/account/isalive", (HttpRequest r) =>
            accounts.UserFor(r.Headers.Authorization) == null ? Results.Text("Unauthorized", statusCode: 401) : Results.Text("Alive"));
        app.MapPost("/api/account/validate", async (HttpRequest r) => accounts.Validate(await Json.ReadBody(r)));
        app.MapPost("/api/account/login", async (HttpRequest r) => accounts.Login(await Json.ReadBody(r)));
    }

    /// <summary>Right credentials of a usable user: a new code goes out by SMS.</summary>
    private IResult Validate(JObject login)
    {
        lock (_store.Lock)
        {
            var (user, error) = Check(login);
            if (error != null) return error;
            var mobile = (string)_store.ActorOfUser((int)user["UserId"])?["Mobile"];
            if (string.IsNullOrWhiteSpace(mobile))
            {
                return Results.Text("Could not send SMS: no phone number", statusCode: 500);
            }
            _sms.Send((string)user["UserName"], mobile);
            return Results.Text("Two-factor code sent");
        }
    }

    /// <summary>Right credentials and the last code sent: a new token.</summary>
    private IResult Login(JObject login)
    {
        lock (_store.Lock)
        {
            var (user, error) = Check(login);
            if (error != null) return Results.Text("Incorrect username, password or code", statusCode: 401);
            var sent = _sms.LastCodeFor((string)user["UserName"]);
            var given = ((string)login["TwoFactorCode"])?.Trim();
            if (sent == null || sent != given)
            {
                return Results.Text("Incorrect two-factor code", statusCode: 401);
            }
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            _tokens[token] = (int)user["UserId"];
            return Json.Result(new JObject { ["token"] = token });
        }
    }

    private (JObject User, IResult Error) Check(JObject login)
    {
        var name = (string)login?["UserName"];
        var user = _store.Rows(Store.Users).FirstOrDefault(u =>
            string.Equals((string)u["UserName"], name, StringComparison.OrdinalIgnoreCase));
        if (user == null || name == null || (string)user["Password"] != (string)login["Password"])
        {
            return (null, Results.Text("Incorrect username or password", statusCode: 401));
        }
        if ((bool?)user["LockedOut"] == true) return (null, Results.Text("User is locked", statusCode: 403));
        if ((bool?)user["Suspended"] == true) return (null, Results.Text("User is suspended", statusCode: 403));
        return (user, null);
    }
}
