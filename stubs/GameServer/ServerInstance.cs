// Part of the game-server stand-in: one running server (HTTP on loopback, the login and action protocol).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using FluorineFx.AMF3;

namespace GameServer
{
    /// <summary>
    /// A started server: an HttpListener on 127.0.0.1 served by one thread, one request at a time,
    /// against its own <see cref="GameState"/>.
    /// </summary>
    public class ServerInstance : IDisposable
    {
        /// <summary>Handler classes by name (the client's *Action class names).</summary>
        private static readonly Dictionary<string, Type> Handlers = typeof(ActionHandler).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(ActionHandler)) && !t.IsAbstract)
            .ToDictionary(t => t.Name);

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly TextWriter log;
        private bool stopped;

        public int Port { get; private set; }
        /// <summary>The state this server serves; lock it to read or change it while the server runs.</summary>
        public GameState State { get; private set; }

        internal ServerInstance(int port, string dataFolder, TextWriter log)
        {
            this.log = log;
            State = GameState.Load(dataFolder);
            Port = port != 0 ? port : FreePort();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "GameServer:" + Port;
            thread.Start();
        }

        public void Stop()
        {
            if (stopped) return;
            stopped = true;
            listener.Stop();
            listener.Close();
            thread.Join();
        }

        public void Dispose()
        {
            Stop();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Run()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Serve(context);
                }
                catch (Exception e)
                {
                    Log("request failed: " + e);
                    context.Response.Abort();
                }
            }
        }

        private void Log(string line)
        {
            if (log == null) return;
            lock (log) log.WriteLine(line);
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerRequest http = context.Request;
            string raw = http.RawUrl;
            // Bytes a client sent without escaping arrive one char per byte: read them back as UTF-8.
            if (raw.Any(c => c > 0x7F)) raw = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(raw));
            Log(http.HttpMethod + " " + raw);

            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);
            Dictionary<string, string> parameters = ParseQuery(q < 0 ? string.Empty : raw.Substring(q + 1));
            if (http.HttpMethod == "POST" && http.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(http.InputStream, Encoding.UTF8))
                {
                    foreach (KeyValuePair<string, string> pair in ParseQuery(reader.ReadToEnd())) parameters[pair.Key] = pair.Value;
                }
            }

            // "/m;jsessionid=ID" carries the session in the path; otherwise it comes from the cookie.
            string sessionId = null;
            int semi = path.IndexOf(';');
            if (semi >= 0)
            {
                string tail = path.Substring(semi + 1);
                int eq = tail.IndexOf('=');
                sessionId = eq < 0 ? tail : tail.Substring(eq + 1);
                path = path.Substring(0, semi);
            }
            if (string.IsNullOrEmpty(sessionId)) sessionId = CookieSession(http.Headers["Cookie"]);

            byte[] body;
            lock (State)
            {
                if (path == "/cm")
                    body = LoginOrRegister(parameters);
                else if (path == "/m")
                    body = Action(parameters, sessionId);
                else if (path == "/money")
                    body = Money(parameters);
                else
                    body = null;
            }

            HttpListenerResponse response = context.Response;
            if (body == null)
            {
                response.StatusCode = 404;
                body = Encoding.ASCII.GetBytes("Not found");
                response.ContentType = "text/plain";
            }
            else
            {
                response.ContentType = path == "/money" ? "text/plain" : "application/x-amf";
            }
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.OutputStream.Close();
        }

        /// <summary>
        /// Splits on '&amp;' and the first '=' of each part; values are url-decoded leniently
        /// (a '+' stays a '+', a stray '%' stays as it is).
        /// </summary>
        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            foreach (string part in query.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string key = eq < 0 ? part : part.Substring(0, eq);
                string value = eq < 0 ? string.Empty : part.Substring(eq + 1);
                parameters[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value);
            }
            return parameters;
        }

        private static string CookieSession(string cookie)
        {
            if (cookie == null) return null;
            foreach (string part in cookie.Split(';'))
            {
                string[] nameValue = part.Trim().Split(new[] { '=' }, 2);
                if (nameValue.Length == 2 && nameValue[0].Equals("JSESSIONID", StringComparison.OrdinalIgnoreCase))
                    return nameValue[1].Trim();
            }
            return null;
        }

        /// <summary>
        /// /cm: login (un, pw) or, with register=true, register. Answers the Result's AMF3 bytes,
        /// then '>' and the new session id (nothing after '>' when no session was made).
        /// </summary>
        private byte[] LoginOrRegister(Dictionary<string, string> parameters)
        {
            string userName, password, register;
            parameters.TryGetValue("un", out userName);
            parameters.TryGetValue("pw", out password);
            parameters.TryGetValue("register", out register);
            string sessionId = string.Empty;
            Dictionary<string, object> result;
            try
            {
                bool isRegister = string.Equals(register, "true", StringComparison.OrdinalIgnoreCase);
                if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                    throw new GameException(isRegister ? "REGISTER_EMPTY" : "LOGIN_EMPTY");
                Account account = State.FindAccount(userName);
                if (isRegister)
                {
                    if (account != null) throw new GameException("REGISTER_USER_EXISTS", userName);
                    account = new Account();
                    account.UserName = userName;
                    account.Password = password;
                    State.Accounts.Add(account);
                }
                else
                {
                    if (account == null) throw new GameException("LOGIN_USER_UNKNOWN", userName);
                    if (account.Password != password) throw new GameException("LOGIN_PASSWORD_WRONG");
                    sessionId = Guid.NewGuid().ToString("N");
                    State.Sessions[sessionId] = account;
                    if (account.Player != null) CountLoginDay(account.Player);
                }
                result = Result("ok", State.Now(), new List<object>(), new List<string>());
            }
            catch (GameException e)
            {
                result = Error("error", e);
            }
            Log("  -> " + Describe(result) + (sessionId.Length > 0 ? " session " + sessionId : string.Empty));
            List<byte> body = new List<byte>(Encode(result));
            body.AddRange(Encoding.ASCII.GetBytes(">" + sessionId));
            return body.ToArray();
        }

        /// <summary>
        /// A login on a new day counts one more login day (loginDays, which the seven-day login
        /// reads); the count a player comes with includes the day of its first login here.
        /// </summary>
        private void CountLoginDay(Dictionary<string, object> player)
        {
            string today = Request.Day(State.Now());
            string last = Obj.GetString(player, "lastLoginDay");
            if (last != null && last != today) player["loginDays"] = Obj.GetInt(player, "loginDays") + 1;
            player["lastLoginDay"] = today;
        }

        /// <summary>
        /// /money (id): the staff revenue report, one figure a line as the client's MoneyUI reads it:
        /// the server id, the total money recharged (the players' totalRMB), then label and value
        /// pairs: online (accounts with a session), users (players), payers, today (the money of
        /// today's recharges) and accounts.
        /// </summary>
        private byte[] Money(Dictionary<string, string> parameters)
        {
            string id;
            parameters.TryGetValue("id", out id);
            List<Dictionary<string, object>> players = State.Accounts.Where(a => a.Player != null).Select(a => a.Player).ToList();
            string[] lines =
            {
                id ?? string.Empty,
                players.Sum(p => Obj.GetInt(p, "totalRMB")).ToString(CultureInfo.InvariantCulture),
                "online", State.Sessions.Values.Distinct().Count().ToString(CultureInfo.InvariantCulture),
                "users", players.Count.ToString(CultureInfo.InvariantCulture),
                "payers", players.Count(p => Obj.GetInt(p, "totalRMB") > 0).ToString(CultureInfo.InvariantCulture),
                "today", State.Recharges.Where(r => r.Key == Request.Day(State.Now())).Sum(r => r.Value).ToString(CultureInfo.InvariantCulture),
                "accounts", State.Accounts.Count.ToString(CultureInfo.InvariantCulture),
            };
            Log("  -> money report");
            return Encoding.UTF8.GetBytes(string.Join("\n", lines));
        }

        /// <summary>/m: runs the command of a handler class for the session's account.</summary>
        private byte[] Action(Dictionary<string, string> parameters, string sessionId)
        {
            Dictionary<string, object> result;
            Account account;
            if (sessionId == null || !State.Sessions.TryGetValue(sessionId, out account))
            {
                result = Error("tokenError", new GameException("SESSION_INVALID"));
            }
            else
            {
                Request request = new Request(State, account, parameters);
                try
                {
                    ManorRules.Update(request);
                    if (account.Player != null) Armory.Derive(State, account.Player);
                    MethodInfo command = FindCommand(request.Get("action", string.Empty), request.Get("command", string.Empty));
                    object handler = Activator.CreateInstance(command.DeclaringType);
                    object[] objects;
                    try
                    {
                        objects = (object[])command.Invoke(handler, new object[] { request });
                    }
                    catch (TargetInvocationException e)
                    {
                        if (e.InnerException is GameException) throw e.InnerException;
                        throw;
                    }
                    result = Result("ok", request.Now, new List<object>(objects ?? new object[0]), request.Notifies);
                }
                catch (GameException e)
                {
                    result = Error("error", e);
                }
                catch (Exception e)
                {
                    Log("  command failed: " + e);
                    result = Error("error", new GameException("SERVER_ERROR", e.GetBaseException().Message));
                }
            }
            Log("  -> " + Describe(result));
            return Encode(result);
        }

        /// <summary>The handler method for action.command; UNKNOWN_COMMAND when there is none.</summary>
        private static MethodInfo FindCommand(string action, string command)
        {
            Type type;
            if (Handlers.TryGetValue(action, out type))
            {
                MethodInfo method = type.GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly,
                    null, new[] { typeof(Request) }, null);
                if (method != null && method.ReturnType == typeof(object[])) return method;
            }
            throw new GameException("UNKNOWN_COMMAND", action + "." + command);
        }

        /// <summary>The "Result" typed object of a reply.</summary>
        private static Dictionary<string, object> Result(string result, double systemTime, List<object> objects, List<string> notifies)
        {
            Dictionary<string, object> r = Obj.New("Result");
            r["result"] = result;
            r["systemTime"] = systemTime;
            r["objects"] = objects;
            r["notifies"] = notifies.ToArray();
            return r;
        }

        private Dictionary<string, object> Error(string result, GameException e)
        {
            Dictionary<string, object> r = Result(result, State.Now(), new List<object>(), new List<string>());
            r["exceptionKey"] = e.Key;
            if (e.Args != null) r["exceptionArgs"] = e.Args;
            return r;
        }

        private static byte[] Encode(Dictionary<string, object> result)
        {
            ByteArray bytes = new ByteArray();
            bytes.WriteObject(result);
            return bytes.ToArray();
        }

        private static string Describe(Dictionary<string, object> result)
        {
            string key = Obj.GetString(result, "exceptionKey");
            if (key != null) return Obj.GetString(result, "result") + " " + key + (Obj.GetString(result, "exceptionArgs") != null ? " " + Obj.GetString(result, "exceptionArgs") : string.Empty);
            return "ok, " + Obj.GetList(result, "objects").Count + " object(s)";
        }
    }
}
