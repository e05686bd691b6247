// Stands in for the merchant's cloud API that the app reads through RequestProvider: a small working
// server over a JSON data file (layout: sample-data.json), bound to 127.0.0.1 on the port it is given.
//
// Protocol. POST bodies are URL-encoded forms, replies are JSON; errors are
// {"result":{"status":"ERROR","message":"..."}} with 400, 401, 403 or 404.
//   POST api/login                form email, password, pushId (optional)
//                                 -> User {data, access_token, expirationTime}; wrong email or password: 401.
//                                 Each sign-in issues a fresh random token, kept in memory.
//   GET  api/merchants            Authorization: Bearer <token> -> [{id, DACODEXT, name, DAAUTH}]; bad token: 401.
//   POST api/logout               Bearer, form email, device-id -> {"result":"ok"}; the token is revoked.
//   GET  api/user                 Bearer -> UserData {id, name, surname, email, language, settings}.
//   POST api/user/settings        Bearer, form ReceiveNotificationsMode, ReceiveNotificationsByPush, ReceiveNotificationsByEmail
//                                 (ints, UserSettingsRequest's names), kept as notifications, notifications_push, notifications_email
//                                 -> {"result":"ok"}.
//   GET  api/merchants/{id}/follow/{deviceId}   Bearer -> {"result": true|false}.
//   POST api/merchants/{id}/follow/{deviceId} and .../unfollow/{deviceId}   Bearer -> {"result": true}.
//                                 {id} is the merchant's "id"; not one of the user's merchants: 403; no such device: 404.
//   POST api/data                 Authorization: <merchant DAAUTH> (raw), form pCodApp, pTipAction, pJSonFilters,
//                                 pLanguage -> {"result":{"status":"OK"}, <key>:{"count":n,"record":[...]}} for that
//                                 merchant's records (see DataApi); unknown auth code: 401; unknown action or bad filter: 400.
// The data file is read again on every request, so rewriting it changes what the server answers. User settings
// and follows are written back to the data file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace CloudApi
{
    /// <summary>
    /// The stand-in cloud API. Start it with <see cref="Start"/>; stop it with the returned app's StopAsync.
    /// </summary>
    public class CloudServer
    {
        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonDocumentOptions ReadOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        readonly string _dataFile;
        readonly object _gate = new object();
        readonly ConcurrentDictionary<string, string> _tokens = new ConcurrentDictionary<string, string>();

        CloudServer(string dataFile)
        {
            _dataFile = dataFile;
        }

        /// <summary>
        /// Usage: CloudServer &lt;data.json&gt; &lt;port&gt;.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[1], out var port))
            {
                Console.Error.WriteLine("usage: CloudServer <data.json> <port>");
                Environment.ExitCode = 2;
                return;
            }
            var app = Start(args[0], port);
            Console.WriteLine($"Cloud API stand-in on {string.Join(", ", app.Urls)}, data {Path.GetFullPath(args[0])}");
            app.WaitForShutdown();
        }

        /// <summary>
        /// Starts a server on 127.0.0.1:port over the data file and returns it running. Port 0 picks a free
        /// port; app.Urls then holds the address.
        /// </summary>
        public static WebApplication Start(string dataFile, int port)
        {
            var server = new CloudServer(Path.GetFullPath(dataFile));
            server.Load();
            var builder = WebApplication.CreateBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
            var app = builder.Build();
            server.Map(app);
            app.Start();
            return app;
        }

        void Map(WebApplication app)
        {
            app.MapPost("/api/login", async c =>
            {
                var form = await Form(c);
                var data = Load();
                var user = Users(data).FirstOrDefault(u => string.Equals(Str(u["email"]), (string)form["email"], StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrEmpty(form["password"]) && Str(u["password"]) == (string)form["password"]);
                if (user == null)
                {
                    await Error(c, 401, "wrong email or password");
                    return;
                }
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
                _tokens[token] = Str(user["id"]);
                await Reply(c, 200, new JsonObject
                {
                    ["data"] = UserData(user),
                    ["access_token"] = token,
                    ["expirationTime"] = (int)DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds()
                });
            });

            app.MapGet("/api/merchants", c => WithUser(c, async (data, user) =>
            {
                var ids = MerchantIds(user);
                var merchants = DataApi.List(data, "merchants").Where(m => ids.Contains(Str(m["id"])))
                    .Select(m => new JsonObject { ["id"] = Str(m["id"]), ["DACODEXT"] = Str(m["DACODEXT"]), ["name"] = Str(m["name"]), ["DAAUTH"] = Str(m["DAAUTH"]) });
                await Reply(c, 200, new JsonArray(merchants.ToArray<JsonNode>()));
            }));

            app.MapPost("/api/logout", c => WithUser(c, async (data, user) =>
            {
                _tokens.TryRemove(Bearer(c), out _);
                await Reply(c, 200, new JsonObject { ["result"] = "ok" });
            }));

            app.MapGet("/api/user", c => WithUser(c, (data, user) => Reply(c, 200, UserData(user))));

            app.MapPost("/api/user/settings", c => WithUser(c, async (data, user) =>
            {
                var form = await Form(c);
                var values = new Dictionary<string, int>();
                foreach (var (field, key) in new[] { ("ReceiveNotificationsMode", "notifications"), ("ReceiveNotificationsByPush", "notifications_push"), ("ReceiveNotificationsByEmail", "notifications_email") })
                {
                    if (form.TryGetValue(field, out var text))
                    {
                        if (!int.TryParse((string)text, out var value))
                        {
                            await Error(c, 400, $"{key} must be an integer");
                            return;
                        }
                        values[key] = value;
                    }
                }
                if (values.Count == 0)
                {
                    await Error(c, 400, "no settings given");
                    return;
                }
                var id = Str(user["id"]);
                Update(root =>
                {
                    var stored = Users(root).First(u => Str(u["id"]) == id);
                    if (stored["settings"] is not JsonObject settings)
                    {
                        stored["settings"] = settings = new JsonObject();
                    }
                    foreach (var pair in values)
                    {
                        settings[pair.Key] = pair.Value;
                    }
                });
                await Reply(c, 200, new JsonObject { ["result"] = "ok" });
            }));

            app.MapGet("/api/merchants/{merchantId}/follow/{deviceId}", c => WithFollow(c, async (data, userId, merchantId, deviceId) =>
            {
                var following = DataApi.List(data, "follows").Any(f => IsFollow(f, userId, merchantId, deviceId));
                await Reply(c, 200, new JsonObject { ["result"] = following });
            }));

            foreach (var (path, follow) in new[] { ("follow", true), ("unfollow", false) })
            {
                app.MapPost($"/api/merchants/{{merchantId}}/{path}/{{deviceId}}", c => WithFollow(c, async (data, userId, merchantId, deviceId) =>
                {
                    Update(root =>
                    {
                        if (root["follows"] is not JsonArray follows)
                        {
                            root["follows"] = follows = new JsonArray();
                        }
                        var existing = follows.Where(f => IsFollow(f, userId, merchantId, deviceId)).ToList();
                        existing.ForEach(f => follows.Remove(f));
                        if (follow)
                        {
                            follows.Add(new JsonObject { ["user"] = userId, ["merchant"] = merchantId, ["id_device"] = deviceId });
                        }
                    });
                    await Reply(c, 200, new JsonObject { ["result"] = true });
                }));
            }

            app.MapPost("/api/data", async c =>
            {
                var data = Load();
                var auth = c.Request.Headers.Authorization.ToString();
                var merchant = DataApi.List(data, "merchants").FirstOrDefault(m => auth.Length > 0 && Str(m["DAAUTH"]) == auth);
                if (merchant == null)
                {
                    await Error(c, 401, "unknown authorization code");
                    return;
                }
                var form = await Form(c);
                try
                {
                    await Reply(c, 200, DataApi.Answer(data, merchant, (string)form["pTipAction"], (string)form["pJSonFilters"]));
                }
                catch (BadHttpRequestException ex)
                {
                    await Error(c, 400, ex.Message);
                }
            });
        }

        /// <summary>
        /// Runs the handler with the data and the user of the request's bearer token, or answers 401.
        /// </summary>
        async Task WithUser(HttpContext c, Func<JsonObject, JsonObject, Task> handler)
        {
            var data = Load();
            var token = Bearer(c);
            var user = token != null && _tokens.TryGetValue(token, out var id) ? Users(data).FirstOrDefault(u => Str(u["id"]) == id) : null;
            if (user == null)
            {
                await Error(c, 401, "missing or unknown token");
                return;
            }
            await handler(data, user);
        }

        /// <summary>
        /// Checks that the route's merchant is the user's (else 403) and holds the device (else 404).
        /// </summary>
        Task WithFollow(HttpContext c, Func<JsonObject, string, string, string, Task> handler) => WithUser(c, async (data, user) =>
        {
            var merchantId = (string)c.Request.RouteValues["merchantId"];
            var deviceId = (string)c.Request.RouteValues["deviceId"];
            if (!MerchantIds(user).Contains(merchantId) || !DataApi.List(data, "merchants").Any(m => Str(m["id"]) == merchantId))
            {
                await Error(c, 403, "not one of the user's merchants");
                return;
            }
            if (!DataApi.List(data, "devices").Any(d => Str(d["merchant"]) == merchantId && Str(d["id_device"]) == deviceId))
            {
                await Error(c, 404, "no such device");
                return;
            }
            await handler(data, Str(user["id"]), merchantId, deviceId);
        });

        static bool IsFollow(JsonNode f, string userId, string merchantId, string deviceId) =>
            Str(f["user"]) == userId && Str(f["merchant"]) == merchantId && Str(f["id_device"]) == deviceId;

        static string Bearer(HttpContext c)
        {
            var header = c.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        }

        static HashSet<string> MerchantIds(JsonObject user) =>
            new HashSet<string>((user["merchants"] as JsonArray ?? new JsonArray()).Select(Str));

        static IEnumerable<JsonObject> Users(JsonObject data) => DataApi.List(data, "users");

        static JsonObject UserData(JsonObject user) => new JsonObject
        {
            ["id"] = Str(user["id"]),
            ["name"] = Str(user["name"]),
            ["surname"] = Str(user["surname"]),
            ["email"] = Str(user["email"]),
            ["language"] = Str(user["language"]),
            ["settings"] = new JsonObject
            {
                ["notifications"] = DataApi.Int(user["settings"]?["notifications"]),
                ["notifications_push"] = DataApi.Int(user["settings"]?["notifications_push"]),
                ["notifications_email"] = DataApi.Int(user["settings"]?["notifications_email"])
            }
        };

        static string Str(JsonNode node) => DataApi.Str(node);

        /// <summary>
        /// The form fields; a request without a form body gives an empty set. (string)form["x"] is null when absent.
        /// </summary>
        static async Task<IFormCollection> Form(HttpContext c) =>
            c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : FormCollection.Empty;

        static Task Reply(HttpContext c, int status, JsonNode body)
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = "application/json; charset=utf-8";
            return c.Response.WriteAsync(body.ToJsonString(Json));
        }

        static Task Error(HttpContext c, int status, string message) =>
            Reply(c, status, new JsonObject { ["result"] = new JsonObject { ["status"] = "ERROR", ["message"] = message } });

        JsonObject Load()
        {
            lock (_gate)
            {
                return JsonNode.Parse(File.ReadAllText(_dataFile), null, ReadOptions) as JsonObject
                    ?? throw new InvalidDataException($"{_dataFile}: not a JSON object");
            }
        }

        /// <summary>
        /// Reads the file, applies the change and writes it back, one array element a line.
        /// </summary>
        void Update(Action<JsonObject> change)
        {
            lock (_gate)
            {
                var root = Load();
                change(root);
                var parts = root.Select(p => $"  {JsonSerializer.Serialize(p.Key)}: " + (p.Value is JsonArray array && array.Count > 0
                    ? "[\n" + string.Join(",\n", array.Select(e => "    " + e.ToJsonString(Json))) + "\n  ]"
                    : p.Value?.ToJsonString(Json) ?? "null"));
                var temp = _dataFile + ".tmp";
                File.WriteAllText(temp, "{\n" + string.Join(",\n", parts) + "\n}\n");
                File.Move(temp, _dataFile, true);
            }
        }
    }
}
