// Stand-in for Unity 3.5's AudioSource and AudioClip: a source plays (isPlaying) for its clip's length, or on while
// it loops; one-shots and clips played at a point are recorded for the tests. No sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A clip the host makes with a name and a length (1 s unless set), e.g. new AudioClip { name = "jump", length = 0.4f }.</summary>
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		/// <summary>How many times PlayOneShot was called on this source.</summary>
		public int OneShots;

		/// <summary>Every clip given to PlayClipAtPoint since the last Host.Reset, in order.</summary>
		public static readonly List<AudioClip> ClipsPlayedAtPoint = new List<AudioClip>();

		bool m_playing;
		float m_elapsed;

		public bool isPlaying { get { return m_playing; } }

		/// <summary>Plays the clip from its start (nothing without a clip).</summary>
		public void Play()
		{
			if (clip == null)
				return;
			m_playing = true;
			m_elapsed = 0f;
		}

		public void Stop() { m_playing = false; }

		public void PlayOneShot(AudioClip clip) { OneShots++; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { ClipsPlayedAtPoint.Add(clip); }

		internal static void ResetState() { ClipsPlayedAtPoint.Clear(); }

		/// <summary>Enabling a source (or activating its object) with playOnAwake and a clip starts it.</summary>
		void OnEnable()
		{
			if (playOnAwake && clip != null)
				Play();
		}

		void OnDisable() { m_playing = false; }

		/// <summary>A copy starts silent, with no one-shots counted.</summary>
		internal override void OnCloned()
		{
			m_playing = false;
			m_elapsed = 0f;
			OneShots = 0;
		}

		/// <summary>Sound runs in real time, so it ends even while the game is paused at timeScale 0.</summary>
		void Update()
		{
			if (!m_playing || loop)
				return;
			m_elapsed += Time.unscaledDeltaTime;
			if (clip == null || m_elapsed >= clip.length)
				m_playing = false;
		}
	}
}
