// Stand-in for Unity 3.5's legacy Animation (Animation, AnimationState, AnimationClip, AnimationEvent, PlayMode,
// WrapMode): named clips with a length whose time runs by deltaTime times speed; nothing is posed or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	/// <summary>Default plays as Once: the clip stops at its end; Loop plays on.</summary>
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>A clip the host makes with a length (1 s unless set), e.g. new AnimationClip { length = 0.5f, wrapMode = WrapMode.Loop }.</summary>
	public class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode = WrapMode.Default;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		/// <summary>Kept on the clip; while a state of it plays, each event sends its functionName to the Animation's object as its time passes.</summary>
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		internal string name;
		internal bool playing;

		public AnimationClip clip { get; internal set; }
		public float time;
		public float speed = 1f;
		public int layer;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } }

		internal bool Loops { get { return clip.wrapMode == WrapMode.Loop; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		/// <summary>Adds (or replaces) the state of that name, on layer 0 at speed 1.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			if (string.IsNullOrEmpty(clip.name))
				clip.name = newName;
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		/// <summary>The state of that name, or null.</summary>
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public bool isPlaying { get { return states.Exists(s => s.playing); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>Starts the state (one already playing keeps its time) and stops the others on its layer, or all of them.</summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\n"
					+ "Please attach an animation clip with the name '" + animation + "' to this animation.");
				return false;
			}
			foreach (AnimationState s in states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
					StopState(s);
			state.playing = true;
			return true;
		}

		/// <summary>As Play; the fade is not modelled, the others stop at once.</summary>
		public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		/// <summary>Stops every state and rewinds it.</summary>
		public void Stop()
		{
			foreach (AnimationState s in states)
				StopState(s);
		}

		static void StopState(AnimationState s)
		{
			s.playing = false;
			s.time = 0f;
		}

		void Update()
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.playing)
					continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				Fire(s, from, s.time);
				if (!s.Loops && (s.time >= s.length || s.time < 0f))
					StopState(s);
			}
		}

		/// <summary>Sends the clip's events whose time falls in (from, to], each lap of a looping clip.</summary>
		void Fire(AnimationState s, float from, float to)
		{
			if (s.clip.events.Count == 0 || to <= from)
				return;
			float len = s.length;
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				if (!s.Loops || len <= 0f)
				{
					if (e.time > from && e.time <= to && e.time <= len)
						gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
					continue;
				}
				if (e.time > len)
					continue;
				for (int lap = Mathf.FloorToInt(from / len); lap * len + e.time <= to; lap++)
					if (lap * len + e.time > from)
						gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>A copy gets its own states, stopped and rewound, on the same clips.</summary>
		internal override void OnCloned()
		{
			states = states.ConvertAll(s => s.Copy());
			Stop();
		}
	}
}
