// Stands in for the claims server, which can't be had here: the 18 REST calls the app makes
// (shared/api.md), served by an ASP.NET Core minimal API over the in-memory Store.
// Tokens are "userId.expiry.HMAC" signed with the seed's secret, so they outlive a restart.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.StaticFiles;

namespace ClaimsApi;

public static class ClaimsServer
{
    const long MaxBody = 512L * 1024 * 1024;
    const string V2 = "/api/mobile/v2";
    static readonly string[] GetOrPost = ["GET", "POST"];

    /// <summary>Builds the app and maps its routes. Args: --urls URL, and --data PATH for the seed
    /// (default: seed.json beside the binary).</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.WebHost.ConfigureKestrel(k => k.Limits.MaxRequestBodySize = MaxBody);
        builder.Services.Configure<FormOptions>(f => { f.MultipartBodyLengthLimit = MaxBody; f.ValueLengthLimit = int.MaxValue; });
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var data = Array.IndexOf(args, "--data") is var i and >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        var store = Store.Load(data ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
        builder.Services.AddSingleton(store);
        var app = builder.Build();

        app.Use(async (ctx, next) =>
        {
            try { await next(ctx); }
            catch (Exception e) when (!ctx.Response.HasStarted)
            {
                var status = e switch { BadHttpRequestException b => b.StatusCode, JsonException or FormatException or Problem => 400, _ => 500 };
                await Error(status, status == 500 ? "An error has occurred." : "The request is invalid.", e.Message).ExecuteAsync(ctx);
            }
        });

        app.MapPost("/token", Async(ctx => Token(ctx, store)));

        app.MapMethods(V2 + "/users/login/{id:int}", GetOrPost, (HttpContext ctx, int id) => Authed(ctx, store, u => UserById(store, u, id)));
        app.MapMethods(V2 + "/users/{id:int}", GetOrPost, (HttpContext ctx, int id) => Authed(ctx, store, u => UserById(store, u, id)));
        app.MapMethods(V2 + "/users/logout/{id:int}", GetOrPost, (HttpContext ctx, int id) => Authed(ctx, store, u => Results.Json(u.Id == id)));
        app.MapPost(V2 + "/users/claims/register", Async(async ctx =>
        {
            var body = await ReadJson(ctx);
            return store.Json(() => store.Register(body));
        }));
        app.MapGet(V2 + "/users/get-login-configuration", () => store.Json(() => store.Data.LoginConfiguration));

        app.MapGet(V2 + "/entities/parameters", (HttpContext ctx) => Authed(ctx, store, _ => store.Json(() => store.Data.Parameters)));
        app.MapGet(V2 + "/entities/assets", (HttpContext ctx) => Authed(ctx, store, _ => store.Json(() => store.Data.Assets)));
        app.MapGet(V2 + "/entities/staff", (HttpContext ctx) => Authed(ctx, store, _ => store.Json(() => store.Data.Staff)));
        app.MapGet(V2 + "/entities/layout", (HttpContext ctx) => Authed(ctx, store, _ => store.Json(() => store.Data.Layouts)));
        app.MapGet(V2 + "/entities/field-configuration", (HttpContext ctx) => Authed(ctx, store, _ => store.Json(() => store.Data.FieldConfiguration)));
        app.MapGet(V2 + "/entities/category", (HttpContext ctx) => Authed(ctx, store, _ => store.Json(() => store.Data.Categories)));

        app.MapGet(V2 + "/workrequests/claims", (HttpContext ctx) => Authed(ctx, store, u => store.Json(() => store.WorkRequestsFor(u))));
        app.MapGet(V2 + "/workrequests/accordance-configuration", (HttpContext ctx) =>
            Authed(ctx, store, _ => store.Json(() => store.Data.AccordanceConfiguration)));
        app.MapPost(V2 + "/workrequests", Async(ctx => Authed(ctx, store, async u => await ReadJson(ctx) is JsonArray items
            ? store.Json(() => store.Save(u, items))
            : Error(400, "The request is invalid.", "The body must be a JSON array of work requests."))));

        app.MapGet(V2 + "/vouchers/get-stock-receipt/{voucherId:int}", (HttpContext ctx, int voucherId) => Authed(ctx, store, u =>
            store.Locked(() => store.FindVoucher(u, voucherId)) is ({ } voucher, { } wr)
                ? Results.File(Report(voucher, wr), "application/pdf", $"voucher-{voucher.Number}.pdf")
                : Error(404, "Voucher not found.", $"There is no voucher {voucherId} for this user.")));
        app.MapGet("/api/attachment/get-file/{attachmentId:int}/false", (HttpContext ctx, int attachmentId) => Authed(ctx, store, u =>
            store.Locked(() => store.FindFile(u, attachmentId)) is ({ } file, { } bytes)
                ? Results.File(bytes, ContentType(file), file.Name)
                : Error(404, "Attachment not found.", $"There is no attachment {attachmentId} for this user.")));
        app.MapPost(V2 + "/diagnostics/upload", Async(ctx => Authed(ctx, store, async u =>
        {
            var body = await ReadJson(ctx);
            return store.Json(() => store.AddDiagnostic(u, body));
        })));
        return app;
    }

    /// <summary>Marks an async handler as a route handler, so that its IResult is written (a bare
    /// Func&lt;HttpContext, Task&gt; would be taken for a RequestDelegate and its result dropped).</summary>
    static Delegate Async(Func<HttpContext, Task<IResult>> handler) => handler;

