// Stands in for the claims server, which can't be had here: the data it keeps in memory for the
// life of the process, seeded from seed.json, and the rules by which the app's posts change it.
// Every record serializes (web JSON defaults, camelCase) to the wire shape the client reads.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace ClaimsApi;

public record Permission(int OptionId, bool View, bool Edit, bool Create, bool Delete);
public record SystemConfiguration(int SystemParameterId, bool Enabled, string Value);
public record MobileConfiguration(int OptionId, string Value);
public record LabelConfiguration(string Asset, string Assets, string Part, string Parts, string Task, string Tasks,
    string Project, string Shift, string Area, string Layout, string StartDate, string EndDate, string Attendant);
public record LoginConfiguration(bool RegisterUser);
public record Layout(Guid Id, string Description, Guid Parent, int Level, int Sequence, string Path);
public record Parameter(int Id, string Description, string Type, string TypeId, string Key, string Details, string Parameter1,
    string Parameter2, string Parameter3, string Parameter4, string Parameter5, DateTime? DeletedDate, bool IsDefault);
public record Staff(int Id, string Description, string Type, int TypeId, string Key, string Details, string Names,
    string LastName, int IdSpecialty, string TypeDescription, int? IdProvider);
public record FieldConfiguration(int Field, string Label, int OptionMenu, int? CustomField, int? Type, string Options,
    bool CanView, bool CanEdit, bool Required, Guid? CategoryId);
public record CategoryDetail(Guid CategoryId, string Type, string Ids);
public record AccordanceConfiguration(System.Guid Guid, string Description, Guid? CategoryId, int Order, bool Visible, DateTime? DeletedDate);
public record Accordance(System.Guid? Guid, Guid ConfigurationId, int WorkRequestId, string Details, double Rating);
public record CustomField(int EntityId, int OptionMenu, int Field, int FieldType, string Value);
public record Alarm(int WorkRequestId, int Number, string Phone, string Characteristic, string User);
public record StateChange(int WorkRequestId, int StateId, string StaffName, string StaffLastname, DateTime Date);
public record Attachment(int Id, int EntityId, int EntityTypeId, string Name, string Description, string FileType,
    long FileSize, string Entity, int OriginalEntityTypeId, DateTime Date);
public record Diagnostic(int UserId, string DeviceId, DateTime Received, byte[] File);

public record Asset(int Id, string Description, string Type, int TypeId, string Key, string Details, int? IdPlant, int? IdSector,
    int? IdLocation, int? IdFunctionalGroup, string Plant, string Sector, string Location, string FunctionalGroup, Guid IdLayout,
    string Layout, string State, int? IdState, double? Latitude, double? Longitude, int? ShowInWorkRequest, bool RecordReadings,
    DateTime CreatedDate, int? ClientId, string Client);
public record Category(Guid Id, Guid Parent, int Order, string Description, bool IsLink, string Link, bool IsContainer,
    bool InclusiveUserGroup, bool InclusiveEquipmentType, bool ShowAlarm, byte[] Icon, List<CategoryDetail> Details);

public class Voucher
{
    public int Id { get; set; }
    public int Number { get; set; }
    public DateTime CreatedDate { get; set; }
    public int? ResponsibleId { get; set; }
    public string ResponsibleName { get; set; }
    public string ResponsibleLastname { get; set; }
    public string VoucherType { get; set; }
    public string VoucherTypeParameter1 { get; set; }
    public bool? Authorization { get; set; }
    public string Details { get; set; }
    public double TotalCost { get; set; }
    public string CurrencySymbol { get; set; }
    public int WorkRequestId { get; set; }
}

