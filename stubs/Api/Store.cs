// Stand-in for the server's database: the tables of the Calvavik Tiltak server as JSON rows in memory,
// loaded from seed.json, with the navigation relations (API.md §3) and computed Cc fields (§4).
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Calvavik.Tiltak.Api;

/// <summary>
/// A table and its key column. Where the from/to parameters apply, a row passes when its FromColumn is on
/// or after "from" and its ToColumn on or before "to" (so absences pass when they overlap).
/// </summary>
internal sealed record Table(string Name, string Key, string FromColumn = null, string ToColumn = null);

/// <summary>
/// A navigation: the rows of <c>To</c> whose <c>ToColumn</c> equals the root's <c>FromColumn</c>;
/// a collection when <c>Many</c>. <c>AsParticipant</c> renders the actor as a ParticipantDto.
/// </summary>
internal sealed record Relation(string From, string Nav, string To, string FromColumn, string ToColumn,
    bool Many = false, bool AsParticipant = false);

internal sealed class Store
{
    public const string Actors = "ActorActor";
    public const string Users = "AuthorizationUser";

    public static readonly Dictionary<string, Table> Tables = new Table[]
    {
        new(Actors, "ActorId"),
        new("ActorIndustry", "IndustryId"),
        new("ProgramEmployedIn", "EmployedInId"),
        new("ActorDeploymentStatus", "DeploymentStatusId"),
        new("ActorCompanyType", "CompanyTypeId"),
        new("LocalizationCountry", "CountryId"),
        new("ActorActorPicture", "ActorPictureId"),
        new("ActorInteractionLog", "InteractionLogId"),
        new("ActorInteractionLogType", "InteractionLogTypeId"),
        new(Users, "UserId"),
        new("ToDoToDo", "ToDoId"),
        new("JobJobOffer", null),
        new("JobJob", "JobId"),
        new("ProgramProgramOrder", "ProgramOrderId"),
        new("ProgramProgramType", "ProgramTypeId"),
        new("ProgramCommitmentNo", "CommitmentNoId"),
        new("ProgramExternalPlacing", "ExternalPlacingId"),
        new("ProgramInternalPlacing", "InternalPlacingId"),
        new("ProgramPlacingType", "PlacingTypeId"),
        new("MainDepartment", "DepartmentId"),
        new("ProgramFieldOfWork", "FieldOfWorkId"),
        new("HoursHours", "HoursId", "HoursDate", "HoursDate"),
        new("HoursHoursType", "HoursTypeId"),
        new("AbsenceAbsence", "AbsenceId", "EndDateTime", "StartDateTime"),
        new("AbsenceAbsenceType", "AbsenceTypeId"),
        new("JournalJournal", "JournalId"),
        new("JournalJournalType", "JournalTypeId"),
        new("JournalChapter", "ChapterId"),
        new("TaskTaskActor", "TaskActorId", "Deadline", "Deadline"),
        new("TaskTask", "TaskId"),
        new("TaskTaskCollection", "TaskCollectionId"),
    }.ToDictionary(t => t.Name);

    /// <summary>Controller names of the app (M/Helpers/Endpoints.cs) and the table each serves.</summary>
    public static readonly Dictionary<string, Table> Controllers = new Dictionary<string, string>
    {
        ["Actor"] = Actors, ["ActorIndustry"] = "ActorIndustry", ["CompanyCategory"] = "ProgramEmployedIn",
        ["DeploymentStatus"] = "ActorDeploymentStatus", ["InteractionLog"] = "ActorInteractionLog",
        ["InteractionLogType"] = "ActorInteractionLogType", ["Account"] = Users, ["todo"] = "ToDoToDo",
        ["JobOffer"] = "JobJobOffer", ["Job"] = "JobJob", ["ExternalPlacing"] = "ProgramExternalPlacing",
        ["InternalPlacing"] = "ProgramInternalPlacing", ["Hours"] = "HoursHours", ["HoursType"] = "HoursHoursType",
        ["Absence"] = "AbsenceAbsence", ["AbsenceType"] = "AbsenceAbsenceType", ["Journal"] = "JournalJournal",
        ["JournalType"] = "JournalJournalType", ["JournalChapter"] = "JournalChapter", ["TaskActor"] = "TaskTaskActor",
        ["ProgramOrder"] = "ProgramProgramOrder",
    }.ToDictionary(p => p.Key, p => Tables[p.Value], StringComparer.OrdinalIgnoreCase);

