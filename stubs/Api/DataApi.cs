// Stand-in for the Calvavik Tiltak server's generic controllers and its ActorService routes
// (API.md §0, §2-§4): list with Where/Include/Order/paging, get, POST, PUT and DELETE over the tables.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Calvavik.Tiltak.Api;

internal sealed class DataApi
{
    /// <summary>SystemActorTypeId of participants (PatEnumsSystemActorType in M/Helpers/Constants.cs).</summary>
    private const int ParticipantType = 4;

    private readonly Store _store;
    private readonly HttpContext _http;
    private readonly int _userId;
    private readonly int? _actorId;
    private readonly List<(string Key, JToken Value)> _where = new();
    private readonly IncludeTree _includes;
    private readonly string _orderBy;
    private readonly bool _descending;

    private DataApi(Store store, HttpContext http, int userId)
    {
        _store = store;
        _http = http;
        _userId = userId;
        _actorId = (int?)store.ActorOfUser(userId)?["ActorId"];

        var filters = Json.Parse(http.Request.Query["filters"]) as JObject;
        foreach (var condition in (filters?["Where"] as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>())
        {
            _where.AddRange(condition.Properties().Select(p => (p.Name, p.Value)));
        }
        _includes = IncludeTree.From((filters?["Include"] as JArray)?.Values<string>() ?? Enumerable.Empty<string>());
        var order = filters?["Order"] as JObject;
        _orderBy = (string)order?["prop"];
        _descending = string.Equals((string)order?["dir"], "desc", StringComparison.OrdinalIgnoreCase);
    }

    public static async Task<IResult> Handle(HttpContext http, string path, Store store, Accounts accounts)
    {
        var userId = accounts.UserFor(http.Request.Headers.Authorization);
        if (userId == null) return Results.Text("Unauthorized", statusCode: 401);

        var method = http.Request.Method;
        JObject body = null;
        if (HttpMethods.IsPost(method) || HttpMethods.IsPut(method))
        {
            body = await Json.ReadBody(http.Request);
            if (body == null) return Results.Text("A JSON object is expected", statusCode: 400);
        }

        var segments = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
        lock (store.Lock)
        {
            return new DataApi(store, http, userId.Value).Dispatch(method, segments, body);
        }
    }

    private IResult Dispatch(string method, string[] segments, JObject body)
    {
        if (segments.Length == 0) return Results.NotFound();
        var isGet = HttpMethods.IsGet(method);
        int id = 0;
        var hasId = segments.Length >= 2 && int.TryParse(segments[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out id);

        if (segments[0].Equals("Actor", StringComparison.OrdinalIgnoreCase) && isGet)
        {
            if (segments.Length == 2 && segments[1].Equals("current", StringComparison.OrdinalIgnoreCase)) return CurrentActor();
            if (segments.Length == 2 && segments[1].Equals("participants", StringComparison.OrdinalIgnoreCase)) return Participants();
            if (segments.Length == 3 && hasId && segments[2].Equals("externallyplaced", StringComparison.OrdinalIgnoreCase)) return ExternallyPlaced(id);
        }

        if (!Store.Controllers.TryGetValue(segments[0], out var table)) return Results.NotFound();
        if (segments.Length == 1)
        {
            if (isGet) return List(table);
            if (HttpMethods.IsPost(method)) return Create(table, body);
        }
        else if (segments.Length == 2 && hasId)
        {
            if (isGet) return Get(table, id);
            if (HttpMethods.IsPut(method)) return Update(table, id, body);
            if (HttpMethods.IsDelete(method)) return Delete(table, id);
        }
        return Results.NotFound();
    }

    private IResult List(Table table)
    {
        var rows = Sort(Filter(table, _store.Rows(table.Name)), table.Key);
        return Page(rows, row => _store.Render(table.Name, row, _includes));
    }

    private IResult Get(Table table, int id)
    {
        var row = Filter(table, _store.Rows(table.Name)).FirstOrDefault(r => table.Key != null && Store.Equal(r[table.Key], id));
        return row == null ? Results.NotFound() : Json.Result(_store.Render(table.Name, row, _includes));
    }

    private IResult Create(Table table, JObject body)
    {
        var row = table.Key == null ? new JObject() : new JObject { [table.Key] = _store.NextId(table) };
        Write(row, body, "Id", table.Key);
        Complete(table, row, isNew: true);
        _store.Rows(table.Name).Add(row);
        if (table.Name == Store.Actors) ApplyActorCollections(row, body);
        return Json.Result(_store.Render(table.Name, row, IncludeTree.Empty), 201);
    }

    private IResult Update(Table table, int id, JObject body)
    {
        var row = _store.Find(table, id);
        if (row == null) return Results.NotFound();
        Write(row, body, "Id", table.Key);
        Complete(table, row, isNew: false);
        if (table.Name == Store.Actors) ApplyActorCollections(row, body);
        return Json.Result(_store.Render(table.Name, row, IncludeTree.Empty));
    }

    private IResult Delete(Table table, int id)
    {
        var row = _store.Find(table, id);
        if (row == null) return Results.NotFound();
        _store.Rows(table.Name).Remove(row);
        return Results.NoContent();
    }

    /// <summary>GET Actor/current: the signed-in user's own actor.</summary>
    private IResult CurrentActor()
    {
        var actor = _store.ActorOfUser(_userId);
        return actor == null ? Results.NotFound() : Json.Result(_store.Render(Store.Actors, actor, _includes));
    }

    /// <summary>GET Actor/participants: participants as ParticipantDto; mine=true keeps the user's own.</summary>
    private IResult Participants()
    {
        var mine = string.Equals(_http.Request.Query["mine"], "true", StringComparison.OrdinalIgnoreCase);
        var table = Store.Tables[Store.Actors];
        var rows = Filter(table, _store.Rows(table.Name))
            .Where(a => Store.Equal(a["SystemActorTypeId"], ParticipantType))
            .Where(a => !mine || Store.Equal(a["ResponsibleActor"], _actorId));
        return Page(Sort(rows, table.Key), _store.Participant);
    }

    /// <summary>GET Actor/{id}/externallyplaced: participants with an external placing at the company active now.</summary>
    private IResult ExternallyPlaced(int companyId)
    {
        var orderIds = _store.Rows("ProgramExternalPlacing")
            .Where(p => Store.Equal(p["PlacedAtActorId"], companyId) && Store.ActiveNow(p))
            .Select(p => p["ProgramOrderId"]).ToList();
        var actorIds = _store.Rows("ProgramProgramOrder")
            .Where(o => orderIds.Any(id => Store.Equal(o["ProgramOrderId"], id)))
            .Select(o => o["ActorId"]).ToList();
        var includes = IncludeTree.From(new[] { "ProgramProgramOrderActor.ProgramExternalPlacing" });
        var actors = _store.Rows(Store.Actors)
            .Where(a => Store.Equal(a["SystemActorTypeId"], ParticipantType) && actorIds.Any(id => Store.Equal(a["ActorId"], id)))
            .OrderBy(a => (string)a["Name"], StringComparer.OrdinalIgnoreCase);
        return Json.Result(new JArray(actors.Select(a => _store.Render(Store.Actors, a, includes))));
    }

    /// <summary>The rows the request may see: Where (AND of equalities), search on Name, from/to, own tasks.</summary>
    private IEnumerable<JObject> Filter(Table table, IEnumerable<JObject> rows)
    {
        if (table.Name == "TaskTaskActor")
        {
            rows = rows.Where(r => Store.Equal(r["AssignedToUserId"], _userId));
        }
        foreach (var (key, value) in _where)
        {
            rows = rows.Where(r => Matches(r[key], value));
        }
        string search = _http.Request.Query["search"];
        if (!string.IsNullOrWhiteSpace(search))
        {
            rows = rows.Where(r => ((string)r["Name"])?.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase) == true);
        }
        var from = QueryDate("from");
        var to = QueryDate("to");
        if (table.FromColumn != null && from != null)
        {
            rows = rows.Where(r => Json.Date(r[table.FromColumn])?.Date >= from);
        }
        if (table.ToColumn != null && to != null)
        {
            rows = rows.Where(r => Json.Date(r[table.ToColumn])?.Date <= to);
        }
        return rows;
    }

    /// <summary>A Where equality; for a bool condition a missing value counts as false (a non-nullable default).</summary>
    private static bool Matches(JToken actual, JToken wanted)
    {
        if (wanted.Type == JTokenType.Boolean)
        {
            return (actual?.Type == JTokenType.Boolean && (bool)actual) == (bool)wanted;
        }
        return Store.Equal(actual, wanted);
    }

    private DateTime? QueryDate(string name)
    {
        string text = _http.Request.Query[name];
        return DateTime.TryParseExact(text?.Trim(), "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
            ? d : null;
    }

    private IEnumerable<JObject> Sort(IEnumerable<JObject> rows, string key)
    {
        var column = string.IsNullOrEmpty(_orderBy) ? key : _orderBy;
        if (column == null) return rows;
        return _descending
            ? rows.OrderByDescending(r => r[column], ValueComparer.Instance)
            : rows.OrderBy(r => r[column], ValueComparer.Instance);
    }

    /// <summary>One page of the rows and the X-Pagination header; no paginatedParameters means one page of all.</summary>
    private IResult Page(IEnumerable<JObject> rows, Func<JObject, JToken> render)
    {
        var all = rows.ToList();
        var paging = Json.Parse(_http.Request.Query["paginatedParameters"]) as JObject;
        var pageNumber = Math.Max(1, (int?)paging?["PageNumber"] ?? 1);
        var pageSize = (int?)paging?["PageSize"] ?? 0;
        if (pageSize < 1) pageSize = Math.Max(1, all.Count);
        var totalPages = (int)Math.Ceiling(all.Count / (double)pageSize);

        _http.Response.Headers["X-Pagination"] = JsonConvert.SerializeObject(new
        {
            PageNumber = pageNumber,
            PageSize = pageSize,
            TotalCount = all.Count,
            TotalPages = totalPages
        });
        return Json.Result(new JArray(all.Skip((pageNumber - 1) * pageSize).Take(pageSize).Select(render)));
    }

    /// <summary>
    /// Copies the plain values of a body onto a row (a null clears the value); nested navigation objects
    /// and lists are ignored, and so are the columns named in <paramref name="skip"/>.
    /// </summary>
    private static void Write(JObject row, JObject body, params string[] skip)
    {
        foreach (var p in body.Properties().Where(p => p.Value is JValue && !skip.Contains(p.Name)))
        {
            if (p.Value.Type == JTokenType.Null) row.Remove(p.Name);
            else row[p.Name] = Json.NormalizeDate(p.Value);
        }
    }

    /// <summary>The values a server fills in on a write (API.md §2).</summary>
    private void Complete(Table table, JObject row, bool isNew)
    {
        var now = Json.Now();
        if (isNew)
        {
            if (string.IsNullOrEmpty((string)row["CreatedDate"])) row["CreatedDate"] = now;
            row["CreatedByUserId"] = _userId;
            if (table.Name is "HoursHours" or "JournalJournal" or "ActorInteractionLog") row["PerformedByActorId"] = _actorId;
        }
        else
        {
            row["ChangedDate"] = now;
            row["ChangedByUserId"] = _userId;
        }
        if (((string)row["PerformedDate"])?.StartsWith("0001-01-01") == true) row["PerformedDate"] = now;

        if (table.Name == Store.Actors)
        {
            // A person's Name follows its first and last name on every write; a company keeps its own.
            if ((int?)row["SystemActorTypeId"] != 3 && !string.IsNullOrWhiteSpace($"{row["FirstName"]}{row["LastName"]}"))
            {
                row["Name"] = $"{row["FirstName"]} {row["LastName"]}".Trim();
            }
            if (row["Suspended"] == null) row["Suspended"] = false;
        }
        if (table.Name == "TaskTaskActor" && (bool?)row["Performed"] == true && Json.Date(row["PerformedDate"]) == null)
        {
            row["PerformedDate"] = now;
            row["PerformedBy"] = _userId;
        }
    }

    /// <summary>
    /// Actor writes: a JobJobOffer list (even empty) replaces the company's job offers, null leaves them;
    /// an ActorPicture is stored and linked through ActorPictureId.
    /// </summary>
    private void ApplyActorCollections(JObject actor, JObject body)
    {
        var actorId = actor["ActorId"];
        if (body["JobJobOffer"] is JArray offers)
        {
            var rows = _store.Rows("JobJobOffer");
            rows.RemoveAll(o => Store.Equal(o["ActorId"], actorId));
            foreach (var jobId in offers.Children<JObject>().Select(o => o["JobId"]).Where(j => j is JValue).Distinct(JToken.EqualityComparer))
            {
                rows.Add(new JObject { ["ActorId"] = actorId, ["JobId"] = jobId, ["CreatedDate"] = Json.Now(), ["CreatedByUserId"] = _userId });
            }
        }
        if (body["ActorPicture"] is JObject picture)
        {
            var table = Store.Tables["ActorActorPicture"];
            var stored = actor["ActorPictureId"] is JValue { Type: JTokenType.Integer } id ? _store.Find(table, (int)id) : null;
            if (stored == null)
            {
                stored = new JObject { [table.Key] = _store.NextId(table) };
                _store.Rows(table.Name).Add(stored);
            }
            Write(stored, picture, table.Key);
            actor["ActorPictureId"] = stored[table.Key];
        }
    }
}

/// <summary>Orders scalar values: nulls first, numbers by value, everything else as text ignoring case.</summary>
internal sealed class ValueComparer : IComparer<JToken>
{
    public static readonly ValueComparer Instance = new();

    public int Compare(JToken a, JToken b)
    {
        var aNull = a == null || a.Type == JTokenType.Null;
        var bNull = b == null || b.Type == JTokenType.Null;
        if (aNull || bNull) return aNull.CompareTo(bNull) * -1;
        if (Store.IsNumber(a) && Store.IsNumber(b)) return ((decimal)a).CompareTo((decimal)b);
        return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
    }
}
