// Stand-in of the BSS platform's REST API for local runs and tests, written from the client library's calls
// (001_SyvivioPlatformApiClient/src/Syvivio.Platform.Api.Client: BssClient, BssSystemClient, Fetch, OAuth2BssClientHandler).
// It is not the platform: one generic in-memory JSON store keyed by URL path, filled from seed.json.
//   dotnet run --project stubs/BssPlatform -- --urls http://127.0.0.1:5080 [--Seed <file>] [--TokenLifetimeSeconds <n>]
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using BssPlatform;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
var app = builder.Build();

var seedPath = builder.Configuration["Seed"] is { Length: > 0 } given ? Path.GetFullPath(given) : Path.Combine(AppContext.BaseDirectory, "seed.json");
var seed = JsonNode.Parse(File.ReadAllText(seedPath))!.AsObject();
var credentials = seed["credentials"]!.AsObject();
string Credential(string name) => credentials[name]?.ToString() ?? "";
var lifetime = builder.Configuration.GetValue<int?>("TokenLifetimeSeconds") ?? credentials["tokenLifetimeSeconds"]?.GetValue<int>() ?? 3600;
var store = new Store(seed["store"]!.AsObject());
var tokens = new ConcurrentDictionary<string, DateTimeOffset>();
app.Logger.LogInformation("BSS platform stand-in: seed {Seed}, tokens live {Lifetime} s", seedPath, lifetime);

app.Map("/{**path}", async (HttpContext context, string? path) =>
{
    var request = context.Request;
    path = (path ?? "").Trim('/').ToLowerInvariant();
    if (path == "oauth/token")
        return request.Method == "POST" ? await SignIn(request) : Results.StatusCode(405);
    if (!Authorized(request))
        return Results.Unauthorized();
    JsonNode? body;
    try
    {
        var text = await new StreamReader(request.Body).ReadToEndAsync();
        body = string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
    }
    catch (JsonException e) { return Results.BadRequest(new { error = e.Message }); }
    var version3 = request.Headers["X-Api-Version"].ToString() == "3";
    return store.Handle(request.Method, path, request.Query, version3, body);
});

app.Run();

async Task<IResult> SignIn(HttpRequest request)
{
    if (!request.HasFormContentType)
        return Results.BadRequest(new { error = "invalid_request" });
    var form = await request.ReadFormAsync();
    if (form["grant_type"] != "password")
        return Results.BadRequest(new { error = "unsupported_grant_type" });
    if (form["client_id"] != Credential("clientKey") || form["client_secret"] != Credential("clientSecret")
        || form["username"] != Credential("username") || form["password"] != Credential("password"))
        return Results.Json(new { error = "invalid_grant" }, statusCode: 401);
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
    tokens[token] = DateTimeOffset.UtcNow.AddSeconds(lifetime);
    return Results.Json(new Dictionary<string, object> { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = lifetime });
}

bool Authorized(HttpRequest request)
{
    var header = request.Headers.Authorization.ToString();
    var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : "";
    if (token.Length > 0 && token == Credential("apiToken"))
        return true;
    if (tokens.TryGetValue(token, out var expires) && expires <= DateTimeOffset.UtcNow)
        tokens.TryRemove(token, out _); // expired
    return tokens.ContainsKey(token);
}

/// <summary>The store: collections (JSON arrays) and documents (JSON objects) by lower-case URL path.</summary>
sealed class Store(JsonObject seed)
{
    // The fields that the client's models mark [Include("name")], by the collection that holds them: (field, include name)
    private static readonly Dictionary<string, (string Field, string Name)[]> IncludeOnly = new()
    {
        ["accounts"] = [("billingAddress", "billingaddress"), ("customFields", "customfields")],
        ["contacts"] = [("customFields", "customfields")],
        ["products"] = [("customFields", "customfields"), ("characteristics", "characteristics"), ("addons", "addons")],
        ["subscriptions"] = [("pricingInfo", "pricinginfo"), ("characteristics", "characteristics"), ("customFields", "customfields"),
                             ("synchronizationInfo", "synchronization"), ("addons", "addons")],
    };

