// Part of the game-server stand-in: the console program.
//
// Protocol (HTTP on 127.0.0.1, port from settings.json):
// - GET /cm?&un=<user>&pw=<password>&_=<ms> logs in; with &register=true it registers. The reply is
//   the AMF3 bytes of a Result, then '>' and the session id (nothing after '>' when no session was
//   made: a register, or a refused login).
// - GET /m?&action=<ActionClass>&command=<command>&k=v...&_=<ms> with "Cookie: JSESSIONID=<id>;"
//   (or /m;jsessionid=<id>?...) runs a command. Parameters are split on '&' and the first '=' and
//   url-decoded leniently ('+' stays '+'). The reply is the AMF3 bytes of a Result.
// - A Result is a typed object "Result": result ("ok", "error", or "tokenError" for an unknown
//   session), systemTime (server ms since the Unix epoch), objects (typed objects named and keyed like
//   the client's classes), notifies (string[]), and on an error exceptionKey and exceptionArgs.
// - Commands are public methods of the classes in Actions/, one class per client *Action class; a
//   command it does not serve answers exceptionKey UNKNOWN_COMMAND.
// - State comes from the JSON files in Data/ and is kept in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, object> settings = (Dictionary<string, object>)Json.ReadFile(
                Path.Combine(AppContext.BaseDirectory, "GameServer.settings.json"));
            int port = Obj.GetInt(settings, "port");

            ServerInstance server = Server.Start(port, Server.ShippedDataFolder, Console.Out);
            Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + server.Port + "/ (Ctrl+C to stop)");

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => quit.Set();
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