public class WorkRequest
{
    public int Id { get; set; }
    public int Number { get; set; }
    public DateTime GenerationDate { get; set; }
    public DateTime? RequiredDate { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime? DeletedDate { get; set; }
    public int AssetId { get; set; }
    public string Asset { get; set; }
    public string AssetKey { get; set; }
    public bool AssetRecordReadings { get; set; }
    public string Observations { get; set; }
    public int? WorkOrderId { get; set; }
    public DateTime? WorkOrderCloseDate { get; set; }
    public Guid? LayoutId { get; set; }
    public int UserId { get; set; }
    public bool? Authorize { get; set; }
    public int? ProjectId { get; set; }
    public string Project { get; set; }
    public bool IsDeleted { get; set; }
    public int? ReadingId { get; set; }
    public double? Reading { get; set; }
    public bool? CanGenerateWO { get; set; }
    public int? UrgencyLevelId { get; set; }
    public string UrgencyLevel { get; set; }
    public string Parameter1Urgency { get; set; }
    public string Parameter3Urgency { get; set; }
    public int? AttendantId { get; set; }
    public string AttendantName { get; set; }
    public string AttendantLastName { get; set; }
    public int StaffId { get; set; }
    public string StaffLastname { get; set; }
    public string StaffName { get; set; }
    public Guid? CategoryId { get; set; }
    public string Category { get; set; }
    public bool? Accordance { get; set; }
    public int? AccordanceTypeId { get; set; }
    public string AccordanceType { get; set; }
    public double? AccordanceRating { get; set; }
    public string AccordanceDetails { get; set; }
    public List<Accordance> Accordances { get; set; } = [];
    public int State { get; set; } = 1;
    public string AssociatedVoucherType { get; set; }
    public bool AssetStop { get; set; }
    public List<string> CommentsSolution { get; set; } = [];
    public List<CustomField> CustomFields { get; set; } = [];
    public List<Voucher> Vouchers { get; set; } = [];
    public List<Alarm> Alarms { get; set; } = [];
    public List<StateChange> States { get; set; } = [];
    public List<Attachment> Attachments { get; set; } = [];
    [JsonIgnore] public string ClientGuid { get; set; }
}

public class User
{
    public int Id { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public int StaffId { get; set; }
    public int GroupId { get; set; }
    public string Group { get; set; }
    public bool IsAdministrator { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime? DeletedDate { get; set; }
    public bool CanAuthorizeRequest { get; set; }
    public bool CanAuthorizeVoucher { get; set; }
    public bool CanGenerateWorkOrder { get; set; }
    public bool CanGenerateInternalWorkOrder { get; set; }
    public bool CanGenerateExternalWorkOrder { get; set; }
    public bool CanAuthorizeInternalBudget { get; set; }
    public List<Permission> Permissions { get; set; } = [];
    public Guid? LayoutId { get; set; }
    public List<Guid> Layouts { get; set; } = [];
    public byte[] ProfilePicture { get; set; }
}

/// <summary>What a self-registered user gets: group, permissions and the staff row made for them.</summary>
public class Registration
{
    public int GroupId { get; set; }
    public string Group { get; set; }
    public string StaffType { get; set; }
    public int StaffTypeId { get; set; }
    public int SpecialtyId { get; set; }
    public string Specialty { get; set; }
    public List<Permission> Permissions { get; set; } = [];
}

/// <summary>The shape of seed.json.</summary>
public class Seed
{
    public string TokenSecret { get; set; }
    public int TokenLifetimeSeconds { get; set; } = 86400;
    public string Enterprise { get; set; }
    public LoginConfiguration LoginConfiguration { get; set; } = new(true);
    public LabelConfiguration LabelConfiguration { get; set; }
    public List<SystemConfiguration> SystemConfiguration { get; set; } = [];
    public List<MobileConfiguration> MobileConfiguration { get; set; } = [];
    public Registration Registration { get; set; } = new();
    public List<User> Users { get; set; } = [];
    public List<Staff> Staff { get; set; } = [];
    public List<Parameter> Parameters { get; set; } = [];
    public List<Layout> Layouts { get; set; } = [];
    public List<Asset> Assets { get; set; } = [];
    public List<FieldConfiguration> FieldConfiguration { get; set; } = [];
    public List<Category> Categories { get; set; } = [];
    public List<AccordanceConfiguration> AccordanceConfiguration { get; set; } = [];
    public List<WorkRequest> WorkRequests { get; set; } = [];
    public Dictionary<int, byte[]> Files { get; set; } = [];
}

/// <summary>A refusal of one request or one posted item, told to the client as a message.</summary>
public sealed class Problem(string message) : Exception(message);

public sealed class Store
{
    public const int WorkRequestEntity = -1002, WorkRequestMenu = 11;
    public static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);
    readonly object gate = new();

    public Seed Data { get; }
    public List<Diagnostic> Diagnostics { get; } = [];

    Store(Seed data) => Data = data;

    public static Store Load(string path)
    {
        var data = JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), Web);
        if (string.IsNullOrEmpty(data?.TokenSecret)) throw new InvalidDataException($"{path} has no tokenSecret.");
        data.LabelConfiguration ??= new("Asset", "Assets", "Part", "Parts", "Task", "Tasks", "Project", "Shift", "Area",
            "Layout", "Start date", "End date", "Attendant");
        var store = new Store(data);
        data.Categories = data.Categories.Select(c => c with { Details = (c.Details ?? []).Select(d => d with { CategoryId = c.Id }).ToList() }).ToList();
        data.Assets = data.Assets.Select(a => a with
        {
            Type = a.Type ?? data.Parameters.FirstOrDefault(p => p.Id == a.TypeId && p.TypeId == "TE")?.Description,
            Layout = a.Layout ?? data.Layouts.FirstOrDefault(l => l.Id == a.IdLayout)?.Path,
        }).ToList();
        foreach (var w in data.WorkRequests)
        {
            store.Describe(w);
            var petitioner = store.StaffOf(w.StaffId);
            w.LayoutId ??= data.Assets.FirstOrDefault(a => a.Id == w.AssetId)?.IdLayout;
            w.States = w.States.Select(s => s with { WorkRequestId = w.Id, StaffName = s.StaffName ?? petitioner?.Names,
                StaffLastname = s.StaffLastname ?? petitioner?.LastName }).ToList();
            w.Alarms = w.Alarms.Select(a => a with { WorkRequestId = w.Id }).ToList();
            w.Accordances = w.Accordances.Select(a => a with { WorkRequestId = w.Id }).ToList();
            w.CustomFields = w.CustomFields.Select(c => c with { EntityId = w.Id, OptionMenu = WorkRequestMenu,
                FieldType = store.FieldTypeOf(c.Field) }).ToList();
            w.Attachments = w.Attachments.Select(a => a with { EntityId = w.Id, EntityTypeId = WorkRequestEntity,
                OriginalEntityTypeId = WorkRequestEntity, FileSize = data.Files.TryGetValue(a.Id, out var f) ? f.Length : a.FileSize }).ToList();
            foreach (var v in w.Vouchers)
            {
                v.WorkRequestId = w.Id;
                var responsible = store.StaffOf(v.ResponsibleId);
                v.ResponsibleName ??= responsible?.Names;
                v.ResponsibleLastname ??= responsible?.LastName;
            }
        }
        return store;
    }

