// Stand-in for the game engine's components: Component, Behaviour and MonoBehaviour with coroutines and invokes.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public override string name
		{
			get { return go == null ? base.name : go.name; }
			set
			{
				if (go == null)
					base.name = value;
				else
					go.name = value;
			}
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return go.CompareTag(tag);
		}

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }

		// Copies this component's state from the one it is cloned from (engine types override it).
		internal virtual void CopyFrom(Component source, Cloner cloner)
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		internal bool onEnabled;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value)
					return;
				enabledSelf = value;
				Engine.EnabledChanged(this);
			}
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			enabledSelf = ((Behaviour)source).enabledSelf;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Engine.StartCoroutine(this, methodName, value, true);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.IsInvoking(this, methodName);
		}

		public bool IsInvoking()
		{
			return Engine.IsInvoking(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			cloner.CopySerializedFields(source, this, typeof(MonoBehaviour), 0);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal float waitUntil;
		internal int steppedFrame;

		internal Coroutine()
		{
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone { get { return done; } }
		/// <summary>
		/// Jumps from 0 straight to 1 when done, while Unity also reports the in-between loading
		/// progress.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
	}
}