    // POST to <item>/<action>: the status it records (changequantity copies the quantity instead)
    private static readonly Dictionary<string, string?> Actions = new()
    {
        ["cancel"] = "Cancelled", ["suspend"] = "Suspended", ["activate"] = "Active",
        ["execute"] = "Completed", ["skipprovisioning"] = "Completed", ["changequantity"] = null,
    };

    // Collections whose new ids are Guids when they hold no item yet
    private static readonly HashSet<string> GuidCollections =
        ["subscriptions", "orders", "products", "invoices", "assets", "futureactions", "paymentmethods", "addons", "items", "currencies", "units"];

    // Part of the stand-in: the V2 models name or shape some fields otherwise than V3. The store holds the V3 shape; V2 bodies
    // and answers pass through these pairs, by the collection's name: (V2 path, V3 path), where a/b is field b of object a
    private static readonly Dictionary<string, (string V2, string V3)[]> Version2 = new()
    {
        ["accounts"] = [("enableOrdering", "orderingEnabled"), ("enableReselling", "resellingEnabled"), ("isTaxable", "taxable"),
                        ("creaditLimitAmount", "creditLimit"), ("separateInvoicesEnabled", "separateInvoices"),
                        ("autoInvoiceNotificationEnabled", "autoInvoiceNotification"), ("taxAuthority", "taxAuthority/name")],
        ["subscriptions"] = [("unit", "unit/name"), ("billingAccount", "billingTo"), ("createdDate", "createdAt"), ("isRenewAutomatically", "automaticRenewal")],
        ["paymentmethods"] = [("active", "isActive"), ("default", "isDefault"), ("storefrontUse", "isStorefrontUse")],
        ["pricelists"] = [("currency/mnemonic", "currency")],
    };

    private readonly Dictionary<string, JsonNode?> _paths =
        seed.ToDictionary(p => p.Key.Trim('/').ToLowerInvariant(), p => p.Value?.DeepClone());

    // Part of the stand-in: the custom field definitions (group; field id, name, apiField) that the seed holds, by field id
    private readonly Dictionary<string, (JsonObject Group, JsonObject Field)> _customFields = Definitions(seed);
    private readonly Lock _lock = new();

    private readonly record struct Found(JsonNode? Node, JsonArray? Collection = null, string? CollectionPath = null)
    {
        public bool IsItem => Collection != null && Node is JsonObject;
    }