    /// <summary>Runs f under the store's lock, so concurrent calls see and leave whole states.</summary>
    public T Locked<T>(Func<T> f) { lock (gate) return f(); }

    /// <summary>Runs f and serializes its answer under the lock, so no later post changes it mid-write.</summary>
    public IResult Json(Func<object> f)
    {
        lock (gate) return Results.Bytes(JsonSerializer.SerializeToUtf8Bytes(f(), Web), "application/json; charset=utf-8");
    }

    // ---- users

    public User FindUser(int id) => Data.Users.FirstOrDefault(u => u.Id == id && u.DeletedDate == null);

    public User SignIn(string username, string password) => Data.Users.FirstOrDefault(u => u.DeletedDate == null
        && string.Equals(u.Username, username?.Trim(), StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(password) && u.Password == password);

    public object UserPayload(User u)
    {
        var s = StaffOf(u.StaffId);
        return new
        {
            id = u.Id, username = u.Username, staffId = u.StaffId, staffNames = s?.Names, staffLastname = s?.LastName,
            staffSpecialtyId = s?.IdSpecialty ?? 0, staffSpecialty = s?.TypeDescription, groupId = u.GroupId, group = u.Group,
            isAdministrator = u.IsAdministrator, createdDate = u.CreatedDate, deletedDate = u.DeletedDate,
            canAuthorizeRequest = u.CanAuthorizeRequest, canAuthorizeVoucher = u.CanAuthorizeVoucher,
            canGenerateWorkOrder = u.CanGenerateWorkOrder, canGenerateInternalWorkOrder = u.CanGenerateInternalWorkOrder,
            canGenerateExternalWorkOrder = u.CanGenerateExternalWorkOrder, canAuthorizeInternalBudget = u.CanAuthorizeInternalBudget,
            enterprise = Data.Enterprise, permissions = u.Permissions, layoutId = u.LayoutId,
            layout = Data.Layouts.Where(l => u.Layouts.Contains(l.Id)).ToList(),
            systemConfiguration = Data.SystemConfiguration, mobileConfiguration = Data.MobileConfiguration,
            labelConfiguration = Data.LabelConfiguration, profilePicture = u.ProfilePicture, loginConfiguration = Data.LoginConfiguration,
        };
    }

    public object Register(JsonNode body)
    {
        string username = J.S(body, "username")?.Trim(), password = J.S(body, "password");
        if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            return Message(false, "A user name and a password are required.");
        if (Data.Users.Any(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase)))
            return Message(false, $"The user name '{username}' is already taken.");
        string names = J.S(body, "names") ?? username, lastname = J.S(body, "lastname") ?? "";
        var reg = Data.Registration;
        var contact = string.Join(" ", new[] { J.S(body, "email"), J.S(body, "phone") }.Where(x => !string.IsNullOrEmpty(x)));
        var staff = new Staff(NextId(Data.Staff.Select(s => s.Id)), $"{lastname}, {names}".Trim(' ', ','), reg.StaffType,
            reg.StaffTypeId, J.S(body, "document"), contact, names, lastname, reg.SpecialtyId, reg.Specialty, null);
        var user = new User
        {
            Id = NextId(Data.Users.Select(u => u.Id)), Username = username, Password = password, StaffId = staff.Id,
            GroupId = reg.GroupId, Group = reg.Group, CreatedDate = DateTime.Now, Permissions = reg.Permissions.ToList(),
        };
        Data.Staff.Add(staff);
        Data.Users.Add(user);
        return Message(true, $"User '{username}' registered.", user.Id);
    }

