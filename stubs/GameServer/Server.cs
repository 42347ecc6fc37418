// Part of the game-server stand-in: starting it in process.
using System;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// Starts a server in this process (as the console program and the tests do). Each started
    /// instance has its own state, loaded from the data folder it is given.
    /// </summary>
    public static class Server
    {
        /// <summary>The data files shipped beside the program (the project's Data/ folder).</summary>
        public static string ShippedDataFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "GameServerData"); }
        }

        /// <summary>
        /// Loads the state from <paramref name="dataFolder"/> and listens on 127.0.0.1:<paramref name="port"/>
        /// (0 picks a free port; see <see cref="ServerInstance.Port"/>). Each request line is written
        /// to <paramref name="log"/> when one is given. Call Stop (or Dispose) on the result to end it.
        /// </summary>
        public static ServerInstance Start(int port, string dataFolder, TextWriter log = null)
        {
            return new ServerInstance(port, dataFolder, log);
        }
    }
}