    public static readonly Relation[] Relations =
    {
        new(Actors, "Industry", "ActorIndustry", "IndustryId", "IndustryId"),
        new(Actors, "EmployedInNavigation", "ProgramEmployedIn", "EmployedIn", "EmployedInId"),
        new(Actors, "DeploymentStatus", "ActorDeploymentStatus", "DeploymentStatusId", "DeploymentStatusId"),
        new(Actors, "CompanyType", "ActorCompanyType", "CompanyTypeId", "CompanyTypeId"),
        new(Actors, "Country", "LocalizationCountry", "CountryId", "CountryId"),
        new(Actors, "ResponsibleActorNavigation", Actors, "ResponsibleActor", "ActorId"),
        new(Actors, "InverseContactForActor", Actors, "ActorId", "ContactForActorId", Many: true),
        new(Actors, "JobJobOffer", "JobJobOffer", "ActorId", "ActorId", Many: true),
        new(Actors, "ActorPicture", "ActorActorPicture", "ActorPictureId", "ActorPictureId"),
        new(Actors, "ProgramProgramOrderActor", "ProgramProgramOrder", "ActorId", "ActorId", Many: true),
        new(Actors, "ProgramExternalPlacingPlacedAtActor", "ProgramExternalPlacing", "ActorId", "PlacedAtActorId", Many: true),
        new("ProgramProgramOrder", "ProgramType", "ProgramProgramType", "ProgramTypeId", "ProgramTypeId"),
        new("ProgramProgramOrder", "ApplicationContact", Actors, "ApplicationContactId", "ActorId"),
        new("ProgramProgramOrder", "ApplicationProcessor", Actors, "ApplicationProcessorId", "ActorId"),
        new("ProgramProgramOrder", "InvolvedEmployee1", Actors, "InvolvedEmployee1Id", "ActorId"),
        new("ProgramProgramOrder", "ProgramExternalPlacing", "ProgramExternalPlacing", "ProgramOrderId", "ProgramOrderId", Many: true),
        new("ProgramProgramType", "ProgramCommitmentNo", "ProgramCommitmentNo", "ProgramTypeId", "ProgramTypeId", Many: true),
        new("ProgramExternalPlacing", "PlacedAtActor", Actors, "PlacedAtActorId", "ActorId"),
        new("ProgramExternalPlacing", "PlacedAtContact1", Actors, "PlacedAtContact1Id", "ActorId"),
        new("ProgramExternalPlacing", "PlacedAtContact2", Actors, "PlacedAtContact2Id", "ActorId"),
        new("ProgramExternalPlacing", "InvolvedEmployee1", Actors, "InvolvedEmployee1Id", "ActorId"),
        new("ProgramExternalPlacing", "InvolvedEmployee2", Actors, "InvolvedEmployee2Id", "ActorId"),
        new("ProgramExternalPlacing", "PlacingType", "ProgramPlacingType", "PlacingTypeId", "PlacingTypeId"),
        new("ProgramInternalPlacing", "Department", "MainDepartment", "DepartmentId", "DepartmentId"),
        new("ProgramInternalPlacing", "FieldOfWork", "ProgramFieldOfWork", "FieldOfWorkId", "FieldOfWorkId"),
        new("ProgramInternalPlacing", "InvolvedEmployee1", Actors, "InvolvedEmployee1Id", "ActorId"),
        new("ProgramInternalPlacing", "InvolvedEmployee2", Actors, "InvolvedEmployee2Id", "ActorId"),
        new("HoursHours", "HoursType", "HoursHoursType", "HoursTypeId", "HoursTypeId"),
        new("AbsenceAbsence", "AbsenceType", "AbsenceAbsenceType", "AbsenceTypeId", "AbsenceTypeId"),
        new("JournalJournal", "JournalType", "JournalJournalType", "JournalTypeId", "JournalTypeId"),
        new("JournalJournal", "Chapter", "JournalChapter", "ChapterId", "ChapterId"),
        new("JournalJournal", "PerformedByActor", Actors, "PerformedByActorId", "ActorId"),
        new("JobJobOffer", "Job", "JobJob", "JobId", "JobId"),
        new("ActorInteractionLog", "InteractionLogType", "ActorInteractionLogType", "InteractionLogTypeId", "InteractionLogTypeId"),
        new("ActorInteractionLog", "Participant", Actors, "ParticipantId", "ActorId"),
        new("ActorInteractionLog", "Contact", Actors, "ContactId", "ActorId"),
        new("ActorInteractionLog", "PerformedByActor", Actors, "PerformedByActorId", "ActorId"),
        new("ActorInteractionLog", "ToDo", "ToDoToDo", "ToDoId", "ToDoId"),
        new("ToDoToDo", "User", Users, "UserId", "UserId"),
        new("TaskTaskActor", "Task", "TaskTask", "TaskId", "TaskId"),
        new("TaskTaskActor", "Actor", Actors, "ActorId", "ActorId", AsParticipant: true),
        new("TaskTaskActor", "TaskCollection", "TaskTaskCollection", "TaskCollectionId", "TaskCollectionId"),
    };