    public static object Message(bool success, string message, int? id = null, string guid = null) => new { success, message, id, guid };

    // ---- work requests

    public List<WorkRequest> WorkRequestsFor(User u) =>
        Data.WorkRequests.Where(w => !w.IsDeleted && (u.IsAdministrator || w.UserId == u.Id)).OrderByDescending(w => w.Number).ToList();

    /// <summary>Applies a posted batch item by item; each answer tells whether that item was applied.</summary>
    public List<object> Save(User u, JsonArray items) => items.Select(n => Apply(u, n)).ToList();

    object Apply(User u, JsonNode n)
    {
        string guid = J.S(n, "GUID");
        int? id = J.I(n, "id");
        try
        {
            var sync = J.Sync(J.N(n, "syncState"));
            var (wr, message) = sync switch
            {
                1 => Create(u, n, guid),
                2 or 4 => Change(u, n, sync, Own(u, id, false)),
                3 => Delete(u, Own(u, id, true)),
                0 => (Own(u, id, false), "Nothing to apply."),
                _ => throw new Problem($"Unknown syncState {sync}."),
            };
            return Message(true, message, wr.Id, guid);
        }
        catch (Exception e) when (e is Problem or FormatException or ArgumentException)
        {
            return Message(false, e.Message, id, guid);
        }
    }

    WorkRequest Own(User u, int? id, bool deletedToo)
    {
        var wr = Data.WorkRequests.FirstOrDefault(w => w.Id == id && (deletedToo || !w.IsDeleted))
            ?? throw new Problem($"Work request {id} does not exist.");
        if (!u.IsAdministrator && wr.UserId != u.Id) throw new Problem($"Work request {wr.Number} belongs to another user.");
        return wr;
    }

