using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;

/// <summary>
/// One run of the program from its start, as a player uses it: the server stand-in in process on a
/// free loopback port, and the client (engine stand-in, plug-ins, game, start) loaded afresh in a
/// load context of its own, so that every session begins with the program's own start state.
/// Commands are the start's (frames, show, click, call, type, tap).
/// </summary>
public sealed class Session : IDisposable
{
	private static readonly string[] ClientAssemblies = { "UnityEngine", "Plugins", "Game", "Start", "LitJson", "Priority Queue" };

	public readonly ServerInstance Server;
	private readonly AssemblyLoadContext context;
	private readonly object host;
	private readonly MethodInfo run;
	private readonly string dataFolder;

	private sealed class ClientContext : AssemblyLoadContext
	{
		public ClientContext() : base(isCollectible: true) { }

		protected override Assembly Load(AssemblyName name)
		{
			if (Array.IndexOf(ClientAssemblies, name.Name) < 0)
				return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	public Session()
	{
		Server = GameServer.Server.Start(0, GameServer.Server.ShippedDataFolder);
		dataFolder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
		context = new ClientContext();
		Type frameLoop = Type("UnityEngine", "UnityEngine.FrameLoop");
		frameLoop.GetField("DataFolder").SetValue(null, dataFolder);
		Type hostType = Type("Start", "Start.Host");
		host = Activator.CreateInstance(hostType);
		run = hostType.GetMethod("Run");
		hostType.GetMethod("Boot").Invoke(host, null);
		Type serverInfo = Type("Game", "ServerInfo");
		foreach (object s in (IList)serverInfo.GetField("sil").GetValue(null))
			serverInfo.GetField("url").SetValue(s, "http://127.0.0.1:" + Server.Port);
	}

	/// <summary>A type of the client, as this session loaded it.</summary>
	public Type Type(string assembly, string name)
	{
		return context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name, true);
	}

	/// <summary>Runs a start command and returns what it prints.</summary>
	public string Run(string command)
	{
		try
		{
			return (string)run.Invoke(host, new object[] { command });
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	/// <summary>Runs the commands, one a line, and returns the output of the last.</summary>
	public string Script(string commands)
	{
		string output = "";
		foreach (string line in commands.Split('\n'))
			output = Run(line);
		return output;
	}

	/// <summary>The exceptions the client's scripts threw and the engine logged.</summary>
	public int ScriptErrors
	{
		get { return ((IList)Type("UnityEngine", "UnityEngine.FrameLoop").GetField("Errors").GetValue(null)).Count; }
	}

	public void Dispose()
	{
		Server.Stop();
		context.Unload();
		try
		{
			Directory.Delete(dataFolder, true);
		}
		catch (IOException)
		{
		}
	}
}
