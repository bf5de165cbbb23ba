/*
 * Drives the game from standard input, one command per line. Main reads the scene and prefs file
 * from the arguments, starts a StandInServer only when EngineHost.HostMap is unset, loads the
 * prefs, registers the scenes, loads the scene and runs one frame. It then passes each input line
 * to Command until a quit is requested, input ends or "quit" is read. Command turns normalised
 * screen positions, object names or captions into EngineHost input and mostly follows it with
 * frames. Describe lists texts, tappable objects and GUI records for "screen".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The host's part: registers the scenes, starts the stand-in server, runs frames and reads input commands from standard input.
	/// Usage: Player [scene] [--prefs FILE]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// The default scene is the first entry of Scenes.Names, "Splash".
			string scene = Scenes.Names[0];
			// The GAME_PREFS variable replaces the default file, and "--prefs" replaces both.
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.json";
			for (int i = 0; i < args.Length; i++)
			{
				// Every other argument becomes the scene, so the last one wins; a trailing
				// "--prefs" with no value is taken as a scene name.
				if (args[i] == "--prefs" && i + 1 < args.Length)
					prefs = args[++i];
				else
					scene = args[i];
			}

			StandInServer server = null;
			// A server is started only when no host map is set, and it is kept so that it can be
			// stopped after the loop.
			if (EngineHost.HostMap == null)
			{
				server = StandInServer.Start();
				EngineHost.HostMap = "127.0.0.1:" + server.Port;
			}
			// FilePath has to be set before Load reads it.
			PlayerPrefs.FilePath = prefs;
			PlayerPrefs.Load();
			Scenes.Register();
			EngineHost.LoadScene(scene);
			EngineHost.Frame();

			string line;
			// The loop ends when a quit was requested, when input ends (ReadLine returns null) or
			// when Command returns false.
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				try
				{
					if (!Command(line.Trim()))
						break;
				}
				catch (Exception e)
				{
					// A malformed command, such as "wait" with no number, throws; only its message
					// is printed and the loop goes on.
					Console.WriteLine("Command failed: " + e.Message);
				}
			}
			if (!EngineHost.QuitRequested)
				Application.Quit();
			if (server != null)
				server.Stop();
			return 0;
		}

		static float F(string s)
		{
			// The invariant culture makes "0.5" parse the same under any system locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>A normalised screen position (y from the top) in input pixels (y from the bottom).</summary>
		static Vector2 Pixels(float x, float y)
		{
			// y is flipped: (0.5, 0.25) on a 1080x1920 screen gives pixels (540, 1440).
			return new Vector2(x * Screen.width, (1 - y) * Screen.height);
		}

		/// <summary>Runs one command; false ends the run.</summary>
		public static bool Command(string line)
		{
			// A blank or all-space line yields no words and is ignored.
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			// rest keeps everything after the first word, so names and captions may contain
			// spaces.
			string rest = line.Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "wait":
					EngineHost.Run(F(words[1]));
					break;
				case "tap":
					float x, y;
					// Only exactly two numbers make a position; "tap Btn_Play" or "tap 1 2 3" go
					// to TapObject with the whole rest.
					if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
						&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
						EngineHost.Tap(Pixels(x, y));
					else
						TapObject(rest);
					break;
				case "drag":
					// Takes four normalised numbers: from x, from y, to x, to y.
					Drag(Pixels(F(words[1]), F(words[2])), Pixels(F(words[3]), F(words[4])));
					break;
				case "key":
					// The key must name a KeyCode member exactly, or Enum.Parse throws.
					EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					EngineHost.Frame();
					break;
				case "click":
					EngineHost.ClickButton(rest);
					EngineHost.Frame();
					break;
				case "type":
					// For "type 2 hello world", 2 is passed with "hello world".
					EngineHost.TypeText(int.Parse(words[1]), rest.Substring(words[1].Length).Trim());
					EngineHost.Frame();
					break;
				case "screen":
					Console.Write(Describe());
					break;
				case "scene":
					// This goes through Application.LoadLevel, not EngineHost.LoadScene as at
					// start-up.
					Application.LoadLevel(rest);
					EngineHost.Frame();
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("Unknown command: " + words[0]);
					break;
			}
			return true;
		}

		static void Drag(Vector2 from, Vector2 to)
		{
			// Runs 12 frames: the press, ten moves and the release. The first move is a tenth of
			// the way, and the tenth lands on the end point.
			const int steps = 10;
			EngineHost.PointerDown(from);
			EngineHost.Frame();
			for (int i = 1; i <= steps; i++)
			{
				EngineHost.PointerMove(Vector2.Lerp(from, to, (float)i / steps));
				EngineHost.Frame();
			}
			EngineHost.PointerUp(to);
			EngineHost.Frame();
		}

		static IEnumerable<GameObject> Active()
		{
			return EngineHost.AllObjects().Where(o => o != null && o.activeInHierarchy);
		}

		/// <summary>Taps an object by name, or the tappable object that shows a caption, among those on screen and shown.</summary>
		public static void TapObject(string name)
		{
			// A match by name comes first. LastOrDefault takes the last match in AllObjects order.
			GameObject target = Active().LastOrDefault(o => o.name == name && Tappable(o) != null);
			if (target == null)
			{
				// As a fallback, it matches a tk2dTextMesh whose text equals the name exactly and
				// that is visible with a tappable collider on it or above it.
				tk2dTextMesh text = Active().Select(o => o.GetComponent<tk2dTextMesh>()).LastOrDefault(t => t != null && t.text == name && Visible(t.gameObject) && Tappable(t.gameObject) != null);
				if (text != null)
					target = text.gameObject;
			}
			if (target == null)
			{
				Console.WriteLine("Nothing to tap: " + name);
				return;
			}
			BoxCollider box = Tappable(target);
			// Taps the collider centre: the position plus the centre scaled by lossyScale, with no
			// rotation applied, projected by the main camera.
			Vector3 p = Camera.main.WorldToScreenPoint(box.transform.position + Vector3.Scale(box.center, box.transform.lossyScale));
			EngineHost.Tap(new Vector2(p.x, p.y));
		}

		/// <summary>The nearest enabled collider on the object or above it, when that one is on screen and shown.</summary>
		static BoxCollider Tappable(GameObject obj)
		{
			// The first enabled collider up the parents decides. If its object is not visible, the
			// result is null and no higher parent is tried.
			for (Transform t = obj.transform; t != null; t = t.parent)
			{
				BoxCollider box = t.GetComponent<BoxCollider>();
				if (box != null && box.enabled)
					return Visible(t.gameObject) ? box : null;
			}
			return null;
		}

		static string Pos(Vector3 world)
		{
			// Inverts Pixels' convention: world (540, -480) prints as (0.50, 0.25).
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", world.x / 1080f, -world.y / 1920f);
		}

		/// <summary>On the screen, not shrunk away, and not hidden by a switched-off renderer.</summary>
		static bool Visible(GameObject o)
		{
			Vector3 p = o.transform.position;
			Vector3 scale = o.transform.lossyScale;
			Renderer r = o.GetComponent<Renderer>();
			// Allows a 50-unit margin around the camera's 0..1080 by 0..-1920 area; either scale
			// axis under 0.05 counts as hidden.
			return (r == null || r.enabled) && Mathf.Abs(scale.x) > 0.05f && Mathf.Abs(scale.y) > 0.05f && p.x >= -50 && p.x <= 1130 && p.y <= 50 && p.y >= -1970;
		}

		/// <summary>The visible texts, the tappable objects and the IMGUI controls of the last frame.</summary>
		public static string Describe()
		{
			var sb = new System.Text.StringBuilder();
			sb.AppendLine("== scene " + Application.loadedLevelName);
			foreach (GameObject o in Active())
			{
				tk2dTextMesh tk = o.GetComponent<tk2dTextMesh>();
				TextMesh tm = o.GetComponent<TextMesh>();
				string text = tk != null ? tk.text : tm != null ? tm.text : null;
				// tk2dTextMesh wins over TextMesh. Newlines become " | " so each entry stays on
				// one line.
				if (!string.IsNullOrEmpty(text) && Visible(o))
					sb.AppendLine("text " + o.name + " " + Pos(o.transform.position) + ": " + text.Replace("\n", " | "));
			}
			foreach (GameObject o in Active())
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				// Unlike Tappable, this lists only objects that carry the enabled collider
				// themselves.
				if (box != null && box.enabled && Visible(o))
					sb.AppendLine("tappable " + o.name + " " + Pos(o.transform.position));
			}
			foreach (GUIRecord r in EngineHost.GUIRecords)
				sb.AppendLine("gui " + r.Kind + ": " + r.Text);
			return sb.ToString();
		}
	}
}