    (WorkRequest, string) Create(User u, JsonNode n, string guid)
    {
        if (guid != null && Data.WorkRequests.FirstOrDefault(w => w.ClientGuid == guid) is { } known) return (known, "Already created.");
        Allow(u, p => p.Create, "create");
        var wr = new WorkRequest
        {
            Id = NextId(Data.WorkRequests.Select(w => w.Id)), Number = NextId(Data.WorkRequests.Select(w => w.Number)),
            UserId = u.Id, ClientGuid = guid, CreatedDate = J.D(n, "createdDate") ?? DateTime.Now,
        };
        Change(u, n, 1, wr);
        Data.WorkRequests.Add(wr);
        return (wr, $"Work request {wr.Number} created.");
    }

    (WorkRequest, string) Delete(User u, WorkRequest wr)
    {
        if (wr.IsDeleted) return (wr, "Already deleted.");
        Allow(u, p => p.Delete, "delete");
        if (wr.WorkOrderId != null) throw new Problem($"Work request {wr.Number} has a work order and can't be deleted.");
        wr.IsDeleted = true;
        wr.DeletedDate = DateTime.Now;
        AddState(u, wr, 12);
        return (wr, $"Work request {wr.Number} deleted.");
    }

    /// <summary>
    /// New (1) and updated (2) items carry the whole request; child-updated (4) ones only their vouchers,
    /// attachments and alarms. Everything is checked before anything changes, so a refused item leaves
    /// the request as it was.
    /// </summary>
    (WorkRequest, string) Change(User u, JsonNode n, int sync, WorkRequest wr)
    {
        if (sync == 2) Allow(u, p => p.Edit, "edit");
        var fields = sync == 4 ? null : Fields(u, wr, n);
        var accordance = sync == 2 && J.N(n, "accordance") is JsonObject a ? Rate(u, wr, a, n) : null;
        var vouchers = sync == 1 ? [] : J.A(n, "vouchers").Select(v => (
            Voucher: wr.Vouchers.FirstOrDefault(x => x.Id == J.I(v, "id")) ?? throw new Problem($"Voucher {J.I(v, "id")} is not one of work request {wr.Number}."),
            Authorize: J.B(v, "authorize") ?? throw new Problem("A voucher decision needs 'authorize'."), Details: J.S(v, "details"))).ToList();
        if (vouchers.Count > 0 && !(u.IsAdministrator || u.CanAuthorizeVoucher)) throw new Problem("You may not authorize vouchers.");
        var uploads = J.A(n, "attachments").Where(x => (J.I(x, "id") ?? 0) == 0 && J.Sync(J.N(x, "state")) != 3)
            .Select(x => (Node: x, Bytes: Convert.FromBase64String(J.S(x, "data") ?? ""))).ToList();
        var removed = J.A(n, "attachments").Where(x => J.I(x, "id") > 0 && J.Sync(J.N(x, "state")) == 3).Select(x => J.I(x, "id")).ToList();
        var alarms = J.N(n, "alarms") is JsonArray ? J.A(n, "alarms").Select(x => new Alarm(wr.Id, J.I(x, "number") ?? 0,
            J.S(x, "phone"), J.S(x, "characteristic"), J.S(x, "user"))).ToList() : null;

        fields?.Invoke(wr);
        accordance?.Invoke(wr);
        if (sync == 1) AddState(u, wr, 1);
        if (J.N(n, "customFields") is JsonArray && sync != 4)
            wr.CustomFields = J.A(n, "customFields").Select(c => (Field: J.I(c, "field") ?? 0, Value: J.S(c, "value")))
                .Select(c => new CustomField(wr.Id, WorkRequestMenu, c.Field, FieldTypeOf(c.Field), c.Value)).ToList();
        if (alarms != null)
            wr.Alarms = sync == 4 ? wr.Alarms.Concat(alarms.Except(wr.Alarms)).ToList() : alarms;
        foreach (var (voucher, authorize, details) in vouchers)
        {
            var decided = voucher.Authorization != authorize;
            voucher.Authorization = authorize;
            voucher.Details = details;
            if (decided) AddState(u, wr, authorize ? 5 : 6);
        }
        if (vouchers.Count > 0 && !wr.Vouchers.Any(v => v.Authorization == null)) wr.AssociatedVoucherType = null;
        foreach (var id in removed)
        {
            wr.Attachments.RemoveAll(x => x.Id == id);
            Data.Files.Remove(id.Value);
        }
        foreach (var (x, bytes) in uploads)
        {
            var id = NextId(Data.Files.Keys.Concat(Data.WorkRequests.SelectMany(w => w.Attachments).Select(f => f.Id)));
            Data.Files[id] = bytes;
            wr.Attachments.Add(new Attachment(id, wr.Id, WorkRequestEntity, J.S(x, "name") ?? J.S(x, "fileName") ?? $"attachment-{id}",
                J.S(x, "description"), J.S(x, "fileType"), bytes.Length, J.S(x, "entity") ?? $"Work request {wr.Number}",
                WorkRequestEntity, J.D(x, "date") ?? DateTime.Now));
        }
        return (wr, sync == 4 ? $"Work request {wr.Number}: changes applied." : $"Work request {wr.Number} updated.");
    }

