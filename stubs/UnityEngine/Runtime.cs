// Stand-in for the game engine's runtime services: time, input, screen, application, logging, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
		/// <summary>
		/// This is always 160 here, whereas Unity reports the density of the device's screen.
		/// </summary>
		public static float dpi { get { return 160f; } }
	}

	public static class Debug
	{
		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			Console.Out.WriteLine(Text(message));
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + Text(message));
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage { Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		/// <summary>
		/// This is always false here, whereas Unity gives true inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }

		// The device's language, from the host's user interface culture (LANG).
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "zh": return SystemLanguage.Chinese;
					case "nl": return SystemLanguage.Dutch;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					// Any other culture gives English here and Unknown is never returned, whereas
					// Unity gives Unknown for a language it does not list.
					default: return SystemLanguage.English;
				}
			}
		}
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
		// The folder the game's data files ship in: the program's own folder.
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static void LoadLevel(string name)
		{
			Debug.Log("Loading scene " + name);
			Engine.RequestLoad(name, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var operation = new AsyncOperation();
			Debug.Log("Loading scene " + name);
			Engine.RequestLoad(name, operation);
			return operation;
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		internal int m_FingerId;
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		/// <summary>
		/// deltaPosition is always zero and tapCount always 1 here, whereas Unity reports the
		/// finger's movement and counts quick taps.
		/// </summary>
		public Vector2 deltaPosition { get { return Vector2.zero; } }
		public float deltaTime { get { return Time.deltaTime; } }
		public int tapCount { get { return 1; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	// The host queues keys, touches and mouse changes; they become the input of the next frame only.
	public static class Input
	{
		static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> downKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> upKeys = new HashSet<KeyCode>();
		static readonly List<Touch> queuedTouches = new List<Touch>();
		static Touch[] currentTouches = new Touch[0];
		static Vector3 mouse;
		static Vector3 queuedMouse;
		static bool mouseQueued, queuedDown, queuedUp;
		static bool mouseDown, mouseUp, mouseHeld;

		internal static void QueueKey(KeyCode key)
		{
			queuedKeys.Add(key);
		}

		internal static void QueueTouch(TouchPhase phase, Vector2 position)
		{
			// fingerId is the touch's place in this frame's queue, so a finger can change id
			// between frames, whereas in Unity a finger keeps its id.
			queuedTouches.Add(new Touch { m_FingerId = queuedTouches.Count, m_Phase = phase, m_Position = position });
		}

		internal static void QueueMouse(Vector3 position, bool down, bool up)
		{
			mouseQueued = true;
			queuedMouse = position;
			queuedDown |= down;
			queuedUp |= up;
		}

		internal static void NextFrame()
		{
			upKeys.Clear();
			upKeys.UnionWith(downKeys);
			downKeys.Clear();
			downKeys.UnionWith(queuedKeys);
			queuedKeys.Clear();
			currentTouches = queuedTouches.ToArray();
			queuedTouches.Clear();
			mouseDown = queuedDown;
			mouseUp = queuedUp;
			if (mouseQueued)
				mouse = queuedMouse;
			if (queuedDown)
				mouseHeld = true;
			if (queuedUp)
				mouseHeld = false;
			mouseQueued = queuedDown = queuedUp = false;
		}

		internal static void Clear()
		{
			queuedKeys.Clear();
			downKeys.Clear();
			upKeys.Clear();
			queuedTouches.Clear();
			currentTouches = new Touch[0];
			mouse = queuedMouse = Vector3.zero;
			mouseQueued = queuedDown = queuedUp = mouseDown = mouseUp = mouseHeld = false;
		}

		// Key names as the engine's string overloads take them; forHost: "enter" presses both enter keys.
		internal static KeyCode[] KeysNamed(string name, bool forHost)
		{
			string n = (name ?? "").Trim().ToLowerInvariant();
			switch (n)
			{
				case "space": return new[] { KeyCode.Space };
				case "up": return new[] { KeyCode.UpArrow };
				case "down": return new[] { KeyCode.DownArrow };
				case "left": return new[] { KeyCode.LeftArrow };
				case "right": return new[] { KeyCode.RightArrow };
				case "escape": return new[] { KeyCode.Escape };
				case "enter": return forHost ? new[] { KeyCode.KeypadEnter, KeyCode.Return } : new[] { KeyCode.KeypadEnter };
				case "return": return new[] { KeyCode.Return };
				case "tab": return new[] { KeyCode.Tab };
				case "backspace": return new[] { KeyCode.Backspace };
				case "delete": return new[] { KeyCode.Delete };
				case "menu": return new[] { KeyCode.Menu };
				case "left ctrl": return new[] { KeyCode.LeftControl };
				case "right ctrl": return new[] { KeyCode.RightControl };
				case "left shift": return new[] { KeyCode.LeftShift };
				case "right shift": return new[] { KeyCode.RightShift };
				case "left alt": return new[] { KeyCode.LeftAlt };
				case "right alt": return new[] { KeyCode.RightAlt };
			}
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9')
				return new[] { KeyCode.Alpha0 + (n[0] - '0') };
			if (n.Length == 3 && n[0] == '[' && n[2] == ']' && n[1] >= '0' && n[1] <= '9')
				return new[] { KeyCode.Keypad0 + (n[1] - '0') };
			KeyCode key;
			if (n.Length > 0 && !char.IsDigit(n[0]) && n[0] != '-' && Enum.TryParse(n, true, out key))
				return new[] { key };
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKeyDown(KeyCode key) { return downKeys.Contains(key); }
		/// <summary>
		/// GetKey reads the same one-frame set as GetKeyDown, so a key counts as held only for one
		/// frame, whereas Unity keeps GetKey true for as long as the key is down.
		/// </summary>
		public static bool GetKey(KeyCode key) { return downKeys.Contains(key); }
		/// <summary>
		/// A key counts as released in the frame right after its down frame, with no release
		/// queued.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return upKeys.Contains(key); }
		public static bool GetKeyDown(string name) { return downKeys.Contains(KeysNamed(name, false)[0]); }
		public static bool GetKey(string name) { return downKeys.Contains(KeysNamed(name, false)[0]); }
		public static bool GetKeyUp(string name) { return upKeys.Contains(KeysNamed(name, false)[0]); }

		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 ever reports here, so buttons 1 and 2 stay false, whereas Unity tracks
		/// them.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || mouseDown); }
	}

	public struct LayerMask
	{
		internal static readonly string[] layerNames = NewNames();
		int m_Mask;

		static string[] NewNames()
		{
			var names = new string[32];
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			return names;
		}

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int value) { return new LayerMask { m_Mask = value }; }

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < layerNames.Length; i++)
			{
				if (layerNames[i] != null && layerNames[i] == layerName)
					return i;
			}
			return -1;
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < layerNames.Length ? layerNames[layer] ?? "" : "";
		}
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceVersion { get { return "OpenGL ES 2.0"; } }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static void Label(Rect position, string text)
		{
			// Nothing is drawn: the text is added to Engine.Gui, and position and GUI.color are
			// ignored.
			Engine.Gui.Add("label: " + text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.Gui.Add("texture: " + (image == null ? "null" : image.name));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
			componentMenu = menuName;
		}

		public string componentMenu { get; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The game imports this namespace without using anything from it.
	internal static class Placeholder
	{
	}
}