    private static readonly Regex RelativeDate = new(@"^(today|week|month|year)([+-]\d+)?(?:T(\d{2}:\d{2}))?$");

    private readonly Dictionary<string, List<JObject>> _rows = new();

    public object Lock { get; } = new();
    public List<JObject> BrRegUnits { get; } = new();

    public Store(string seedPath)
    {
        if (Json.Parse(File.ReadAllText(seedPath)) is not JObject seed)
        {
            throw new InvalidDataException("Seed file is not a JSON object: " + seedPath);
        }
        foreach (var table in seed.Properties())
        {
            var rows = table.Value.Children<JObject>().ToList();
            // Units of the public BrReg register are read from the seed's "BrRegUnits" list here
            // rather than fetched from the register itself.
            if (table.Name == "BrRegUnits")
            {
                BrRegUnits.AddRange(rows);
                continue;
            }
            foreach (var value in rows.SelectMany(r => r.Properties()).Where(p => p.Value.Type == JTokenType.String))
            {
                value.Value = ResolveDate((string)value.Value);
            }
            Rows(table.Name).AddRange(rows);
        }
    }

    /// <summary>
    /// Seed dates that must stay current are written relative to now: "today-30", "week+2" (Monday of
    /// this week + 2 days), "month+3", "year-40", optionally with a time "T08:30".
    /// </summary>
    private static JToken ResolveDate(string text)
    {
        var m = RelativeDate.Match(text);
        if (!m.Success) return text;
        var today = DateTime.Today;
        var start = m.Groups[1].Value switch
        {
            "week" => today.AddDays(-(((int)today.DayOfWeek + 6) % 7)),
            "month" => new DateTime(today.Year, today.Month, 1),
            "year" => new DateTime(today.Year, 1, 1),
            _ => today
        };
        var days = m.Groups[2].Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
        var time = m.Groups[3].Success ? TimeSpan.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) : TimeSpan.Zero;
        return start.AddDays(days).Add(time).ToString(Json.DateFormat);
    }

    public List<JObject> Rows(string table)
    {
        if (!_rows.TryGetValue(table, out var rows))
        {
            _rows[table] = rows = new List<JObject>();
        }
        return rows;
    }

    public int NextId(Table table) =>
        Rows(table.Name).Select(r => (int?)r[table.Key] ?? 0).DefaultIfEmpty(0).Max() + 1;

    public JObject Find(Table table, int id) =>
        table.Key == null ? null : Rows(table.Name).FirstOrDefault(r => Equal(r[table.Key], id));

    public JObject ActorOfUser(int userId) => Rows(Actors).FirstOrDefault(a => Equal(a["UserId"], userId));

    /// <summary>Equality of two scalar values; missing or null never equals anything.</summary>
    public static bool Equal(JToken a, JToken b)
    {
        if (a == null || b == null || a.Type == JTokenType.Null || b.Type == JTokenType.Null) return false;
        if (IsNumber(a) && IsNumber(b)) return (decimal)a == (decimal)b;
        return string.Equals(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsNumber(JToken t) => t.Type is JTokenType.Integer or JTokenType.Float;

    /// <summary>
    /// A copy of the row as the app receives it: computed fields set, secrets left out, the actor's id
    /// also as ActorDto's "Id", and each navigation of the include tree resolved.
    /// </summary>
    public JObject Render(string table, JObject row, IncludeTree includes)
    {
        var result = (JObject)row.DeepClone();
        if (table == Users)
        {
            result.Remove("Password");
            result.Remove("TwoFactorCode");
            result.Remove("TwoFactorCodeTimestamp");
        }
        if (table == Actors)
        {
            result["Id"] = row["ActorId"];
        }
        AddComputed(table, result);

        foreach (var (nav, sub) in includes)
        {
            var rel = Relations.FirstOrDefault(r => r.From == table && r.Nav.Equals(nav, StringComparison.OrdinalIgnoreCase));
            if (rel == null) continue;
            var related = Rows(rel.To).Where(r => Equal(row[rel.FromColumn], r[rel.ToColumn]));
            JToken Shape(JObject r) => rel.AsParticipant ? Participant(r) : Render(rel.To, r, sub);
            result[rel.Nav] = rel.Many
                ? new JArray(related.Select(Shape))
                : related.Select(Shape).FirstOrDefault() ?? JValue.CreateNull();
        }
        return result;
    }

    /// <summary>An actor as the ParticipantDto of D/ParticipantDto.cs, with its program orders.</summary>
    public JObject Participant(JObject actor)
    {
        var result = Render(Actors, actor, IncludeTree.Empty);
        result["ProgramOrder"] = new JArray(Rows("ProgramProgramOrder")
            .Where(o => Equal(o["ActorId"], actor["ActorId"]))
            .Select(o => new JObject
            {
                ["ProgramOrderId"] = o["ProgramOrderId"],
                ["ProgramType"] = Rows("ProgramProgramType").FirstOrDefault(t => Equal(t["ProgramTypeId"], o["ProgramTypeId"]))?["ProgramType"],
                ["StartDate"] = o["StartDate"],
                ["EndDate"] = o["EndDate"],
            }));
        return result;
    }

    /// <summary>True when today lies within the row's StartDate..EndDate (an open end counts as running).</summary>
    public static bool ActiveNow(JObject row)
    {
        var start = Json.Date(row["StartDate"])?.Date;
        var end = Json.Date(row["EndDate"])?.Date;
        return start <= DateTime.Today && (end == null || end >= DateTime.Today);
    }

    /// <summary>The Cc fields the app reads, computed from the row's dates as of today.</summary>
    private static void AddComputed(string table, JObject row)
    {
        if (table is not ("ProgramExternalPlacing" or "ProgramInternalPlacing" or "ProgramCommitmentNo" or "ProgramProgramOrder"))
        {
            return;
        }
        if (table != "ProgramProgramOrder")
        {
            row["CcActiveNow"] = ActiveNow(row);
        }
        if (table == "ProgramCommitmentNo") return;

        var today = DateTime.Today;
        var start = Json.Date(row["StartDate"])?.Date;
        var end = Json.Date(row["EndDate"])?.Date;
        int? total = start != null && end != null ? (end.Value - start.Value).Days + 1 : null;
        int? sofar = start == null ? null
            : today < start ? 0
            : ((end != null && end < today ? end.Value : today) - start.Value).Days + 1;
        row["CcStartToEndDurationDays"] = total;
        row["CcStartToEndDurationWeeks"] = total == null ? null : Math.Round(total.Value / 7m, 2);
        row["CcDurationDays"] = sofar;
        row["CcDurationWeeks"] = sofar == null ? null : Math.Round(sofar.Value / 7m, 2);
        if (table == "ProgramExternalPlacing" && start != null)
        {
            row["CcDaysToExternalPlacingStart"] = Math.Max(0, (start.Value - today).Days);
        }
    }
}

/// <summary>Dotted includes ("A.B.C") as a tree: every level on the way is loaded.</summary>
internal sealed class IncludeTree : Dictionary<string, IncludeTree>
{
    public static readonly IncludeTree Empty = new();

    public IncludeTree() : base(StringComparer.OrdinalIgnoreCase) { }

    public static IncludeTree From(IEnumerable<string> paths)
    {
        var root = new IncludeTree();
        foreach (var path in paths.Where(p => !string.IsNullOrWhiteSpace(p)))
        {
            var node = root;
            foreach (var nav in path.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                if (!node.TryGetValue(nav, out var next))
                {
                    node[nav] = next = new IncludeTree();
                }
                node = next;
            }
        }
        return root;
    }
}