    /// <summary>Checks the editable fields of a posted request and returns what sets them.</summary>
    Action<WorkRequest> Fields(User u, WorkRequest wr, JsonNode n)
    {
        var assetId = J.I(J.N(n, "asset"), "id") ?? 0;
        var asset = assetId == 0 ? null : Data.Assets.FirstOrDefault(a => a.Id == assetId) ?? throw new Problem($"Asset {assetId} does not exist.");
        var layoutId = J.G(J.N(n, "layout"), "id") is Guid g && g != Guid.Empty ? g : asset?.IdLayout;
        if (layoutId is Guid l && !Data.Layouts.Any(x => x.Id == l)) throw new Problem($"Layout {l} does not exist.");
        var urgency = ParameterOf(J.N(n, "urgencyLevel"), "NU");
        var project = ParameterOf(J.N(n, "project"), "PY");
        var staffId = J.I(J.N(n, "petitioner"), "id") is int s && s > 0 ? s : u.StaffId;
        if (StaffOf(staffId) == null) throw new Problem($"Staff {staffId} does not exist.");
        var categoryId = J.G(J.N(n, "category"), "id");
        if (categoryId is Guid c && !Data.Categories.Any(x => x.Id == c && !x.IsContainer)) throw new Problem($"Category {c} does not exist or is a container.");
        var authorize = J.B(n, "authorize");
        var decided = authorize != null && authorize != wr.Authorize;
        if (decided && !(u.IsAdministrator || u.CanAuthorizeRequest)) throw new Problem("You may not authorize work requests.");
        var reading = J.Dbl(n, "reading");
        return w =>
        {
            w.GenerationDate = J.D(n, "generatedDate") ?? (w.GenerationDate == default ? DateTime.Now : w.GenerationDate);
            w.RequiredDate = J.D(n, "requiredDate");
            w.Observations = J.S(n, "observations");
            w.AssetId = assetId;
            w.LayoutId = layoutId;
            w.UrgencyLevelId = urgency?.Id;
            w.ProjectId = project?.Id;
            w.StaffId = staffId;
            w.CategoryId = categoryId;
            w.AssetStop = J.B(n, "assetStop") ?? false;
            if (reading != w.Reading) w.ReadingId = reading == null ? null : NextId(Data.WorkRequests.Select(x => x.ReadingId ?? 0));
            w.Reading = reading;
            w.Authorize = authorize ?? w.Authorize;
            Describe(w);
            if (decided) AddState(u, w, authorize == true ? 5 : 6);
        };
    }

