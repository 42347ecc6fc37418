// Part of the game-server stand-in: the error a command answers with.
using System;

namespace GameServer
{
    /// <summary>
    /// Thrown by a command (or the dispatch) to answer a Result that carries an exception key
    /// (and optional arguments) instead of objects.
    /// </summary>
    public class GameException : Exception
    {
        public string Key { get; private set; }
        public string Args { get; private set; }

        public GameException(string key, string args = null)
            : base(args == null ? key : key + " (" + args + ")")
        {
            Key = key;
            Args = args;
        }
    }
}
