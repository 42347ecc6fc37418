// The host's part of the engine: the first scene's object, the frame loop, and the commands that
// stand in for the screen and the touches (show, click, call, type, tap).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TouchScript.Gestures;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
	public class Host
	{
		public const string Help =
			"commands: frames N | seconds S | show [OBJECT] | click OBJECT | call TYPE.METHOD [ARG...] | type OBJECT TEXT | tap OBJECT [X Z] | quit\n" +
			"tap touches the object, or the ground object at the world point (X, 0, Z).\n" +
			"type sets an input's text, or the text of an input's label where a screen reads the label.\n" +
			"OBJECT is a name (the newest active object of that name) or a path of names separated by '/'.";

		/// <summary>
		/// Creates the first scene's object: GameRoot builds its UI root and opens the login screen.
		/// </summary>
		public void Boot()
		{
			new GameObject("GameRoot").AddComponent<GameRoot>();
			FrameLoop.RunFrames(1);
		}

		/// <summary>
		/// Runs one command and returns what it prints; null when the command is quit.
		/// </summary>
		public string Run(string line)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return "";
			string rest = words.Length > 1 ? words[1].Trim() : "";
			int errors = FrameLoop.Errors.Count;
			string output;
			switch (words[0])
			{
			case "frames":
				FrameLoop.RunFrames(int.Parse(rest));
				output = "";
				break;
			case "seconds":
				FrameLoop.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture));
				output = "";
				break;
			case "show":
				output = Show(rest.Length == 0 ? GameRoot.uiRootComponent : Find(rest));
				break;
			case "click":
				Find(rest).SendMessage("OnClick");
				output = Step();
				break;
			case "call":
				output = Call(rest) + Step();
				break;
			case "type":
				string[] parts = rest.Split(' ', 2);
				GameObject field = Find(parts[0]);
				string text = parts.Length > 1 ? parts[1] : "";
				UIInput input = field.GetComponent<UIInput>();
				if (input != null)
					input.value = text;
				else
					field.GetComponent<UILabel>().text = text;
				output = Step();
				break;
			case "tap":
				string[] at = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				GameObject target = Find(at[0]);
				Vector3 point = at.Length == 3
					? new Vector3(float.Parse(at[1], CultureInfo.InvariantCulture), 0f, float.Parse(at[2], CultureInfo.InvariantCulture))
					: target.transform.position;
				Gesture.TouchedPoint = at.Length == 3 ? point : (Vector3?)null;
				Gesture.SendTouch(target, Gesture.FindCamera() == null ? Vector2.zero : WorldToScreen(point));
				Gesture.TouchedPoint = null;
				output = Step();
				break;
			case "quit":
				return null;
			default:
				return "unknown command: " + words[0] + "\n" + Help;
			}
			if (FrameLoop.Errors.Count > errors)
				output += (output.Length > 0 ? "\n" : "") + "(" + (FrameLoop.Errors.Count - errors) + " script error(s), see above)";
			return output;
		}

		private static string Step()
		{
			FrameLoop.RunFrames(1);
			return "";
		}

		private static Vector2 WorldToScreen(Vector3 point)
		{
			Vector3 p = Gesture.FindCamera().WorldToScreenPoint(point);
			return new Vector2(p.x, p.y);
		}

		/// <summary>
		/// The newest active object of that name, or the object at that path of names.
		/// </summary>
		public static GameObject Find(string name)
		{
			List<GameObject> live = FrameLoop.LiveObjects();
			string[] path = name.Split('/');
			for (int i = live.Count - 1; i >= 0; i--)
			{
				GameObject go = live[i];
				if (!IsActive(go) || go.name != path[path.Length - 1])
					continue;
				Transform t = go.transform;
				bool match = true;
				for (int p = path.Length - 2; p >= 0 && match; p--)
				{
					t = t.parent;
					match = t != null && t.name == path[p];
				}
				if (match)
					return go;
			}
			throw new ArgumentException("no active object " + name);
		}

		private static bool IsActive(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (!t.gameObject.activeSelf)
					return false;
			return true;
		}

		/// <summary>
		/// Calls a public method of the newest live component of that type (as a prefab's button
		/// wiring would), or a public static method of that type.
		/// </summary>
		private static string Call(string text)
		{
			string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int dot = words[0].LastIndexOf('.');
			string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
			string[] args = words.Skip(1).ToArray();
			Type type = AssetManager.findType(typeName);
			if (type == null)
				throw new ArgumentException("no type " + typeName);
			object target = null;
			List<GameObject> live = FrameLoop.LiveObjects();
			for (int i = live.Count - 1; i >= 0 && target == null; i--)
				if (IsActive(live[i]))
					target = live[i].GetComponent(type);
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != methodName || ps.Length < args.Length || ps.Skip(args.Length).Any(p => !p.IsOptional))
					continue;
				if (!m.IsStatic && target == null)
					throw new ArgumentException("no live " + typeName);
				object[] values = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					values[i] = i < args.Length ? Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture) : ps[i].DefaultValue;
				object result;
				try
				{
					result = m.Invoke(m.IsStatic ? null : target, values);
				}
				catch (TargetInvocationException e)
				{
					FrameLoop.LogException(e.InnerException);
					return "";
				}
				return m.ReturnType == typeof(void) ? "" : "= " + result;
			}
			throw new ArgumentException("no public method " + typeName + "." + methodName + " taking " + args.Length + " argument(s)");
		}

		/// <summary>
		/// The active objects under root, one a line, indented by depth: name, scripts, and the
		/// values that the screen would show.
		/// </summary>
		public static string Show(GameObject root)
		{
			StringBuilder sb = new StringBuilder();
			Show(root.transform, 0, sb);
			return sb.ToString().TrimEnd('\n');
		}

		private static void Show(Transform t, int depth, StringBuilder sb)
		{
			if (!t.gameObject.activeSelf)
				return;
			StringBuilder line = new StringBuilder();
			List<string> scripts = new List<string>();
			foreach (MonoBehaviour mb in t.gameObject.m_components.OfType<MonoBehaviour>())
			{
				switch (mb)
				{
				case UILabel label:
					line.Append(" text=\"").Append(label.text).Append('"');
					break;
				case UISprite sprite:
					if (!string.IsNullOrEmpty(sprite.spriteName))
						line.Append(" sprite=").Append(sprite.spriteName);
					break;
				case UIInput input:
					line.Append(" input=\"").Append(input.value).Append('"');
					break;
				case UIToggle toggle:
					line.Append(" toggle=").Append(toggle.value);
					break;
				case UIProgressBar bar:
					line.Append(" value=").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture));
					break;
				default:
					if (mb.GetType().Assembly.GetName().Name == "Game")
						scripts.Add(mb.GetType().Name);
					break;
				}
			}
			if (scripts.Count > 0)
				line.Insert(0, " [" + string.Join(", ", scripts) + "]");
			sb.Append(new string(' ', depth * 2)).Append(t.name).Append(line).Append('\n');
			for (int i = 0; i < t.childCount; i++)
				Show(t.GetChild(i), depth + 1, sb);
		}
	}
}
