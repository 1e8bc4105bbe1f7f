// Stand-in for the game's HTTP server (the endpoints of EndPoints and DynamicLocalizationService), for running the game without it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Server
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _url;
        private readonly string _dataFolder;
        private readonly List<JObject> _users = new List<JObject>();

        public Server(string url, string dataFolder)
        {
            _url = url.EndsWith("/") ? url : url + "/";
            _dataFolder = dataFolder;
            _listener.Prefixes.Add(_url);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                try
                {
                    Handle(_listener.GetContext());
                }
                catch (Exception)
                {
                    // Stopped, or the client left, while waiting or answering.
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            string answer;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string endPoint = context.Request.Url.AbsolutePath.Substring(new Uri(_url).AbsolutePath.Length);
                JToken request = body.Trim() == "" ? new JObject() : JToken.Parse(body);
                JToken response = Answer(endPoint, request);
                if (response == null)
                {
                    status = 404;
                    response = new JObject { ["error_code"] = "unknown_endpoint" };
                }
                answer = response.ToString(Newtonsoft.Json.Formatting.None);
            }
            catch (Exception e)
            {
                status = 500;
                answer = new JObject { ["error_code"] = e.Message }.ToString(Newtonsoft.Json.Formatting.None);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JToken Answer(string endPoint, JToken request)
        {
            switch (endPoint)
            {
                case "loadGameData":
                    return Read("game_data.json", "{}");
                case "register":
                    return Register(request);
                case "login":
                    JObject user = Users().FirstOrDefault(u => Same(u, "username", request["username"]) && Same(u, "password", request["password"]));
                    return user == null ? Error("wrong_credentials") : new JObject { ["id"] = user["id"], ["username"] = user["username"] };
                case "model":
                    if ((string)request["event"] != "getLatestModels")
                    {
                        return Error("unknown_event");
                    }
                    return new JArray(Read("models.json", "[]").OrderByDescending(m => (long)m["id"]).Take(10));
                case "DynamicLocalizationEndpoint":
                    JObject texts = (JObject)Read("dynamic_localization.json", "{}");
                    return new JObject(request.Select(k => (string)k).Distinct().Where(k => texts[k] != null).Select(k => new JProperty(k, texts[k])));
                default:
                    return null;
            }
        }

        private JToken Register(JToken request)
        {
            string[] fields = { "username", "password", "email" };
            if (fields.Any(f => string.IsNullOrEmpty((string)request[f])))
            {
                return Error("missing_fields");
            }
            List<JObject> users = Users();
            if (users.Any(u => Same(u, "username", request["username"])))
            {
                return Error("username_already_used");
            }
            if (users.Any(u => Same(u, "email", request["email"])))
            {
                return Error("email_already_used");
            }
            JObject user = new JObject { ["id"] = users.Select(u => (long)u["id"]).DefaultIfEmpty(0).Max() + 1 };
            foreach (string f in fields)
            {
                user[f] = (string)request[f];
            }
            _users.Add(user);
            return new JObject { ["result"] = "ok" };
        }

        private List<JObject> Users()
        {
            return Read("users.json", "[]").Cast<JObject>().Concat(_users).ToList();
        }

        private JToken Read(string file, string fallback)
        {
            string path = Path.Combine(_dataFolder, file);
            return JToken.Parse(File.Exists(path) ? File.ReadAllText(path) : fallback);
        }

        private static bool Same(JObject user, string field, JToken value)
        {
            return value != null && string.Equals((string)user[field], (string)value, StringComparison.OrdinalIgnoreCase);
        }

        private static JObject Error(string code)
        {
            return new JObject { ["error_code"] = code };
        }
    }
}