    public IResult Handle(string method, string path, IQueryCollection query, bool version3, JsonNode? body)
    {
        if (path.StartsWith("system/")) // the system client's routes name the same items
            path = path["system/".Length..];
        var segments = path.Split('/');
        lock (_lock)
        {
            try
            {
                // <collection>/invoiced adds to the collection; <collection>/<name> with the body's <item>Id adds under that item
                if (method == "POST" && segments is [.., "invoiced"])
                    segments = segments[..^1];
                if (method == "POST" && segments is [var owners, var name] && Resolve(string.Join('/', segments)).Node == null
                    && body is JsonObject named && Get(named, owners.TrimEnd('s') + "Id") is JsonValue ownerId)
                    segments = [owners, Text(ownerId), name];
                path = string.Join('/', segments);
                if (!version3 && method == "PUT" && segments is [_, _, "syncoptions"] && body is JsonObject options)
                    return SyncOptions(segments[..2], options);
                var actionAt = segments.Length;
                while (actionAt > 1 && Actions.ContainsKey(segments[actionAt - 1])) actionAt--;
                if (method is "POST" or "PUT" && actionAt < segments.Length)
                {
                    var target = Resolve(string.Join('/', segments[..actionAt]));
                    return target.IsItem ? Json(Act((JsonObject)target.Node!, target.Collection, segments[^1], body)) : Results.NotFound();
                }
                var found = Resolve(path);
                switch (method)
                {
                    case "GET" when found.Node is JsonArray collection:
                        return Json(List(collection, path, query, version3));
                    case "GET" when found.Node != null:
                        var answer = Strip(found.Node.DeepClone(), found.CollectionPath, Includes(query));
                        return Json(version3 ? answer : Translate(answer, found.CollectionPath, false));
                    case "POST" when found.Node is JsonArray collection:
                        return Json(Add(collection, path, body, version3));
                    case "POST" when found.Node == null && ParentExists(path):
                        var created = new JsonArray();
                        if (Resolve(string.Join('/', segments[..^1])) is { IsItem: true } parent)
                            Set((JsonObject)parent.Node!, segments[^1], created); // held by the item, as its include shows it
                        else
                            _paths[path] = created;
                        return Json(Add(created, path, body, version3));
                    case "PUT" when found.IsItem && body is JsonObject fields:
                        Merge((JsonObject)found.Node!, fields);
                        return Json(found.Node!.DeepClone());
                    case "PUT" when !found.IsItem && !_paths.ContainsKey(path) && Resolve(string.Join('/', segments[..^1])) is { IsItem: true } item:
                        // a field of the item: externalid {externalId} sets its externalId, customfields [{id, value}] its values
                        var held = (JsonObject)item.Node!;
                        var inner = body is JsonObject one ? Key(one, segments[^1]) : null; // {externalId} for externalid
                        var field = inner ?? segments[^1];
                        Set(held, field, Value(held, field, Camel(inner != null ? body![inner] : body)));
                        Touch(held);
                        return Json(body is JsonObject ? body : Get(held, field)?.DeepClone());
                    case "PUT" when !found.IsItem && ParentExists(path):
                        _paths[path] = body?.DeepClone();
                        return Json(body);
                    case "PATCH" when found.IsItem && body is JsonArray operations:
                        JsonPatch((JsonObject)found.Node!, operations);
                        return Json(found.Node!.DeepClone());
                    case "PATCH" when body is JsonObject fields: // e.g. subscriptions/{id}/trial/enddate {endDate}
                        for (var n = segments.Length; n > 0; n--)
                            if (Resolve(string.Join('/', segments[..n])) is { IsItem: true } owner)
                            {
                                Merge((JsonObject)owner.Node!, fields);
                                return Json(Get((JsonObject)owner.Node!, segments[^1])?.DeepClone() ?? owner.Node!.DeepClone());
                            }
                        return Results.NotFound();
                    case "DELETE" when found.IsItem:
                        found.Collection!.Remove(found.Node);
                        return Results.NoContent();
                    case "POST" or "PUT" or "PATCH":
                        return found.Node == null ? Results.NotFound() : Results.StatusCode(405);
                    default:
                        return Results.NotFound();
                }
            }
            catch (Exception e) when (e is FormatException or InvalidOperationException or ArgumentException)
            {
                return Results.BadRequest(new { error = e.Message });
            }
        }
    }

    // The store's path itself, else an item (by id) of the parent collection, else a field of the parent object
    private Found Resolve(string path)
    {
        if (_paths.TryGetValue(path, out var node))
            return new Found(node);
        var slash = path.LastIndexOf('/');
        if (slash < 0)
            return default;
        var parentPath = path[..slash];
        var last = path[(slash + 1)..];
        return Resolve(parentPath).Node switch
        {
            JsonArray collection when collection.FirstOrDefault(i => string.Equals(IdOf(i), last, StringComparison.OrdinalIgnoreCase)) is { } item
                => new Found(item, collection, parentPath),
            JsonObject parent when Get(parent, last) is { } field => new Found(field),
            null when !parentPath.Contains('/') => Nested(parentPath, last), // addons/{id}: an addon that a subscription holds
            _ => default,
        };
    }

    // A new path may hang under a collection or an item that exists, not under an unknown item
    private bool ParentExists(string path)
    {
        var segments = path.Split('/');
        return segments.Length < 3 || Resolve(string.Join('/', segments[..^1])).Node != null
            || Resolve(string.Join('/', segments[..^2])).Node is not JsonArray;
    }