    /// <summary>Checks a posted accordance (the rating of a request whose work order is closed) and returns what applies it.</summary>
    Action<WorkRequest> Rate(User u, WorkRequest wr, JsonNode a, JsonNode n)
    {
        if (wr.WorkOrderCloseDate == null) throw new Problem($"Work request {wr.Number} has no closed work order to rate.");
        var type = ParameterOf(J.N(a, "type"), "TC") ?? throw new Problem("The accordance needs a type (a TC parameter).");
        var rating = J.Dbl(a, "rating") ?? throw new Problem("The accordance needs a rating.");
        var details = J.S(a, "details");
        var rows = J.A(n, "accordances").Select(x => (Config: J.G(x, "configurationId") ?? Guid.Empty, Rating: J.Dbl(x, "rating") ?? rating, Details: J.S(x, "details"))).ToList();
        if (rows.Count == 0) rows.Add((Guid.Empty, rating, details));
        if (rows.Where(r => !Data.AccordanceConfiguration.Any(c => c.Guid == r.Config)).Select(r => (Guid?)r.Config).FirstOrDefault() is Guid unknown)
            throw new Problem($"Accordance configuration {unknown} does not exist.");
        return w =>
        {
            w.Accordance = type.Parameter1 == "1" || rating >= Threshold;
            w.AccordanceTypeId = type.Id;
            w.AccordanceType = type.Description;
            w.AccordanceRating = rating;
            w.AccordanceDetails = details;
            w.Accordances = rows.Select(r => new Accordance(Guid.NewGuid(), r.Config, w.Id, r.Details, r.Rating)).ToList();
            var state = w.Accordance == true ? 11 : 19;
            if (w.State != state) AddState(u, w, state);
        };
    }

    /// <summary>Fills the descriptions of a request from the ids it refers to.</summary>
    void Describe(WorkRequest w)
    {
        var asset = Data.Assets.FirstOrDefault(a => a.Id == w.AssetId);
        (w.Asset, w.AssetKey, w.AssetRecordReadings) = (asset?.Description, asset?.Key, asset?.RecordReadings ?? false);
        var urgency = Data.Parameters.FirstOrDefault(p => p.Id == w.UrgencyLevelId);
        (w.UrgencyLevel, w.Parameter1Urgency, w.Parameter3Urgency) = (urgency?.Description, urgency?.Parameter1, urgency?.Parameter3);
        w.Project = Data.Parameters.FirstOrDefault(p => p.Id == w.ProjectId)?.Description;
        w.AccordanceType = Data.Parameters.FirstOrDefault(p => p.Id == w.AccordanceTypeId)?.Description ?? w.AccordanceType;
        var petitioner = StaffOf(w.StaffId);
        (w.StaffName, w.StaffLastname) = (petitioner?.Names, petitioner?.LastName);
        var attendant = StaffOf(w.AttendantId);
        (w.AttendantName, w.AttendantLastName) = (attendant?.Names, attendant?.LastName);
        w.Category = Data.Categories.FirstOrDefault(c => c.Id == w.CategoryId)?.Description;
    }

    void AddState(User u, WorkRequest w, int state)
    {
        var s = StaffOf(u.StaffId);
        w.State = state;
        w.States.Add(new StateChange(w.Id, state, s?.Names, s?.LastName, DateTime.Now));
    }

    static void Allow(User u, Func<Permission, bool> right, string what)
    {
        if (!u.IsAdministrator && !u.Permissions.Any(p => p.OptionId == WorkRequestMenu && right(p)))
            throw new Problem($"You may not {what} work requests.");
    }

    Parameter ParameterOf(JsonNode reference, string type) => J.I(reference, "id") is int id && id != 0
        ? Data.Parameters.FirstOrDefault(p => p.Id == id && p.TypeId == type) ?? throw new Problem($"There is no {type} parameter {id}.")
        : null;

    Staff StaffOf(int? id) => Data.Staff.FirstOrDefault(s => s.Id == id);

    int FieldTypeOf(int customField) => Data.FieldConfiguration.FirstOrDefault(c => c.CustomField == customField)?.Type ?? 2;

    double Threshold => double.TryParse(Data.SystemConfiguration.FirstOrDefault(c => c.SystemParameterId == 78)?.Value,
        NumberStyles.Float, CultureInfo.InvariantCulture, out var t) ? t : 1;

