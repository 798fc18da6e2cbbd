// Stand-in for the CRM's JSON:API REST service at /api/v1/, which these machines don't have: it
// signs users in, keeps records in memory and computes every answer from what was sent and
// stored. Its users and field formulas are in appsettings.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace CrmServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory }).Build();
            var crm = new Crm(app.Configuration.GetSection("Crm"));
            var gate = new SemaphoreSlim(1);
            const string api = "/api/v1/";
            app.Use(async (context, next) =>
            {
                var path = context.Request.Path.Value;
                if (path != api + "auth" && path != api + "oauth2/token" && !crm.Signed(context.Request.Headers.Authorization))
                {
                    await Crm.Error(401, "Not signed in").ExecuteAsync(context);
                    return;
                }
                await gate.WaitAsync();
                try
                {
                    await next(context);
                }
                finally
                {
                    gate.Release();
                }
            });
            app.MapPost(api + "auth", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                return crm.SignIn(form["username"], form["password"]) is string token ? Results.Json(token) : Crm.Error(401, "Wrong user name or password");
            });
            app.MapPost(api + "oauth2/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                return form["grant_type"] == "password" && crm.SignIn(form["username"], form["password"]) is string token
                    ? Results.Json(new { access_token = token, token_type = "bearer" })
                    : Results.Json(new { error = "invalid_grant" }, statusCode: 400);
            });
            app.MapPost(api + "fieldformulas", async (HttpRequest request) => Results.Content(crm.Formulas(await Body(request)).ToJsonString(), Crm.JsonApi));
            app.MapGet(api + "{module}", (string module, HttpRequest request) => crm.Search(crm.All(module), request));
            app.MapGet(api + "{module}/{id:int}", (string module, int id, HttpRequest request) =>
                crm.Find(module, id.ToString()) is JsonObject record ? crm.Answer(new List<JsonObject> { record }, false, request) : Crm.NotFound(module, id));
            app.MapGet(api + "{root}/{id:int}/{module}", (string root, int id, string module, HttpRequest request) =>
                crm.Find(root, id.ToString()) is JsonObject record ? crm.Search(crm.Linked(record, module), request) : Crm.NotFound(root, id));
            app.MapPost(api + "{module}", async (string module, HttpRequest request) => crm.Save(module, null, await Body(request), request));
            app.MapPatch(api + "{module}/{id:int}", async (string module, int id, HttpRequest request) => crm.Save(module, id, await Body(request), request));
            app.MapDelete(api + "{module}/{id:int}", (string module, int id) => crm.Delete(module, id));
            app.MapPost(api + "{module}/{id:int}/files", async (string module, int id, HttpRequest request) =>
                crm.Upload(module, id, (await request.ReadFormAsync()).Files["file"], request));
            return app;
        }

        private static async Task<JsonNode> Body(HttpRequest request)
        {
            return JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());
        }
    }

    /// <summary>
    /// The service's records, each held as its JSON:API resource, and the tokens it issued.
    /// </summary>
    public class Crm
    {
        public const string JsonApi = "application/vnd.api+json";
        private readonly IConfiguration settings;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<string, SortedDictionary<int, JsonObject>> records = new Dictionary<string, SortedDictionary<int, JsonObject>>();
        private readonly Dictionary<string, int> lastIds = new Dictionary<string, int>();

        public Crm(IConfiguration settings)
        {
            this.settings = settings;
        }

        public string SignIn(string user, string password)
        {
            if (string.IsNullOrEmpty(password) || settings["Users:" + user] != password)
            {
                return null;
            }
            var token = Guid.NewGuid().ToString("N");
            lock (tokens)
            {
                tokens.Add(token);
            }
            return token;
        }

        /// <summary>
        /// A bearer header with a token this service issued.
        /// </summary>
        public bool Signed(string authorization)
        {
            var parts = (authorization ?? "").Split(' ');
            lock (tokens)
            {
                return parts.Length == 2 && parts[0] == "Bearer" && tokens.Contains(parts[1]);
            }
        }

        public static IResult Error(int status, string detail)
        {
            return Results.Json(new { errors = new[] { new { status = status.ToString(), detail } } }, statusCode: status);
        }

        public static IResult NotFound(string module, int? id)
        {
            return Error(404, $"No record {id} in {module}");
        }

        public IEnumerable<JsonObject> All(string module)
        {
            return records.TryGetValue(module, out var stored) ? stored.Values : Enumerable.Empty<JsonObject>();
        }

        public JsonObject Find(string module, string id)
        {
            return module != null && records.TryGetValue(module, out var stored) && int.TryParse(id, out var number) && stored.TryGetValue(number, out var record) ? record : null;
        }

        /// <summary>
        /// The stored records that the resource's relationship of that name points to.
        /// </summary>
        public List<JsonObject> Linked(JsonObject resource, string name)
        {
            var data = resource["relationships"]?[name]?["data"];
            var identifiers = data is JsonArray list ? list.ToList() : new List<JsonNode> { data };
            return identifiers.Where(i => i != null).Select(i => Find(Text(i["type"]), Text(i["id"]))).Where(r => r != null).ToList();
        }

        /// <summary>
        /// Filters (MongoDB filter JSON), sorts and pages records, answering them as a list.
        /// </summary>
        public IResult Search(IEnumerable<JsonObject> resources, HttpRequest request)
        {
            var query = request.Query;
            try
            {
                if (query.ContainsKey("filter"))
                {
                    // Shell values such as NumberLong(5) or ISODate("…") are taken as their text.
                    var filter = JsonNode.Parse(Regex.Replace(query["filter"], @"\w+\(""?([^"")]*)""?\)", "\"$1\"")).AsObject();
                    resources = resources.Where(resource => Matches(resource, filter)).ToList();
                }
            }
            catch (Exception e) when (e is FormatException || e is JsonException || e is InvalidOperationException)
            {
                return Error(400, e.Message);
            }
            var comparer = Comparer<JsonNode>.Create(Compare);
            foreach (var key in ((string)query["sort"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Reverse())
            {
                var name = key.TrimStart('-');
                resources = key.StartsWith("-") ? resources.OrderByDescending(r => Value(r, name), comparer) : resources.OrderBy(r => Value(r, name), comparer);
            }
            if (int.TryParse(query["page[size]"], out var size))
            {
                resources = resources.Skip(((int.TryParse(query["page[number]"], out var number) ? number : 1) - 1) * size).Take(size);
            }
            return Answer(resources.ToList(), true, request);
        }

        /// <summary>
        /// The document of one record or a list, with the included paths and sparse fields that the
        /// query names.
        /// </summary>
        public IResult Answer(List<JsonObject> primaries, bool list, HttpRequest request, int status = 200)
        {
            var fields = request.Query.Where(q => q.Key.StartsWith("fields[")).ToDictionary(q => q.Key.Substring(7).TrimEnd(']'), q => q.Value.ToString().Split(','));
            var included = new List<JsonObject>();
            foreach (var path in ((string)request.Query["include"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var current = primaries;
                foreach (var name in path.Split('.'))
                {
                    current = current.SelectMany(r => Linked(r, name)).ToList();
                    included.AddRange(current.Distinct().Where(r => !primaries.Contains(r) && !included.Contains(r)).ToList());
                }
            }
            var data = primaries.Select(r => Shown(r, fields)).ToArray();
            var document = new JsonObject { ["data"] = list ? new JsonArray(data) : data.Single() };
            if (included.Any())
            {
                document["included"] = new JsonArray(included.Select(r => Shown(r, fields)).ToArray());
            }
            return Results.Content(document.ToJsonString(), JsonApi, null, status);
        }

        /// <summary>
        /// Creates a record (id null) or merges the attributes and replaces the relationships sent.
        /// </summary>
        public IResult Save(string module, int? id, JsonNode body, HttpRequest request)
        {
            var record = id == null ? Create(module) : Find(module, id.ToString());
            if (record == null)
            {
                return NotFound(module, id);
            }
            foreach (var attribute in body["data"]?["attributes"] as JsonObject ?? new JsonObject())
            {
                record["attributes"][attribute.Key] = attribute.Value?.DeepClone();
            }
            foreach (var relationship in body["data"]?["relationships"] as JsonObject ?? new JsonObject())
            {
                record["relationships"][relationship.Key] = relationship.Value?.DeepClone();
            }
            return Answer(new List<JsonObject> { record }, false, request, id == null ? 201 : 200);
        }

        public IResult Delete(string module, int id)
        {
            return records.TryGetValue(module, out var stored) && stored.Remove(id) ? Results.StatusCode(204) : NotFound(module, id);
        }

        /// <summary>
        /// Stores a files record and adds it to the record's files relationship.
        /// </summary>
        public IResult Upload(string module, int id, IFormFile file, HttpRequest request)
        {
            var record = Find(module, id.ToString());
            if (record == null || file == null)
            {
                return record == null ? NotFound(module, id) : Error(400, "No file sent");
            }
            var content = new MemoryStream();
            file.CopyTo(content);
            var stored = Create("files");
            stored["attributes"] = new JsonObject { ["name"] = file.FileName, ["size"] = file.Length, ["content"] = Convert.ToBase64String(content.ToArray()) };
            if (record["relationships"]["files"]?["data"] is not JsonArray files)
            {
                record["relationships"]["files"] = new JsonObject { ["data"] = files = new JsonArray() };
            }
            files.Add(new JsonObject { ["type"] = "files", ["id"] = stored["id"].DeepClone() });
            return Answer(new List<JsonObject> { stored }, false, request, 201);
        }

        /// <summary>
        /// on_create: the module's defaults as attributes; on_save: the document without meta, its
        /// on_save fields filled from templates whose {field} places take the posted attributes.
        /// </summary>
        public JsonNode Formulas(JsonNode body)
        {
            var type = Text(body["meta"]?["formula_type"]);
            body.AsObject().Remove("meta");
            var data = body["data"].AsObject();
            if (data["attributes"] is not JsonObject attributes)
            {
                data["attributes"] = attributes = new JsonObject();
            }
            var formulas = settings.GetSection($"Formulas:{Text(data["type"])}:{type}").GetChildren()
                .ToDictionary(f => f.Key, f => type == "on_create" ? f.Value : Regex.Replace(f.Value, @"\{(\w+)\}", m => Text(attributes[m.Groups[1].Value]) ?? ""));
            foreach (var formula in formulas)
            {
                attributes[formula.Key] = formula.Value;
            }
            return body;
        }

        private JsonObject Create(string module)
        {
            if (!records.ContainsKey(module))
            {
                records[module] = new SortedDictionary<int, JsonObject>();
            }
            var id = lastIds[module] = lastIds.GetValueOrDefault(module) + 1;
            return records[module][id] = new JsonObject { ["type"] = module, ["id"] = id.ToString(), ["attributes"] = new JsonObject(), ["relationships"] = new JsonObject() };
        }

        private static JsonNode Shown(JsonObject resource, Dictionary<string, string[]> fields)
        {
            var shown = resource.DeepClone().AsObject();
            if (fields.TryGetValue(Text(resource["type"]), out var names))
            {
                shown["attributes"] = new JsonObject(resource["attributes"].AsObject().Where(a => names.Contains(a.Key))
                    .Select(a => KeyValuePair.Create(a.Key, a.Value?.DeepClone())));
            }
            return shown;
        }

        private static JsonNode Value(JsonObject resource, string name)
        {
            return name == "id" ? resource["id"] : resource["attributes"]?[name];
        }

        /// <summary>
        /// Keys are ANDed; a plain value means equal.
        /// </summary>
        private static bool Matches(JsonObject resource, JsonObject filter)
        {
            return filter.All(condition => condition.Key switch
            {
                "$and" => condition.Value.AsArray().All(f => Matches(resource, f.AsObject())),
                "$or" => condition.Value.AsArray().Any(f => Matches(resource, f.AsObject())),
                _ => condition.Value is JsonObject operators && operators.Any(o => o.Key.StartsWith("$"))
                    ? operators.All(o => Test(Value(resource, condition.Key), o.Key, o.Value))
                    : Compare(Value(resource, condition.Key), condition.Value) == 0,
            });
        }

        private static bool Test(JsonNode value, string op, JsonNode operand)
        {
            // Only these seven operators are known here, and any other operator, such as $nin,
            // $exists or $regex, which MongoDB supports, throws FormatException, which Search
            // answers with status 400.
            return op switch
            {
                "$eq" => Compare(value, operand) == 0,
                "$ne" => Compare(value, operand) != 0,
                "$gt" => Compare(value, operand) > 0,
                "$gte" => Compare(value, operand) >= 0,
                "$lt" => Compare(value, operand) < 0,
                "$lte" => Compare(value, operand) <= 0,
                "$in" => operand.AsArray().Any(o => Compare(value, o) == 0),
                _ => throw new FormatException("Unsupported filter operator " + op),
            };
        }

        /// <summary>
        /// Numbers, or texts that read as numbers, compare by value; other values by their text.
        /// Null comes first.
        /// </summary>
        private static int Compare(JsonNode a, JsonNode b)
        {
            if (a == null || b == null)
            {
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }
            // Texts that read as numbers compare by value here, so "10" equals 10 and "9" sorts
            // before "10". MongoDB instead orders values of different types by type and compares
            // strings by their characters.
            return double.TryParse(Text(a), NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && double.TryParse(Text(b), NumberStyles.Float, CultureInfo.InvariantCulture, out var y)
                ? x.CompareTo(y) : string.CompareOrdinal(Text(a), Text(b));
        }

        private static string Text(JsonNode node)
        {
            return node is JsonValue value && value.TryGetValue(out string text) ? text : node?.ToJsonString();
        }
    }
}
