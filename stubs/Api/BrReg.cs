// Stand-in for the public Norwegian business register (data.brreg.no/enhetsregisteret/api, API.md §5),
// answering from the units in the seed.
using Newtonsoft.Json.Linq;

namespace Calvavik.Tiltak.Api;

internal static class BrReg
{
    public static void Map(WebApplication app)
    {
        var store = app.Services.GetRequiredService<Store>();

        app.MapGet("/enhetsregisteret/api/enheter/{orgNo}", (string orgNo) =>
        {
            var unit = store.BrRegUnits.FirstOrDefault(u => (string)u["organisasjonsnummer"] == orgNo.Trim());
            return unit == null ? Results.NotFound() : Json.Result(unit);
        });

        app.MapGet("/enhetsregisteret/api/enheter", (string navn = null) =>
        {
            var units = store.BrRegUnits
                .Where(u => ((string)u["navn"] ?? "").Contains((navn ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                .ToList();
            var answer = new JObject();
            if (units.Count > 0)
            {
                // All matches come back at once here, whereas the public register returns at most
                // one page, 20 units by default.
                answer["_embedded"] = new JObject { ["enheter"] = new JArray(units) };
            }
            answer["page"] = new JObject { ["size"] = 20, ["totalElements"] = units.Count, ["totalPages"] = (units.Count + 19) / 20, ["number"] = 0 };
            return Json.Result(answer);
        });
    }
}