    private JsonNode List(JsonArray collection, string path, IQueryCollection query, bool version3)
    {
        IEnumerable<JsonNode?> items = version3 ? collection : collection.Select(i => Translate(i?.DeepClone(), path, false)).ToList();
        if (query["$filter"].ToString() is { Length: > 0 } filter)
            items = items.Where(OData.Filter(filter)).ToList();
        if (query["orderBy"].ToString() is { Length: > 0 } orderBy)
            items = OData.OrderBy(items, orderBy);
        var includes = Includes(query);
        var all = items.Select(i => Strip(i?.DeepClone(), path, includes)).ToList();
        if (!query.ContainsKey("page") && !query.ContainsKey("size"))
            return new JsonArray([.. all]);

        var page = Number(query, "page", 1);
        var size = Number(query, "size", 100);
        var pages = (all.Count + size - 1) / size;
        var paging = new JsonObject { ["page"] = page, ["size"] = size };
        if (!version3) paging["offset"] = (page - 1) * size;
        paging["totalCount"] = all.Count;
        paging[version3 ? "totalPages" : "pageCount"] = pages;
        JsonObject? Link(int to) => to < 1 || to > pages ? null : new JsonObject
        {
            ["uri"] = "/" + path + "?" + string.Join("&", query.Where(q => q.Key is not ("page" or "size"))
                .Select(q => q.Key + "=" + Uri.EscapeDataString(q.Value.ToString())).Append($"page={to}&size={size}")),
            ["method"] = "GET",
        };
        return new JsonObject
        {
            ["data"] = new JsonArray([.. all.Skip((page - 1) * size).Take(size)]),
            ["paging"] = paging,
            ["links"] = new JsonObject { ["first"] = Link(1), ["previous"] = Link(page - 1), ["next"] = Link(page + 1), ["last"] = Link(pages) },
        };
    }

    private static int Number(IQueryCollection query, string name, int otherwise) =>
        !query.ContainsKey(name) ? otherwise
        : int.TryParse(query[name], out var n) && n > 0 ? n
        : throw new FormatException($"{name} must be a whole number from 1.");