    // ---- tokens

    static async Task<IResult> Token(HttpContext ctx, Store store)
    {
        if (!ctx.Request.HasFormContentType) return Refuse("invalid_request", "The request must be form-urlencoded.");
        var form = await ctx.Request.ReadFormAsync();
        if (form["grant_type"] != "password") return Refuse("unsupported_grant_type", "Only the password grant is supported.");
        var user = store.Locked(() => store.SignIn(form["username"], form["password"]));
        if (user == null) return Refuse("invalid_grant", "The user name or password is incorrect.");
        var now = DateTimeOffset.UtcNow;
        var lifetime = store.Data.TokenLifetimeSeconds;
        var expires = now.AddSeconds(lifetime);
        return Results.Json(new Dictionary<string, object>
        {
            ["access_token"] = Sign(store, user, expires.ToUnixTimeSeconds()), ["token_type"] = "bearer",
            ["expires_in"] = lifetime, ["UserID"] = user.Id.ToString(), ["DeviceID"] = form["device_id"].ToString(),
            ["Version"] = "2", [".issued"] = now.ToString("R"), [".expires"] = expires.ToString("R"),
        });
    }

    /// <summary>"userId.expiry.MAC", the MAC also covering the user name, so that a token never passes for
    /// another user who got the same id after a restart.</summary>
    static string Sign(Store store, User user, long expires)
    {
        var payload = $"{user.Id}.{expires}";
        var mac = HMACSHA256.HashData(Encoding.UTF8.GetBytes(store.Data.TokenSecret),
            Encoding.UTF8.GetBytes($"{payload}.{user.Username.ToLowerInvariant()}"));
        return payload + "." + Convert.ToHexString(mac);
    }

    /// <summary>The user of a valid, unexpired token in Authorization (raw or Bearer) or Token; else null.</summary>
    static User Caller(HttpContext ctx, Store store)
    {
        foreach (var header in ctx.Request.Headers.Authorization.Concat(ctx.Request.Headers["Token"]))
        {
            var token = header?.Trim() ?? "";
            if (token.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) token = token[7..].Trim();
            var parts = token.Split('.');
            if (parts.Length != 3 || !int.TryParse(parts[0], out var id) || !long.TryParse(parts[1], out var expires)) continue;
            if (expires <= DateTimeOffset.UtcNow.ToUnixTimeSeconds()) continue;
            if (store.Locked(() => store.FindUser(id)) is User user
                && CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(Sign(store, user, expires)), Encoding.UTF8.GetBytes(token)))
                return user;
        }
        return null;
    }

    static IResult Authed(HttpContext ctx, Store store, Func<User, IResult> f) => Caller(ctx, store) is User u ? f(u) : Denied();

    static async Task<IResult> Authed(HttpContext ctx, Store store, Func<User, Task<IResult>> f) =>
        Caller(ctx, store) is User u ? await f(u) : Denied();

    static IResult Denied() => Error(401, "Authorization has been denied for this request.", "The token is missing, invalid or expired.");

    // ---- answers

    static IResult UserById(Store store, User caller, int id)
    {
        if (id != caller.Id && !caller.IsAdministrator) return Error(403, "Forbidden.", $"User {caller.Id} may not read user {id}.");
        return store.Locked(() => store.FindUser(id)) is User user
            ? store.Json(() => store.UserPayload(user))
            : Error(404, "User not found.", $"There is no user {id}.");
    }

    static byte[] Report(Voucher v, WorkRequest w) => Pdf.FromLines($"Stock receipt - voucher {v.Number}",
    [
        $"Voucher number: {v.Number} (id {v.Id})",
        $"Type: {v.VoucherType} ({v.VoucherTypeParameter1})",
        $"Created: {v.CreatedDate:yyyy-MM-dd HH:mm}",
        $"Responsible: {v.ResponsibleLastname}, {v.ResponsibleName}",
        $"Total cost: {v.CurrencySymbol} {v.TotalCost.ToString("N2", System.Globalization.CultureInfo.InvariantCulture)}",
        $"Authorization: {(v.Authorization == null ? "pending" : v.Authorization == true ? "authorized" : "not authorized")}",
        $"Authorization details: {v.Details}",
        "",
        $"Work request: {w.Number}",
        $"Asset: {w.AssetKey} {w.Asset}",
        $"Category: {w.Category}",
        $"Petitioner: {w.StaffLastname}, {w.StaffName}",
        $"Observations: {w.Observations}",
    ]);

    static string ContentType(Attachment a) => a.FileType?.Contains('/') == true ? a.FileType
        : new FileExtensionContentTypeProvider().TryGetContentType(a.Name ?? "", out var type) ? type : "application/octet-stream";

    static async Task<JsonNode> ReadJson(HttpContext ctx)
    {
        using var buffer = new MemoryStream();
        await ctx.Request.Body.CopyToAsync(buffer);
        if (buffer.Length == 0) throw new Problem("The request has no body.");
        buffer.Position = 0;
        return JsonNode.Parse(buffer, J.Options);
    }

    static IResult Error(int status, string message, string detail) =>
        Results.Json(new Dictionary<string, string> { ["Message"] = message, ["ExceptionMessage"] = detail }, statusCode: status);

    static IResult Refuse(string error, string description) =>
        Results.Json(new Dictionary<string, string> { ["error"] = error, ["error_description"] = description }, statusCode: 400);
}