    static int NextId(IEnumerable<int> ids) => ids.DefaultIfEmpty(0).Max() + 1;

    // ---- files

    public (Voucher, WorkRequest)? FindVoucher(User u, int id) => WorkRequestsFor(u)
        .SelectMany(w => w.Vouchers.Select(v => (v, w))).Where(x => x.v.Id == id).Cast<(Voucher, WorkRequest)?>().FirstOrDefault();

    public (Attachment, byte[])? FindFile(User u, int id) => WorkRequestsFor(u).SelectMany(w => w.Attachments)
        .Where(a => a.Id == id && Data.Files.ContainsKey(id)).Select(a => ((Attachment, byte[])?)(a, Data.Files[id])).FirstOrDefault();

    public object AddDiagnostic(User u, JsonNode body)
    {
        var file = J.S(body, "file");
        if (string.IsNullOrEmpty(file)) throw new Problem("The diagnostic has no file.");
        var d = new Diagnostic(J.I(body, "userId") ?? u.Id, J.S(body, "deviceId"), DateTime.Now, Convert.FromBase64String(file));
        Diagnostics.Add(d);
        return Message(true, $"Stored {d.File.Length} bytes from user {d.UserId}.");
    }
}

/// <summary>Lenient readers of posted JSON: names match in any case, numbers may come quoted, dates as text or parts.</summary>
public static class J
{
    public static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };

    public static JsonNode N(JsonNode o, string key) => o is JsonObject obj && obj.TryGetPropertyValue(key, out var v) ? v : null;

    public static IEnumerable<JsonNode> A(JsonNode o, string key) => N(o, key) is JsonArray a ? a.Where(x => x != null) : [];

    public static string S(JsonNode o, string key) => N(o, key) is JsonValue v
        ? v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString() : null;

    public static double? Dbl(JsonNode o, string key) => Number(N(o, key));

    public static int? I(JsonNode o, string key) => Number(N(o, key)) is double d ? (int)d : null;

    public static bool? B(JsonNode o, string key) => N(o, key) is JsonValue v ? v.GetValueKind() switch
    {
        JsonValueKind.True => true,
        JsonValueKind.False => false,
        JsonValueKind.String => bool.TryParse(v.GetValue<string>(), out var b) ? b : null,
        JsonValueKind.Number => v.GetValue<double>() != 0,
        _ => null,
    } : null;

    public static Guid? G(JsonNode o, string key) => Guid.TryParse(S(o, key), out var g) ? g : null;

    public static DateTime? D(JsonNode o, string key) => Date(N(o, key));

    /// <summary>A SynchronizationState given as a number or as its (camelCase) name.</summary>
    public static int Sync(JsonNode n) => Number(n) is double d ? (int)d : n is JsonValue v && v.GetValueKind() == JsonValueKind.String
        ? v.GetValue<string>().ToLowerInvariant() switch
    {
        "synchronized" => 0, "new" => 1, "updated" => 2, "deleted" => 3, "childupdated" => 4, _ => -1,
    } : -1;

    static double? Number(JsonNode n) => n is JsonValue v ? v.GetValueKind() switch
    {
        JsonValueKind.Number => v.GetValue<double>(),
        JsonValueKind.String => double.TryParse(v.GetValue<string>(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null,
        _ => null,
    } : null;

    static DateTime? Date(JsonNode n)
    {
        if (n is JsonValue v && v.GetValueKind() == JsonValueKind.String)
            return DateTime.TryParse(v.GetValue<string>(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : null;
        if (n is not JsonObject o) return null;
        if (I(o, "year") is int y && I(o, "month") is int m && I(o, "day") is int day)
            return new DateTime(y, m, day, I(o, "hour") ?? I(o, "hours") ?? 0, I(o, "minute") ?? I(o, "minutes") ?? 0, I(o, "second") ?? I(o, "seconds") ?? 0);
        return o.Select(p => Date(p.Value)).FirstOrDefault(d => d != null);
    }
}