    private static HashSet<string> Includes(IQueryCollection query) =>
        query["include"].SelectMany(v => (v ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

    private static JsonNode? Strip(JsonNode? item, string? collectionPath, HashSet<string> includes)
    {
        if (item is JsonObject o && collectionPath != null && IncludeOnly.TryGetValue(collectionPath, out var fields))
            foreach (var (field, name) in fields)
                if (!includes.Contains(name) && Key(o, field) is { } key)
                    o.Remove(key);
        return item;
    }

    private JsonNode Act(JsonObject item, JsonArray? collection, string action, JsonNode? body)
    {
        if (Actions[action] is { } status)
        {
            if (Get(item, "status") is JsonObject named) Set(named, "name", status);
            else if (Get(item, "status") == null && collection?.OfType<JsonObject>().Any(i => Get(i, "status") is JsonObject) == true)
                Set(item, "status", new JsonObject { ["name"] = status }); // as the collection's items hold it (orders, invoices)
            else Set(item, "status", status);
            if (action is "execute" or "skipprovisioning")
                Set(item, "executionStatus", new JsonObject { ["status"] = status });
        }
        else
            Set(item, "quantity", (body is JsonObject b ? Get(b, "quantity") : null)?.DeepClone()
                ?? throw new FormatException("The body must give the quantity."));
        Touch(item);
        return action is "suspend" or "activate"
            ? new JsonObject { ["succeed"] = true, ["errors"] = new JsonArray() }
            : item.DeepClone();
    }

    private JsonNode Add(JsonArray collection, string path, JsonNode? body, bool version3)
    {
        if (Camel(body) is not JsonObject fields)
            throw new FormatException("The body must be a JSON object.");
        var ids = collection.Select(IdOf).OfType<string>().ToList();
        var given = Get(fields, "id");
        // Just an id under an item links the item of that id of the top-level collection of that name (accounts/1/pricelists {id})
        if (fields.Count == 1 && given is JsonValue && path.Contains('/') && _paths.GetValueOrDefault(path.Split('/')[^1]) is JsonArray top
            && top.FirstOrDefault(i => IdOf(i) == IdOf(fields)) is { } linked)
        {
            if (!ids.Contains(IdOf(fields)!))
                collection.Add(linked.DeepClone());
            return linked.DeepClone();
        }
        JsonNode id = given is JsonValue && !IsDefault(given) && !ids.Contains(IdOf(fields)!, StringComparer.OrdinalIgnoreCase)
            ? given.DeepClone()
            : (ids.Count > 0 ? ids.Any(i => Guid.TryParse(i, out _)) : path.Split('/').Any(GuidCollections.Contains))
                ? Guid.NewGuid().ToString()
                : ids.Select(i => long.TryParse(i, out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
        var item = new JsonObject { ["id"] = id };
        foreach (var (key, value) in fields.ToList().Where(p => !p.Key.Equals("id", StringComparison.OrdinalIgnoreCase)))
        {
            fields.Remove(key);
            item[key] = Value(item, key, value);
        }
        if (!version3)
            Translate(item, path, true);
        // A reference sent as <name>Id is read back as <name> {id}, as the models hold it (billToAccountId -> billToAccount),
        // unless the collection's items hold <name> as a plain value (currencyId -> currency "USD")
        foreach (var (key, value) in item.ToList())
            if (key.Length > 2 && key.EndsWith("Id") && value is JsonValue && Key(item, key[..^2]) == null
                && !collection.OfType<JsonObject>().Any(i => Get(i, key[..^2]) is JsonValue))
                item[key[..^2]] = new JsonObject { ["id"] = value.DeepClone() };
        if (collection.OfType<JsonObject>().Any(i => Key(i, "createdAt") != null)) // stamped like the collection's items
            foreach (var stamp in new[] { "createdAt", "updatedAt" })
                if (Key(item, stamp) == null) item[stamp] = DateTimeOffset.UtcNow.ToString("o");
        collection.Add(item);
        return item.DeepClone();
    }

    private void Merge(JsonObject item, JsonObject fields)
    {
        foreach (var (key, value) in ((JsonObject)Camel(fields)!).ToList())
            if (!key.Equals("id", StringComparison.OrdinalIgnoreCase))
                Set(item, key, Value(item, key, value?.DeepClone()));
        Touch(item);
    }

    // JSON Patch (RFC 6902) op add, replace and remove on paths like /name or /billingAddress/city; names without case
    private static void JsonPatch(JsonObject item, JsonArray operations)
    {
        foreach (var operation in operations.OfType<JsonObject>())
        {
            var op = Get(operation, "op")?.ToString().ToLowerInvariant();
            var path = Get(operation, "path")?.ToString();
            // Only add, replace and remove pass; move, copy and test, which JSON Patch also
            // defines, end here as a FormatException and so as 400 Bad Request.
            if (op is not ("add" or "replace" or "remove") || path is not ['/', ..])
                throw new FormatException($"JSON Patch op '{op}' on '{path}' is not supported.");
            var names = path[1..].Split('/').Select(n => n.Replace("~1", "/").Replace("~0", "~")).ToArray();
            JsonNode parent = item;
            // Missing objects along the path are created for add and replace, and replace also
            // sets a missing last field, where JSON Patch requires the parent, and for replace the
            // target, to exist.
            foreach (var name in names[..^1])
                parent = parent switch
                {
                    JsonObject o when Get(o, name) is { } child => child,
                    JsonObject o when op != "remove" => Set(o, name, new JsonObject())!,
                    JsonArray a when int.TryParse(name, out var i) && i >= 0 && i < a.Count && a[i] is { } child => child,
                    _ => throw new FormatException($"JSON Patch path '{path}' does not exist."),
                };
            var last = names[^1];
            var value = Camel(Get(operation, "value"));
            switch (parent)
            {
                case JsonObject o when op == "remove" && Key(o, last) is { } key: o.Remove(key); break;
                case JsonObject o when op != "remove": Set(o, last, value); break;
                case JsonArray a when op == "add" && last == "-": a.Add(value); break;
                case JsonArray a when int.TryParse(last, out var i) && i >= 0 && i <= a.Count && (op == "add" || i < a.Count):
                    if (op == "add") a.Insert(i, value);
                    else if (op == "remove") a.RemoveAt(i);
                    else a[i] = value;
                    break;
                default:
                    throw new FormatException($"JSON Patch path '{path}' does not exist.");
            }
        }
        Touch(item);
    }

    // Part of the stand-in: an item in the other version's names; each pair's value moves from one path to the other
    private static JsonNode? Translate(JsonNode? node, string? collectionPath, bool toStore)
    {
        if (node is not JsonObject item || collectionPath == null || !Version2.TryGetValue(collectionPath.Split('/')[^1], out var pairs))
            return node;
        var moved = pairs.Select(p => toStore ? (To: p.V3, Value: Take(item, p.V2)) : (To: p.V2, Value: Take(item, p.V3))).ToList();
        foreach (var (to, value) in moved.Where(m => m.Value != null))
        {
            var names = to.Split('/');
            var parent = names[..^1].Aggregate(item, (o, name) => Get(o, name) as JsonObject ?? (JsonObject)Set(o, name, new JsonObject())!);
            Set(parent, names[^1], value);
        }
        return item;
    }

    // Takes the path's top-level field off the item and answers the value at the path
    private static JsonNode? Take(JsonObject item, string path)
    {
        var names = path.Split('/');
        if (Key(item, names[0]) is not { } key)
            return null;
        var value = item[key];
        item.Remove(key);
        foreach (var name in names[1..])
            value = value is JsonObject o ? Get(o, name) : null;
        return value?.DeepClone();
    }

    // Part of the stand-in: what a field is set to. Custom field values sent as [{id, value}] go into the grouped shape
    // that the clients read, into the groups that the field already holds
    private JsonNode? Value(JsonObject item, string field, JsonNode? value)
    {
        if (!field.Equals("customFields", StringComparison.OrdinalIgnoreCase) || value is not JsonArray values
            || !values.Any(v => v is JsonObject o && Key(o, "value") != null))
            return value;
        var groups = Get(item, field) is JsonArray held && held.All(g => g is JsonObject o && Get(o, "groupFields") is JsonArray) ? (JsonArray)held.DeepClone() : [];
        foreach (var sent in values.OfType<JsonObject>())
        {
            var id = IdOf(sent) ?? "";
            if (!_customFields.TryGetValue(id, out var definition))
                throw new FormatException($"There is no custom field {id}.");
            var group = groups.OfType<JsonObject>().FirstOrDefault(g => Get(g, "group") is JsonObject named && IdOf(named) == IdOf(definition.Group));
            if (group == null)
                groups.Add(group = new JsonObject { ["group"] = definition.Group.DeepClone(), ["groupFields"] = new JsonArray() });
            var fields = (JsonArray)Get(group, "groupFields")!;
            var customField = fields.OfType<JsonObject>().FirstOrDefault(f => IdOf(f) == id);
            if (customField == null)
                fields.Add(customField = (JsonObject)definition.Field.DeepClone());
            Set(customField, "values", new JsonArray(new JsonObject { ["id"] = "1", ["value"] = Get(sent, "value")?.DeepClone() }));
        }
        return groups;
    }

    private static Dictionary<string, (JsonObject Group, JsonObject Field)> Definitions(JsonNode? node)
    {
        var definitions = new Dictionary<string, (JsonObject Group, JsonObject Field)>();
        void Walk(JsonNode? n)
        {
            if (n is JsonObject o && Get(o, "group") is JsonObject group)
            {
                if (Get(o, "groupFields") is JsonArray fields) // grouped values
                    foreach (var field in fields.OfType<JsonObject>())
                        definitions.TryAdd(IdOf(field)!, (group, new JsonObject(field.Where(f => f.Key != "values").Select(f => KeyValuePair.Create(f.Key, f.Value?.DeepClone())))));
                else if (IdOf(o) is { } id) // a setup definition
                    definitions.TryAdd(id, (group, new JsonObject { ["id"] = Get(o, "id")!.DeepClone(), ["name"] = Get(o, "name")?.DeepClone() }));
            }
            foreach (var child in n switch { JsonObject o2 => o2.Select(p => p.Value), JsonArray a => a, _ => [] })
                Walk(child);
        }
        Walk(node);
        return definitions;
    }

    // Part of the stand-in: an item of a collection that other items hold (a subscription's addons), by the collection's name
    private Found Nested(string name, string id) =>
        _paths.SelectMany(p => Arrays(p.Key, p.Value)).Where(a => a.Path.Split('/')[^1] == name)
            .Select(a => new Found(a.Array.FirstOrDefault(i => string.Equals(IdOf(i), id, StringComparison.OrdinalIgnoreCase)), a.Array, a.Path))
            .FirstOrDefault(f => f.Node != null);

    private static IEnumerable<(string Path, JsonArray Array)> Arrays(string path, JsonNode? node) => node switch
    {
        JsonArray a => a.OfType<JsonObject>().SelectMany(i => i.SelectMany(f => Arrays($"{path}/{IdOf(i)}/{f.Key.ToLowerInvariant()}", f.Value))).Prepend((path, a)),
        JsonObject o => o.SelectMany(f => Arrays($"{path}/{f.Key.ToLowerInvariant()}", f.Value)),
        _ => [],
    };

    // Part of the stand-in: V2 sets an account's sync options for one system ({systemName, systemCode, customFields: [{apiField, value}]})
    // where V3 reads them, accounts/{id}/systems/{systemCode}/syncoptions
    private IResult SyncOptions(string[] account, JsonObject body)
    {
        if (Resolve(string.Join('/', account)) is not { IsItem: true })
            return Results.NotFound();
        var code = Get(body, "systemCode") is JsonValue given ? Text(given) : throw new FormatException("The body must give the systemCode.");
        var path = $"{string.Join('/', account)}/systems/{code}/syncoptions";
        var document = _paths.GetValueOrDefault(path) as JsonObject ?? new JsonObject { ["systems"] = new JsonArray() };
        var systems = (JsonArray)Get(document, "systems")!;
        var system = systems.OfType<JsonObject>().FirstOrDefault(s => IdOf(s) == code);
        if (system == null)
            systems.Add(system = new JsonObject { ["id"] = Get(body, "systemCode")!.DeepClone(), ["name"] = Get(body, "systemName")?.DeepClone(), ["options"] = new JsonArray() });
        var options = Get(system, "options") as JsonArray ?? (JsonArray)Set(system, "options", new JsonArray())!;
        foreach (var sent in (Get(body, "customFields") as JsonArray ?? []).OfType<JsonObject>())
        {
            var name = Get(sent, "apiField")?.ToString();
            var option = options.OfType<JsonObject>().FirstOrDefault(o => Get(o, "name")?.ToString() == name || Get(o, "alias")?.ToString() == name);
            if (option == null)
                options.Add(option = new JsonObject { ["name"] = name });
            Set(option, "value", Get(sent, "value")?.DeepClone());
        }
        _paths[path] = document;
        return Json(document.DeepClone());
    }

    private static void Touch(JsonObject item) { if (Key(item, "updatedAt") != null) Set(item, "updatedAt", DateTimeOffset.UtcNow.ToString("o")); }

    private static string? IdOf(JsonNode? item) => item is JsonObject o && Get(o, "id") is JsonValue v ? Text(v) : null;

    private static string Text(JsonValue v) => v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();

    private static bool IsDefault(JsonNode id) => id is not JsonValue v || Text(v) is "" or "0" or "null" or "00000000-0000-0000-0000-000000000000";

    private static string? Key(JsonObject o, string name) => o.FirstOrDefault(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Key;

    private static JsonNode? Get(JsonObject o, string name) => Key(o, name) is { } key ? o[key] : null;

    private static JsonNode? Set(JsonObject o, string name, JsonNode? value)
    {
        o[Key(o, name) ?? name] = value;
        return value;
    }

    // The client writes its bodies with Newtonsoft's default names (Name, BillToAccountId) and nulls for what it does not
    // give; the store holds camelCase names and leaves the nulls out (a V2 model may read the field as a value type)
    private static JsonNode? Camel(JsonNode? node) => node switch
    {
        JsonObject o => new JsonObject(o.Where(p => p.Value != null).Select(p => KeyValuePair.Create(p.Key.Length == 0 ? p.Key : char.ToLowerInvariant(p.Key[0]) + p.Key[1..], Camel(p.Value)))),
        JsonArray a => new JsonArray([.. a.Select(Camel)]),
        _ => node?.DeepClone(),
    };

    private static readonly JsonSerializerOptions Output = new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    private static IResult Json(JsonNode? node) => Results.Text(node?.ToJsonString(Output) ?? "null", "application/json");
}
