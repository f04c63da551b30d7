// Stand-in for the game engine's animation and audio: named states and sources that keep time and state only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum AnimationPlayMode
	{
		Stop = 0,
		Queue = 1,
		Mix = 2
	}

	public class AnimationState
	{
		internal Animation owner;
		internal readonly List<Transform> mixingTransforms = new List<Transform>();

		internal AnimationState(Animation owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		public string name { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		// Settable here so a host can give a clip its length (the engine reads it from the clip).
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public bool enabled { get; set; }

		public void AddMixingTransform(Transform mix)
		{
			mixingTransforms.Add(mix);
		}

		internal WrapMode EffectiveWrap
		{
			get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode; }
		}

		internal AnimationState CopyFor(Animation target)
		{
			var s = new AnimationState(target, name);
			s.time = time;
			s.speed = speed;
			s.length = length;
			s.wrapMode = wrapMode;
			s.weight = weight;
			s.layer = layer;
			s.enabled = enabled;
			s.mixingTransforms.AddRange(mixingTransforms);
			return s;
		}
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queued = new List<string>();

		public WrapMode wrapMode { get; set; } = WrapMode.Default;

		public AnimationState this[string name]
		{
			// A name with no state gets a new state added here, unlike Unity, which returns null
			// for a missing clip name.
			get { return State(name); }
		}

		AnimationState State(string name)
		{
			foreach (AnimationState s in states)
			{
				if (s.name == name)
					return s;
			}
			var state = new AnimationState(this, name);
			states.Add(state);
			return state;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
				{
					if (s.enabled)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in states)
			{
				if (s.name == name)
					return s.enabled;
			}
			return false;
		}

		public bool Play()
		{
			if (states.Count == 0)
				return false;
			return Play(states[0].name);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = State(animation);
			foreach (AnimationState s in states)
			{
				if (s != state && s.enabled && (mode == PlayMode.StopAll || s.layer == state.layer))
				{
					s.enabled = false;
					s.time = 0;
				}
			}
			if (!state.enabled)
				state.time = 0;
			state.enabled = true;
			state.weight = 1f;
			// Returns true for any name, even one never added, unlike Unity, which returns false
			// when no such animation can play.
			return true;
		}

		public bool Play(string animation, AnimationPlayMode mode)
		{
			if (mode == AnimationPlayMode.Queue)
			{
				PlayQueued(animation);
				return true;
			}
			if (mode == AnimationPlayMode.Mix)
			{
				AnimationState state = State(animation);
				if (!state.enabled)
					state.time = 0;
				state.enabled = true;
				return true;
			}
			return Play(animation, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			// The fade length is ignored and the state takes full weight at once, where Unity
			// blends over fadeLength.
			Play(animation, PlayMode.StopSameLayer);
		}

		public AnimationState CrossFadeQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers);
		}

		public AnimationState PlayQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers);
		}

		// Starts the state when what plays now has ended, or at once if nothing plays.
		public AnimationState PlayQueued(string animation, QueueMode mode)
		{
			AnimationState state = State(animation);
			if (mode == QueueMode.PlayNow || !isPlaying)
				Play(animation);
			else
				queued.Add(animation);
			return state;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0;
			}
			queued.Clear();
		}

		public void Stop(string name)
		{
			AnimationState s = State(name);
			s.enabled = false;
			s.time = 0;
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled)
					continue;
				s.time += dt * s.speed;
				WrapMode wrap = s.EffectiveWrap;
				bool ends = wrap != WrapMode.Loop && wrap != WrapMode.PingPong && wrap != WrapMode.ClampForever;
				if (ends && (s.speed >= 0 ? s.time >= s.length : s.time <= 0))
				{
					s.enabled = false;
					s.time = 0;
				}
			}
			if (queued.Count > 0 && !isPlaying)
			{
				string next = queued[0];
				queued.RemoveAt(0);
				Play(next);
			}
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			var a = (Animation)source;
			wrapMode = a.wrapMode;
			states.Clear();
			foreach (AnimationState s in a.states)
				states.Add(s.CopyFor(this));
			queued.Clear();
			queued.AddRange(a.queued);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Only raises the flag: no sound plays, and the flag never drops when the clip would
			// end, unlike Unity's AudioSource.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			var a = (AudioSource)source;
			clip = a.clip;
			volume = a.volume;
			loop = a.loop;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}
}
