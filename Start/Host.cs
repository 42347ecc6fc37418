// The host's part of the engine: the first scene's object, the frame loop, and the commands that
// stand in for the screen and the touches (show, click, call, type, tap, drag, pinch).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using TouchScript.Gestures;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
	public class Host
	{
		public const string Help =
			"commands: frames N | seconds S | show [OBJECT] | click OBJECT | call TYPE[[TEXT]].METHOD [ARG...] | type OBJECT TEXT | tap OBJECT [X Z] | drag OBJECT X Z | pinch OBJECT RATIO | quit\n" +
			"tap touches the object, or the ground object at the world point (X, 0, Z).\n" +
			"drag moves the object's pan gesture from the object to the ground point (X, 0, Z); pinch sends its scale gesture.\n" +
			"type sets an input's text, or the text of an input's label where a screen reads the label.\n" +
			"OBJECT is a name (the newest active object of that name) or a path of names separated by '/'.\n" +
			"A name may end in #N (the N-th of that name under the step before it) and in [TEXT] (one whose subtree shows TEXT).";

		/// <summary>
		/// Creates the first scene's object: GameRoot builds its UI root and opens the login screen;
		/// at the staff's start the staff's revenue screen (MoneyUI) opens instead.
		/// </summary>
		public void Boot(bool staff = false)
		{
			GameRoot.staffStart = staff;
			new GameObject("GameRoot").AddComponent<GameRoot>();
			FrameLoop.RunFrames(1);
			if (staff)
				UIUtil.createComponentUI("MoneyUI");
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
			try
			{
				output = Command(words[0], rest);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException)
			{
				output = "cannot run: " + e.Message;
			}
			if (output == null)
				return null;
			if (FrameLoop.Errors.Count > errors)
				output += (output.Length > 0 ? "\n" : "") + "(" + (FrameLoop.Errors.Count - errors) + " script error(s), see above)";
			return output;
		}

		private string Command(string command, string rest)
		{
			string output;
			switch (command)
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
				string[] parts = Split(rest, 2);
				GameObject field = Find(parts[0]);
				string text = parts.Length > 1 ? parts[1] : "";
				UIInput input = field.GetComponent<UIInput>();
				UILabel fieldLabel = field.GetComponent<UILabel>();
				if (input != null)
					input.value = text;
				else if (fieldLabel != null)
					fieldLabel.text = text;
				else
					throw new ArgumentException(parts[0] + " has no input or label");
				output = Step();
				break;
			case "tap":
				string[] at = Split(rest, 3);
				GameObject target = Find(at[0]);
				Vector3 point = at.Length == 3
					? new Vector3(float.Parse(at[1], CultureInfo.InvariantCulture), 0f, float.Parse(at[2], CultureInfo.InvariantCulture))
					: target.transform.position;
				Gesture.TouchedPoint = at.Length == 3 ? point : (Vector3?)null;
				Gesture.SendTouch(target, Gesture.FindCamera() == null ? Vector2.zero : WorldToScreen(point));
				Gesture.TouchedPoint = null;
				output = Step();
				break;
			case "drag":
				string[] to = Split(rest, 3);
				Drag(Find(to[0]), new Vector3(float.Parse(to[1], CultureInfo.InvariantCulture), 0f, float.Parse(to[2], CultureInfo.InvariantCulture)));
				output = Step();
				break;
			case "pinch":
				string[] pinch = Split(rest, 2);
				ScaleGesture scale = Find(pinch[0]).GetComponent<ScaleGesture>();
				if (scale == null)
					throw new ArgumentException(pinch[0] + " has no scale gesture");
				scale.SendScale(float.Parse(pinch[1], CultureInfo.InvariantCulture));
				scale.SendEnd();
				output = Step();
				break;
			case "quit":
				return null;
			default:
				return "unknown command: " + command + "\n" + Help;
			}
			return output;
		}

		/// <summary>
		/// A finger's drag: the object's pan gesture comes down on the object, moves to the screen point
		/// of the ground point over a few frames, rests there and lifts.
		/// </summary>
		private static void Drag(GameObject target, Vector3 point)
		{
			Transform2DGestureBase pan = target.m_components.OfType<Transform2DGestureBase>().FirstOrDefault(g => !(g is ScaleGesture));
			if (pan == null)
				throw new ArgumentException(target.name + " has no pan gesture");
			// A finger moves a pixel or two at a time: the pan starts just past its threshold.
			Vector2 from = ToScreen(target.transform.position), way = ToScreen(point) - from;
			int moves = 5 * Math.Max(1, (int)Math.Ceiling(way.magnitude / 10f));
			Vector2 step = way / moves;
			pan.SendStart(from);
			for (int i = 0; i < moves; i++)
			{
				pan.SendMove(step);
				if (i % (moves / 5) == moves / 5 - 1)
					FrameLoop.RunFrames(1);
			}
			// The finger rests a frame before it lifts: the ground does not drift on.
			FrameLoop.RunFrames(1);
			pan.SendEnd();
		}

		private static Vector2 ToScreen(Vector3 point)
		{
			return Gesture.FindCamera() == null ? new Vector2(point.x, point.z) : WorldToScreen(point);
		}

		/// <summary>
		/// Splits a command's words at spaces (or a path at the separator), at most count words,
		/// keeping a [TEXT] (which may hold spaces) within its word.
		/// </summary>
		private static string[] Split(string text, int count, char separator = ' ')
		{
			List<string> words = new List<string>();
			int depth = 0, start = 0;
			for (int i = 0; i <= text.Length; i++)
			{
				if (i < text.Length && (text[i] != separator || depth > 0 || words.Count == count - 1))
				{
					depth += text[i] == '[' ? 1 : text[i] == ']' ? -1 : 0;
					continue;
				}
				if (i > start)
					words.Add(text.Substring(start, i - start));
				start = i + 1;
			}
			if (words.Count == 0)
				throw new ArgumentException("an object is needed");
			return words.ToArray();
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

		private static readonly Regex StepPattern = new Regex(@"^(?<name>[^\[#]*)(#(?<index>\d+))?(\[(?<text>.*)\])?$");

		/// <summary>
		/// The newest active object of that name, or the object at that path of names; a name may end
		/// in #N (the N-th active object of that name under the step before it, in child order) and in
		/// [TEXT] (one whose subtree shows TEXT in a label's text or a sprite's name).
		/// </summary>
		public static GameObject Find(string name)
		{
			List<Match> path = new List<Match>();
			foreach (string step in Split(name, int.MaxValue, '/'))
				path.Add(StepPattern.Match(step));
			List<GameObject> live = FrameLoop.LiveObjects();
			for (int i = live.Count - 1; i >= 0; i--)
			{
				GameObject go = live[i];
				if (!IsActive(go))
					continue;
				Transform t = go.transform;
				bool match = Matches(t, path[path.Count - 1]);
				for (int p = path.Count - 2; p >= 0 && match; p--)
				{
					t = t.parent;
					match = t != null && Matches(t, path[p]);
				}
				if (match)
					return go;
			}
			throw new ArgumentException("no active object " + name);
		}

		private static bool Matches(Transform t, Match step)
		{
			if (t.name != step.Groups["name"].Value)
				return false;
			if (step.Groups["text"].Success && !Shows(t, step.Groups["text"].Value))
				return false;
			if (!step.Groups["index"].Success || t.parent == null)
				return true;
			int n = 0;
			for (int i = 0; i < t.parent.childCount; i++)
			{
				Transform sibling = t.parent.GetChild(i);
				if (sibling == t)
					return n == int.Parse(step.Groups["index"].Value);
				if (sibling.name == t.name && sibling.gameObject.activeSelf)
					n++;
			}
			return false;
		}

		/// <summary>Whether a label's text or a sprite's name in the active subtree holds the text.</summary>
		private static bool Shows(Transform t, string text)
		{
			if (!t.gameObject.activeSelf)
				return false;
			UILabel label = t.GetComponent<UILabel>();
			UISprite sprite = t.GetComponent<UISprite>();
			if ((label != null && label.text != null && label.text.Contains(text)) || (sprite != null && sprite.spriteName != null && sprite.spriteName.Contains(text)))
				return true;
			for (int i = 0; i < t.childCount; i++)
				if (Shows(t.GetChild(i), text))
					return true;
			return false;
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
		/// wiring would), of one whose object's subtree shows TEXT where the type ends in [TEXT], or a
		/// public static method of that type.
		/// </summary>
		private static string Call(string text)
		{
			string[] words = Split(text, int.MaxValue);
			int dot = words[0].LastIndexOf('.');
			if (dot < words[0].LastIndexOf(']') || dot < 0)
				throw new ArgumentException("TYPE.METHOD is needed");
			Match typeStep = StepPattern.Match(words[0].Substring(0, dot));
			string typeName = typeStep.Groups["name"].Value, methodName = words[0].Substring(dot + 1);
			string shown = typeStep.Groups["text"].Success ? typeStep.Groups["text"].Value : null;
			string[] args = words.Skip(1).ToArray();
			Type type = AssetManager.findType(typeName);
			if (type == null)
				throw new ArgumentException("no type " + typeName);
			object target = null;
			List<GameObject> live = FrameLoop.LiveObjects();
			for (int i = live.Count - 1; i >= 0 && target == null; i--)
				if (IsActive(live[i]) && (shown == null || Shows(live[i].transform, shown)))
					target = live[i].GetComponent(type);
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != methodName || ps.Length < args.Length || ps.Skip(args.Length).Any(p => !p.IsOptional))
					continue;
				if (!m.IsStatic && target == null)
					throw new ArgumentException("no live " + typeName + (shown == null ? "" : " showing " + shown));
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
