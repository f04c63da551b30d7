using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The start: does the engine's part. It registers a builder for each scene, builds the objects
	/// that live across scenes once, loads the first scene, then runs frames of 1/30 s and feeds the
	/// input read from standard input, one command a line:
	///   a key name (space, up, right, escape, enter, f1...)  pressed in the next frame
	///   tap NAME       press the control of that name, path or text in the next frame, release it
	///                  in the one after
	///   alert BUTTON   click a button of the native alert on screen
	///   wait SECONDS   let the game run
	///   show           print the texts on screen
	///   inspect NAME   print where an object is and how its text or camera is set
	///   look           print what lies ahead of the character in a run
	///   background     the application goes to the background and comes back
	/// End of input quits.
	/// </summary>
	public static class Program
	{
		public const float FrameTime = 1f / 30;
		public const string FirstScene = "SplashScene";

		public static int Main(string[] args)
		{
			string scene = FirstScene;
			string data = System.Environment.GetEnvironmentVariable("GAME_DATA");
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length)
					data = args[++i];
				else
					scene = args[i];
			}
			Start(data, scene);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
				Run(line.Trim());
			Engine.Quit();
			return 0;
		}

		/// <summary>
		/// Scenes registered, persistent objects built, first scene loaded.
		/// </summary>
		public static void Start(string dataPath, string scene)
		{
			Engine.SetLayer(8, "Environment");
			Engine.SetLayer(9, "Enemy");
			Engine.SetLayer(10, "WarmupTexture");
			if (!string.IsNullOrEmpty(dataPath))
				Engine.PersistentDataPath = dataPath;
			Engine.RegisterScene(FirstScene, Menus.Splash);
			Engine.RegisterScene("StartMenuScene", Menus.StartMenu);
			Engine.RegisterScene("ChooseItemScene", Menus.ChooseItem);
			Engine.RegisterScene("EquipScene", Menus.Equip);
			Engine.RegisterScene("CoinsScene", Menus.Coins);
			Engine.RegisterScene("MissionsScene", Menus.Missions);
			Engine.RegisterScene("CreditsScene", Menus.Credits);
			Engine.RegisterScene("GameScene", GameScene.Build);
			Engine.RegisterScene("ResultsScene", Menus.Results);
			Launch.Persistent();
			Engine.LoadScene(scene);
		}

		public static void Run(string line)
		{
			if (line.Length == 0 || line.StartsWith("#")) return;
			string[] parts = line.Split(new[] { ' ' }, 2);
			string argument = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "wait":
					float seconds;
					if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						Wait(seconds);
					else
						Console.WriteLine("> wait needs seconds");
					break;
				case "tap":
					if (Tap(argument))
						Engine.Frame(FrameTime);
					break;
				case "alert":
					if (Array.IndexOf(EtceteraAndroid.alertButtons, argument) < 0)
					{
						Console.WriteLine("> no alert button " + argument);
						break;
					}
					Engine.During(() => EtceteraAndroidManager.alertButtonClicked(argument));
					Engine.Frame(FrameTime);
					break;
				case "show":
					foreach (string text in Show())
						Console.WriteLine(text);
					break;
				case "look":
					foreach (string seen in Look())
						Console.WriteLine(seen);
					break;
				case "inspect":
					Console.WriteLine(Inspect(argument));
					break;
				case "background":
					Engine.ApplicationPause(true);
					Engine.Frame(FrameTime);
					Engine.ApplicationPause(false);
					Engine.Frame(FrameTime);
					break;
				default:
					try
					{
						Engine.PressKey(line);
					}
					catch (Exception)
					{
						Console.WriteLine("> unknown command " + line);
						return;
					}
					Engine.Frame(FrameTime);
					break;
			}
		}

		public static void Wait(float seconds)
		{
			int frames = Mathf.Max(1, (int) Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !Engine.QuitRequested; i++)
				Engine.Frame(FrameTime);
		}

		/// <summary>
		/// Taps the first control that can be tapped whose object name or path is name, or else
		/// whose text is name: a finger presses it in one frame and lifts in the next, which the
		/// caller runs.
		/// </summary>
		public static bool Tap(string name)
		{
			AutoSpriteControlBase found = Find(name, false) ?? Find(name, true);
			if (found == null)
			{
				Console.WriteLine("> nothing to tap called " + name);
				return false;
			}
			if (!found.Reachable || !OnScreen(found.gameObject))
			{
				Console.WriteLine("> " + Path(found.gameObject) + " cannot be tapped now");
				return false;
			}
			Console.WriteLine("> tap " + Path(found.gameObject));
			Engine.During(() => found.Press());
			Engine.Frame(FrameTime);
			Engine.During(() => found.Lift());
			return true;
		}

		static AutoSpriteControlBase Find(string name, bool byText)
		{
			AutoSpriteControlBase unreachable = null;
			foreach (GameObject go in Engine.AllObjects())
			{
				AutoSpriteControlBase control = go.GetComponent<AutoSpriteControlBase>();
				if (control == null) continue;
				string path = Path(go);
				bool match = byText ? Texts(go).Contains(name) : (go.name == name || path == name || path.EndsWith("/" + name));
				if (!match) continue;
				if (control.Reachable && OnScreen(go)) return control;
				if (unreachable == null) unreachable = control;
			}
			return unreachable;
		}

		static List<string> Texts(GameObject go)
		{
			List<string> texts = new List<string>();
			foreach (SpriteText text in go.GetComponentsInChildren<SpriteText>())
				texts.Add(text.PlainText);
			return texts;
		}

		/// <summary>
		/// Every text on screen, as "path: text", then what was drawn by OnGUI and the alert shown.
		/// </summary>
		public static List<string> Show()
		{
			List<string> lines = new List<string>();
			lines.Add("[" + Application.loadedLevelName + "]");
			foreach (GameObject go in Engine.AllObjects())
			{
				SpriteText text = go.GetComponent<SpriteText>();
				if (text == null || !go.active || !text.renderer.enabled || text.PlainText.Trim().Length == 0 || !OnScreen(go)) continue;
				lines.Add(Path(go) + ": " + text.PlainText.Replace("\n", " / "));
			}
			foreach (string drawn in Engine.Gui)
				lines.Add("gui " + drawn);
			if (EtceteraAndroid.alertButtons.Length > 0)
				lines.Add("alert: [" + string.Join("] [", EtceteraAndroid.alertButtons) + "]");
			return lines;
		}

		/// <summary>
		/// What the run's camera shows: the character, the ground ahead and what lies on it, each as
		/// its offset from the character (x, y) and what it is.
		/// </summary>
		public static List<string> Look()
		{
			List<string> lines = new List<string>();
			Character character = Character.Instance;
			if (!character)
			{
				lines.Add("> no run");
				return lines;
			}
			Vector3 at = character.myTransform.position;
			lines.Add(string.Format(CultureInfo.InvariantCulture, "character {0:F1},{1:F1} {2}", at.x, at.y, character.mode));
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.active) continue;
				Environment piece = go.GetComponent<Environment>();
				Vector3 offset = (piece != null ? piece.WorldBegin() : go.transform.position) - at;
				if ((piece != null ? piece.WorldEnd().x - at.x : offset.x) < -2 || offset.x > 40) continue;
				string what = piece != null ? string.Format(CultureInfo.InvariantCulture, "{0} to {1:0.0}", piece is Trunk ? "trunk" : "ground", piece.WorldEnd().x - at.x)
					: go.GetComponent<Enemy>() != null && go.GetComponent<Enemy>().alive ? "enemy"
					: go.GetComponent<Pickup>() != null ? go.GetComponent<Pickup>().type.ToString() : null;
				if (what != null)
					lines.Add(string.Format(CultureInfo.InvariantCulture, "{0,6:0.0} {1,5:0.0}  {2}", offset.x, offset.y + 0f, what));
			}
			return lines;
		}

		/// <summary>
		/// Where an object is and how it is drawn: its position and scale, and its text's font and
		/// size or its camera's size.
		/// </summary>
		public static string Inspect(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return "> no active object " + name;
			string line = Path(go) + " at " + go.transform.position + " scale " + go.transform.localScale;
			SpriteText text = go.GetComponent<SpriteText>();
			if (text != null)
				line += " font " + text.renderer.sharedMaterial.name + " size " + text.characterSize + " line spacing " + text.lineSpacing;
			if (go.camera != null)
				line += " camera size " + go.camera.orthographicSize;
			return line;
		}

		/// <summary>
		/// An object under a camera is on screen when it lies within that camera's view.
		/// </summary>
		static bool OnScreen(GameObject go)
		{
			for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
			{
				Camera camera = parent.GetComponent<Camera>();
				if (camera == null || !camera.orthographic) continue;
				Vector3 offset = go.transform.position - parent.position;
				float height = camera.orthographicSize;
				return Mathf.Abs(offset.y) <= height && Mathf.Abs(offset.x) <= height * Screen.width / Screen.height;
			}
			return true;
		}

		public static string Path(GameObject go)
		{
			string path = go.name;
			for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
				path = parent.name + "/" + path;
			return path;
		}
	}
}
