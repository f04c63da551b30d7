// Stand-in for the game engine's player loop: the host-facing API (scenes, frames, input) and the lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		sealed class Message
		{
			public MethodInfo method;
			public Type parameter;
		}

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
			public bool repeating;
			public bool cancelled;
		}

		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> pendingWake = new List<GameObject>();
		static readonly HashSet<GameObject> pendingWakeSet = new HashSet<GameObject>();
		static int hold;
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), Message> messages = new Dictionary<(Type, string), Message>();
		static readonly Dictionary<(Type, string, Type, bool), Message> receivers = new Dictionary<(Type, string, Type, bool), Message>();
		static string pendingLoad;
		static AsyncOperation pendingOperation;
		static string persistentDataPath;

		// Every exception thrown by a game callback, in order; each one is also logged as an error.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		// What OnGUI drew in the last frame: "label: TEXT" and "texture: NAME".
		public static readonly List<string> Gui = new List<string>();
		public static bool QuitRequested { get; set; }

		public static RuntimePlatform Platform
		{
			get { return Application.platform; }
			set { Application.platform = value; }
		}

		// The folder behind Application.persistentDataPath (default: ./data); created when used.
		public static string PersistentDataPath
		{
			get
			{
				string path = persistentDataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
				Directory.CreateDirectory(path);
				return path;
			}
			set
			{
				persistentDataPath = value == null ? null : Path.GetFullPath(value);
				if (persistentDataPath != null)
					Directory.CreateDirectory(persistentDataPath);
			}
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetLayer(int index, string name)
		{
			LayerMask.layerNames[index] = name;
		}

		public static IList<string> Scenes
		{
			get { return sceneNames.AsReadOnly(); }
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
				sceneNames.Add(name);
			scenes[name] = build;
		}

		public static GameObject[] AllObjects()
		{
			return objects.FindAll(go => !go.destroyed).ToArray();
		}

		// ---- Scenes, building and prefabs ----

		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
				return;
			}
			DestroyObjects(objects.FindAll(go => !go.destroyed && !go.transform.root.gameObject.dontDestroyOnLoad));
			int index = sceneNames.IndexOf(name);
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			BeginHold();
			try
			{
				if (build != null)
					build();
			}
			catch (Exception e)
			{
				Report(e);
			}
			finally
			{
				EndHold();
			}
			SendToAll("OnLevelWasLoaded", index, false);
		}

		public static void Build(Action build)
		{
			BeginHold();
			try
			{
				build();
			}
			finally
			{
				EndHold();
			}
		}

		public static GameObject MakePrefab(GameObject go)
		{
			var list = new List<GameObject>();
			Collect(go, list);
			foreach (GameObject g in list)
			{
				g.isPrefab = true;
				g.inScene = false;
				if (pendingWakeSet.Remove(g))
					pendingWake.Remove(g);
			}
			objects.RemoveAll(g => g.isPrefab);
			Transform parent = go.transform.parent;
			if (parent != null && !parent.gameObject.isPrefab)
				go.transform.AttachTo(null);
			foreach (Coroutine co in coroutines)
			{
				if (co.owner.go.isPrefab)
					co.done = true;
			}
			foreach (InvokeEntry e in invokes)
			{
				if (e.owner.go.isPrefab)
					e.cancelled = true;
			}
			return go;
		}

		internal static void RequestLoad(string name, AsyncOperation operation)
		{
			pendingLoad = name;
			pendingOperation = operation;
		}

		// ---- The frame ----

		public static void Frame(float dt = 1f / 30)
		{
			Input.NextFrame();
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			RunStarts();
			Physics.TriggerPass();
			Action[] input = hostInput.ToArray();
			hostInput.Clear();
			foreach (Action action in input)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			// FixedUpdate is never sent by this loop, unlike Unity, which calls it on a fixed
			// timestep before Update.
			SendToAll("Update", null, true);
			RunInvokes();
			RunCoroutines();
			SendToAll("LateUpdate", null, true);
			RunVisibility();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeSelf || go.destroyed)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Animation a && a.enabledSelf && !a.destroyed)
						a.Advance(Time.deltaTime);
				}
			}
			Gui.Clear();
			// OnGUI runs once per frame here, after Gui is cleared, unlike Unity, which calls it
			// several times per frame, once for each GUI event such as layout and repaint.
			SendToAll("OnGUI", null, true);
			RunDestroys();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				AsyncOperation operation = pendingOperation;
				pendingLoad = null;
				pendingOperation = null;
				bool known = scenes.ContainsKey(name);
				LoadScene(name);
				if (operation != null && known)
					operation.done = true;
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb.started || !mb.awoken || !Runs(mb, true))
						continue;
					mb.started = true;
					any = true;
					Call(mb, "Start");
				}
				if (!any)
					break;
			}
		}

		static void RunVisibility()
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Renderer r) || r.destroyed || go.destroyed)
						continue;
					// Visibility follows only the renderer's enabled flag and its own object's
					// activeSelf. No camera or view is checked, unlike Unity, so an enabled
					// renderer on an active object counts as visible wherever it is.
					bool visible = r.enabled && go.activeSelf;
					if (visible == r.visible)
						continue;
					r.visible = visible;
					string message = visible ? "OnBecameVisible" : "OnBecameInvisible";
					foreach (Component target in go.components.ToArray())
					{
						if (target is MonoBehaviour mb && mb.awoken && !mb.destroyed)
							Call(mb, message);
					}
				}
			}
		}

		// ---- Input and application events from the host ----

		// Input that the host hands to the game inside the next frame, before the Updates (a touch
		// on a control, a native plug-in's callback).
		public static void During(Action action)
		{
			hostInput.Add(action);
		}

		static readonly List<Action> hostInput = new List<Action>();

		public static void PressKey(KeyCode key)
		{
			Input.QueueKey(key);
		}

		public static void PressKey(string name)
		{
			foreach (KeyCode key in Input.KeysNamed(name, true))
				Input.QueueKey(key);
		}

		public static void Touch(TouchPhase phase, Vector2 position)
		{
			Input.QueueTouch(phase, position);
		}

		public static void Mouse(Vector3 position, bool down, bool up)
		{
			Input.QueueMouse(position, down, up);
		}

		public static void Quit()
		{
			SendToAll("OnApplicationQuit", null, false);
		}

		public static void ApplicationPause(bool paused)
		{
			SendToAll("OnApplicationPause", paused, false);
		}

		public static void Reset()
		{
			hold = 0;
			hostInput.Clear();
			pendingWake.Clear();
			pendingWakeSet.Clear();
			pendingLoad = null;
			pendingOperation = null;
			DestroyObjects(objects.FindAll(go => !go.destroyed));
			// Objects made by OnDestroy handlers above go too, without further calls.
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			Exceptions.Clear();
			Gui.Clear();
			Input.Clear();
			Physics.Clear();
			Time.deltaTime = 0;
			Time.time = 0;
			Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			QuitRequested = false;
			AudioListener.volume = 1;
			GUI.color = Color.white;
			RenderSettings.fog = false;
		}

		// ---- Lifecycle ----

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			string trace = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + trace);
		}

		static bool Live(GameObject go)
		{
			return go != null && go.inScene && !go.destroyed;
		}

		// True when the behaviour's object is live and active (and, if asked, the behaviour enabled).
		static bool Runs(MonoBehaviour mb, bool needEnabled)
		{
			// Only the object's own activeSelf is checked, not its parents'. So a behaviour under
			// an inactive parent still gets Update and the other messages, unlike Unity, which
			// goes by activeInHierarchy.
			return !mb.destroyed && Live(mb.go) && mb.go.activeSelf && (!needEnabled || mb.enabledSelf);
		}

		// frameMessage: only started, enabled behaviours (Update...); otherwise every behaviour of an active object.
		static void SendToAll(string message, object arg, bool frameMessage)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if ((!frameMessage || mb.started) && Runs(mb, frameMessage))
					Call(mb, message, arg);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour mb)
						list.Add(mb);
				}
			}
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, list);
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			if (hold > 0)
				QueueWake(go);
		}

		static void QueueWake(GameObject go)
		{
			if (pendingWakeSet.Add(go))
				pendingWake.Add(go);
		}

		internal static void BeginHold()
		{
			hold++;
		}

		internal static void EndHold()
		{
			if (hold > 0)
				hold--;
			if (hold > 0)
				return;
			GameObject[] list = pendingWake.ToArray();
			pendingWake.Clear();
			pendingWakeSet.Clear();
			foreach (GameObject go in list)
			{
				if (Live(go) && go.activeSelf)
					Wake(go);
			}
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeSelf || !Live(go))
					return;
				if (c.go == go)
					WakeComponent(c);
			}
		}

		static void WakeComponent(Component c)
		{
			if (c.destroyed || !Live(c.go) || !c.go.activeSelf)
				return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour awake)
					Call(awake, "Awake");
			}
			if (c is Behaviour b && b.enabledSelf && !b.onEnabled && !b.destroyed && Live(b.go) && b.go.activeSelf)
			{
				b.onEnabled = true;
				if (b is MonoBehaviour mb)
					Call(mb, "OnEnable");
			}
		}

		static void Disable(Behaviour b)
		{
			if (!b.onEnabled)
				return;
			b.onEnabled = false;
			if (b is MonoBehaviour mb)
				Call(mb, "OnDisable");
		}

		internal static void ComponentAdded(Component c)
		{
			if (!Live(c.go))
				return;
			if (hold > 0)
				QueueWake(c.go);
			else if (c.go.activeSelf)
				WakeComponent(c);
		}

		internal static void ActivityChanged(GameObject go)
		{
			if (!Live(go))
				return;
			if (go.activeSelf)
			{
				if (hold > 0)
					QueueWake(go);
				else
					Wake(go);
				return;
			}
			// Deactivation disables only this object's own behaviours and ends only its own
			// coroutines. Its children keep running and get no OnDisable, unlike Unity, which
			// disables the whole subtree.
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour b)
					Disable(b);
			}
			for (int i = 0; i < coroutines.Count; i++)
			{
				if (coroutines[i].owner.go == go)
					coroutines[i].done = true;
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || !Live(b.go) || !b.go.activeSelf)
				return;
			if (!b.enabledSelf)
				Disable(b);
			else if (hold > 0)
				QueueWake(b.go);
			else if (b.awoken)
				WakeComponent(b);
		}

		// ---- Destruction ----

		internal static void QueueDestroy(Object o)
		{
			if ((object)o == null || o.destroyed || pendingDestroy.Contains(o))
				return;
			pendingDestroy.Add(o);
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 100 && pendingDestroy.Count > 0; pass++)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					if (o.destroyed)
						continue;
					if (o is GameObject go)
					{
						var hierarchy = new List<GameObject>();
						Collect(go, hierarchy);
						DestroyObjects(hierarchy);
					}
					else if (o is Component c)
						DestroyComponent(c);
					else
						o.destroyed = true;
				}
			}
		}

		static void DestroyObjects(List<GameObject> list)
		{
			foreach (GameObject go in list)
			{
				if (go.destroyed || !go.activeSelf)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Behaviour b && !b.destroyed)
						Disable(b);
				}
			}
			foreach (GameObject go in list)
			{
				if (go.destroyed)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
						Call(mb, "OnDestroy");
				}
			}
			var doomed = new HashSet<GameObject>(list);
			foreach (GameObject go in list)
			{
				if (go.destroyed)
					continue;
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
				Transform parent = go.transform.parent;
				if (parent != null && !doomed.Contains(parent.gameObject))
					go.transform.AttachTo(null);
			}
			objects.RemoveAll(go => go.destroyed);
			coroutines.RemoveAll(co => co.owner.destroyed);
			invokes.RemoveAll(e => e.owner.destroyed);
		}

		static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if (c is Behaviour b)
				Disable(b);
			if (c is MonoBehaviour mb && mb.awoken)
				Call(mb, "OnDestroy");
			c.destroyed = true;
			if (c.go != null)
				c.go.components.Remove(c);
			coroutines.RemoveAll(co => co.owner.destroyed);
			invokes.RemoveAll(e => e.owner.destroyed);
		}

		internal static IEnumerable<Object> FindAll(Type type, bool firstOnly)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeSelf || go.destroyed)
					continue;
				if (type.IsInstanceOfType(go))
				{
					yield return go;
					if (firstOnly)
						yield break;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed && type.IsInstanceOfType(c))
					{
						yield return c;
						if (firstOnly)
							yield break;
					}
				}
			}
		}

		// ---- Messages ----

		static Message FindMessage(Type type, string name)
		{
			var key = (type, name);
			Message m;
			if (messages.TryGetValue(key, out m))
				return m;
			m = null;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(AnyInstance))
				{
					if (method.Name != name || method.IsGenericMethodDefinition)
						continue;
					ParameterInfo[] ps = method.GetParameters();
					if (ps.Length <= 1)
					{
						m = new Message { method = method, parameter = ps.Length == 1 ? ps[0].ParameterType : null };
						break;
					}
				}
			}
			messages[key] = m;
			return m;
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			Message m = FindMessage(mb.GetType(), name);
			if (m != null)
				Invoke(mb, m, null);
		}

		internal static void Call(MonoBehaviour mb, string name, object arg)
		{
			Message m = FindMessage(mb.GetType(), name);
			if (m != null)
				Invoke(mb, m, arg);
		}

		static void Invoke(MonoBehaviour mb, Message m, object arg)
		{
			object[] args = null;
			if (m.parameter != null)
				args = new[] { arg == null && m.parameter.IsValueType ? Activator.CreateInstance(m.parameter) : arg };
			object result;
			try
			{
				result = m.method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			if (result is IEnumerator routine)
				StartCoroutine(mb, routine, null);
		}

		static Message FindReceiver(Type type, string name, object value, bool hasValue)
		{
			var key = (type, name, value == null ? null : value.GetType(), hasValue);
			Message found;
			if (receivers.TryGetValue(key, out found))
				return found;
			found = null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				Message withArg = null, without = null;
				foreach (MethodInfo method in t.GetMethods(AnyInstance))
				{
					if (method.Name != name || method.IsGenericMethodDefinition)
						continue;
					ParameterInfo[] ps = method.GetParameters();
					if (ps.Length == 0 && without == null)
						without = new Message { method = method };
					else if (ps.Length == 1 && withArg == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
						withArg = new Message { method = method, parameter = ps[0].ParameterType };
				}
				found = hasValue ? withArg ?? without : without ?? withArg;
			}
			receivers[key] = found;
			return found;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
		{
			var targets = new List<GameObject>();
			if (broadcast)
				Collect(go, targets);
			else
				targets.Add(go);
			bool received = false;
			foreach (GameObject g in targets)
			{
				if (!Live(g) || !g.activeSelf)
					continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed)
						continue;
					Message m = FindReceiver(mb.GetType(), name, value, hasValue);
					if (m == null)
						continue;
					received = true;
					Invoke(mb, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Sends a message to every behaviour of the object (enabled or not), as collisions and visibility do.
		internal static void Notify(GameObject go, string name, object arg)
		{
			if (!Live(go) || !go.activeSelf)
				return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
					Call(mb, name, arg);
			}
		}

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null.");
				return null;
			}
			if (owner.destroyed || !Live(owner.go) || !owner.go.activeSelf)
			{
				Debug.LogError("Coroutine couldn't be started because the game object is inactive");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			if (owner.destroyed || !Live(owner.go) || !owner.go.activeSelf)
			{
				Debug.LogError("Coroutine couldn't be started because the game object is inactive");
				return null;
			}
			MethodInfo found = null;
			for (Type t = owner.GetType(); found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(AnyInstance))
				{
					if (method.Name == methodName && typeof(IEnumerator).IsAssignableFrom(method.ReturnType) && method.GetParameters().Length <= 1)
					{
						found = method;
						break;
					}
				}
			}
			if (found == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			ParameterInfo[] ps = found.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new[] { value == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : value };
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)found.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
			return StartCoroutine(owner, routine, methodName);
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = Time.frameCount;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (co.done)
				return;
			if (!more)
			{
				co.done = true;
				// Whoever waits on this coroutine goes on at once, in the same frame.
				foreach (Coroutine waiter in coroutines.ToArray())
				{
					if (waiter.wait == co && !waiter.done && !waiter.owner.destroyed && Live(waiter.owner.go) && waiter.owner.go.activeSelf)
						Step(waiter);
				}
				return;
			}
			object y = co.routine.Current;
			co.wait = y;
			if (y is WaitForSeconds w)
				co.waitUntil = Time.time + w.seconds;
			else if (y is IEnumerator nested)
				co.wait = StartCoroutine(co.owner, nested, null);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForSeconds _:
					return Time.time >= co.waitUntil;
				case AsyncOperation op:
					return op.done;
				case Coroutine other:
					return other.done;
				default:
					// Any other yielded value resumes in the next frame's coroutine pass, after
					// Update, because of the steppedFrame check. That includes null,
					// WaitForEndOfFrame and WaitForFixedUpdate alike, unlike Unity, which resumes
					// WaitForEndOfFrame at the end of the same frame.
					return true;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.destroyed || !Live(co.owner.go) || !co.owner.go.activeSelf)
				{
					co.done = true;
					continue;
				}
				if (co.steppedFrame != Time.frameCount && Ready(co))
					Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == owner && (methodName == null || co.methodName == methodName))
					co.done = true;
			}
		}

		// ---- Invokes ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate, repeating = rate >= 0 });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes)
			{
				if (e.owner == owner && (method == null || e.method == method))
					e.cancelled = true;
			}
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes)
			{
				if (!e.cancelled && e.owner == owner && (method == null || e.method == method))
					return true;
			}
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled)
					continue;
				if (e.owner.destroyed || e.owner.go == null || e.owner.go.destroyed)
				{
					e.cancelled = true;
					continue;
				}
				if (Time.time < e.due)
					continue;
				if (!e.repeating)
					e.cancelled = true;
				else
					e.due = e.rate > 0 ? e.due + e.rate : Time.time;
				Message m = FindReceiver(e.owner.GetType(), e.method, null, false);
				if (m == null || m.parameter != null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else
					Invoke(e.owner, m, null);
			}
			invokes.RemoveAll(e => e.cancelled);
		}
	}
}
