// The host's frame loop and typed input: one command a line, then 1.5 s of frames, printing what
// the screen would show (Debug.Log lines, scene loads, changed Texts).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public class Session
	{
		public const float Step = 0.05f;
		const int CommandFrames = 30;

		readonly TextWriter output;
		readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
		int sceneLoads;

		public bool Ended { get; private set; }

		public Session(int? seed, TextWriter output)
		{
			this.output = output;
			Host.Reset();
			Host.Output = output;
			if (seed.HasValue)
				UnityEngine.Random.InitState(seed.Value);
			Scenes.Register();
			Host.LoadScene("MainMenu");
			Frames(CommandFrames);
		}

		/// <summary>Runs one typed command, echoing it first.</summary>
		public void Run(string line)
		{
			output.WriteLine("> " + line);
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return;
			try
			{
				Command(w[0].ToLowerInvariant(), w.Skip(1).ToArray());
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				output.WriteLine("usage: see README (" + e.Message + ")");
			}
		}

		void Command(string verb, string[] a)
		{
			switch (verb)
			{
				case "tap":
				case "swipe":
					Input.FeedTouch(TouchPhase.Began, ScreenPoint(a, 0));
					Frames(1);
					Input.FeedTouch(TouchPhase.Ended, ScreenPoint(a, verb == "tap" ? 0 : 2));
					Frames(CommandFrames - 1);
					break;
				case "click":
				case "rclick":
					Input.FeedMouse(verb == "click" ? 0 : 1, ScreenPoint(a, 0));
					Frames(CommandFrames);
					break;
				case "key":
					Input.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), a[0], true));
					Frames(CommandFrames);
					break;
				case "press":
					Press(a[0]);
					Frames(CommandFrames);
					break;
				case "hover":
					GameObject target = Active(a[0]);
					if (target == null)
						output.WriteLine("no active object " + a[0]);
					else
						foreach (IPointerEnterHandler h in target.GetComponents<IPointerEnterHandler>())
							Host.Report(() => h.OnPointerEnter(new PointerEventData()));
					Frames(CommandFrames);
					break;
				case "gui":
					Gui(a);
					break;
				case "enable":
					Behaviour b = Host.LiveComponents<Behaviour>().FirstOrDefault(c => c.GetType().Name == a[0] && c.gameObject.activeInHierarchy);
					if (b == null)
						output.WriteLine("no " + a[0] + " in the scene");
					else
						b.enabled = true;
					Frames(CommandFrames);
					break;
				case "wait":
					Frames((int)Math.Round(float.Parse(a[0], CultureInfo.InvariantCulture) / Step));
					break;
				case "show":
					Show(a.Length > 0 ? a[0] : null);
					break;
				case "quit":
					Ended = true;
					break;
				default:
					output.WriteLine("unknown command " + verb);
					break;
			}
		}

		/// <summary>A world point given as two numbers, as a screen point through Camera.main.</summary>
		static Vector2 ScreenPoint(string[] a, int at)
		{
			Vector3 world = new Vector3(float.Parse(a[at], CultureInfo.InvariantCulture), float.Parse(a[at + 1], CultureInfo.InvariantCulture));
			return Camera.main.WorldToScreenPoint(world);
		}

		static GameObject Active(string objectName)
		{
			return Host.LiveObjects().FirstOrDefault(g => g.name == objectName && g.activeInHierarchy);
		}

		void Press(string objectName)
		{
			Button button = Host.LiveComponents<Button>().FirstOrDefault(b => b.name == objectName && b.gameObject.activeInHierarchy);
			if (button == null)
				output.WriteLine("no active button " + objectName);
			else if (!button.interactable || !button.enabled)
				output.WriteLine(objectName + " is not interactable");
			else
				button.onClick.Invoke();
		}

		void Gui(string[] a)
		{
			int index = 1;
			if (a.Length > 1 && int.TryParse(a[a.Length - 1], out int n))
			{
				index = n;
				a = a.Take(a.Length - 1).ToArray();
			}
			string label = string.Join(" ", a);
			GUI.Click(label, index);
			Frames(CommandFrames);
			if (GUI.ClickResult == null)
				output.WriteLine("no GUI button " + label + " drawn");
			else if (GUI.ClickResult == false)
				output.WriteLine("GUI button " + label + " is disabled");
			GUI.Click(null, 0);
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count && !Ended; i++)
			{
				Host.Frame(Step);
				// A scene loaded at the end of this frame is shown after its first frame.
				if (Host.SceneLoads != sceneLoads)
				{
					sceneLoads = Host.SceneLoads;
					output.WriteLine("Scene: " + Host.LoadedScene);
				}
				else
					PrintTexts();
				if (Host.QuitRequested)
				{
					output.WriteLine("Application quit");
					Ended = true;
				}
			}
		}

		static string Label(Component c)
		{
			Transform parent = c.transform.parent;
			return parent != null ? parent.name + "/" + c.name : c.name;
		}

		static string ColorName(Color c)
		{
			foreach (var (name, known) in new[] { ("red", Color.red), ("green", Color.green), ("blue", Color.blue),
				("yellow", Color.yellow), ("grey", Color.grey), ("white", Color.white) })
				if (Math.Abs(c.r - known.r) < 0.01f && Math.Abs(c.g - known.g) < 0.01f && Math.Abs(c.b - known.b) < 0.01f)
					return name;
			return c.ToString();
		}

		static bool Visible(Behaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

		void PrintTexts()
		{
			foreach (Text t in shown.Keys.Where(t => !t || !Visible(t)).ToArray())
				shown.Remove(t);
			foreach (Text t in Host.LiveComponents<Text>().Where(Visible))
			{
				string now = t.text + " (" + ColorName(t.color) + ")";
				if (shown.TryGetValue(t, out string before) && before == now)
					continue;
				shown[t] = now;
				if (t.text.Length > 0)
					output.WriteLine(Label(t) + ": " + now);
			}
		}

		static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

		void Show(string word)
		{
			List<string> lines = new List<string>();
			foreach (GameObject go in Host.LiveObjects().Where(g => g.activeInHierarchy))
			{
				SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
				Collider2D col = go.GetComponent<Collider2D>();
				if ((sr != null && sr.enabled) || (col != null && col.enabled))
				{
					Vector3 p = go.transform.position;
					string sprite = sr != null && sr.enabled && sr.sprite != null ? sr.sprite.name : "-";
					lines.Add("object " + go.name + " tag=" + go.tag + " at (" + F(p.x) + ", " + F(p.y) + ") z=" +
						F(go.transform.eulerAngles.z) + " sprite=" + sprite);
				}
			}
			foreach (Text t in Host.LiveComponents<Text>().Where(Visible))
				lines.Add("text " + Label(t) + ": " + t.text + " (" + ColorName(t.color) + ")");
			foreach (Button b in Host.LiveComponents<Button>().Where(Visible))
				lines.Add("button " + b.name + (b.interactable ? "" : " (not interactable)"));
			foreach (GUI.Control c in GUI.Drawn)
				lines.Add("gui " + c.kind + " " + c.text + (c.enabled ? "" : " (disabled)"));
			foreach (string line in lines.Where(l => word == null || l.Contains(word)))
				output.WriteLine(line);
		}
	}
}
