using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;
using Xunit;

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

	/// <param name="staff">The staff's start (--staff): the revenue screen in place of the login screen.</param>
	public Session(bool staff = false)
	{
		Server = GameServer.Server.Start(0, GameServer.Server.ShippedDataFolder);
		dataFolder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
		context = new ClientContext();
		Type frameLoop = Type("UnityEngine", "UnityEngine.FrameLoop");
		frameLoop.GetField("DataFolder").SetValue(null, dataFolder);
		Type hostType = Type("Start", "Start.Host");
		host = Activator.CreateInstance(hostType);
		run = hostType.GetMethod("Run");
		hostType.GetMethod("Boot").Invoke(host, new object[] { staff });
		Type serverInfo = Type("Game", "ServerInfo");
		foreach (object s in (IList)serverInfo.GetField("sil").GetValue(null))
			serverInfo.GetField("url").SetValue(s, "http://127.0.0.1:" + Server.Port);
	}

	/// <summary>The login screen's steps for that account (password = user name), and 30 frames for the base to open.</summary>
	public static string Login(string user)
	{
		return "type userNameInput " + user + "\ntype passWordInput " + user + "\ncall LoginUI.onLoginButtonClick\nframes 30";
	}

	/// <summary>A type of the client, as this session loaded it.</summary>
	public Type Type(string assembly, string name)
	{
		return context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name, true);
	}

	/// <summary>Runs a start command and returns what it prints; a command that cannot run fails the test.</summary>
	public string Run(string command)
	{
		try
		{
			string output = (string)run.Invoke(host, new object[] { command });
			Assert.False(output != null && output.StartsWith("cannot run: "), command + ": " + output);
			return output;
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

	/// <summary>
	/// Runs the battle at the fast speed until the result screen opens, without a script error on
	/// the way; returns what the screen shows.
	/// </summary>
	public string FightToTheEnd()
	{
		int errors = ScriptErrors;
		Run("call DynBattleManager.changeGameSpeed 3");
		for (int i = 0; i < 60; i++)
		{
			Run("frames 30");
			if (Run("show").Contains("DropListPane"))
			{
				Assert.Equal(errors, ScriptErrors);
				return Run("show DropListPane(Clone)");
			}
		}
		throw new Exception("the battle did not end");
	}

	/// <summary>For the battle rules: a unit's battle values (its hp is also the hp it starts at).</summary>
	public static BattleData Data(float hp, float attack, float range, float defend = 0, UnitDefendType armour = UnitDefendType.LIGHT_ARMOR, float shield = 0)
	{
		BattleData d = new BattleData();
		d.m_attr_basic._hpMax = hp;
		d.m_attr_basic._initHp = hp;
		d.m_attr_basic._defend = defend;
		d.m_attr_basic._defendType = armour;
		d.m_attr_basic._shieldMax = shield;
		d.m_attr_attack._attackable = attack > 0;
		d.m_attr_attack._bvAttackDamageBasic = attack;
		d.m_attr_attack._bvAttackRange = range;
		d.m_attr_attack._bvAttackCDMax = 1;
		d.m_attr_move._movable = true;
		d.m_attr_move._speedMax = 5;
		return d;
	}

	/// <summary>For the battle rules: a mech at a place, its body (and its own values) a Titan of 1000 hp and 50 attack.</summary>
	public static BattleMech Mech(int id, float x, float z)
	{
		BattleAccessory body = new BattleAccessory();
		body.prefab = "Titan";
		body.battleData = Data(1000, 50, 15);
		BattleMech mech = new BattleMech();
		mech.mechId = id;
		mech.positionX = x;
		mech.positionZ = z;
		mech.battleData = body.battleData;
		mech.battleAccessoryList = new[] { body };
		return mech;
	}

	/// <summary>
	/// For the battle rules, without a session: a campaign of that type made here, the attackers at
	/// their places against the defenders (soldiers, mechs, buildings), set up by the battle manager
	/// and stopped (speed 0), so only what a test does happens to its units.
	/// </summary>
	public static IBattleManager Battle(CampaignType type, BattleMech[] attackers, params BattleUnit[] defenders)
	{
		BattleTeam attack = new BattleTeam();
		attack.side = 0;
		attack.battleMechList = attackers;
		BattleTeam defend = new BattleTeam();
		defend.side = 1;
		defend.staticFlag = true;
		defend.battleSoldierList = defenders.OfType<BattleSoldier>().ToArray();
		defend.battleMechList = defenders.OfType<BattleMech>().ToArray();
		defend.battleBuildingList = defenders.OfType<BattleBuilding>().ToArray();
		Campaign campaign = new Campaign();
		campaign.label = "CPG_RULES";
		campaign.type = (int)type;
		campaign.sceneName = "BattleScene";
		campaign.timeLimit = 60;
		campaign.randomSeries = string.Join(",", Enumerable.Range(0, 100));
		campaign.battleTeamList = new[] { attack, defend };

		UnityEngine.FrameLoop.Reset();
		new Start.Host().Boot();
		Result r = new Result();
		r.objects = new object[] { campaign };
		GameManager.getInstance().casCampaignCallback(r);
		UnityEngine.FrameLoop.RunFrames(3);
		BattleManager.getInstance().changeGameSpeed(0);
		UnityEngine.FrameLoop.RunFrames(1);
		return BattleManager.getInstance();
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
