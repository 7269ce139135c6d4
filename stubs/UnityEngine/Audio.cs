// Stand-in for the Unity engine (not Unity's code): sound as state only. A clip is a blank placeholder with a
// name and a length; a source plays it until stopped or until the clip's length has passed. No real sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip() { }
		/// <summary>A blank placeholder clip.</summary>
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		float startedAt = -1;
		float playedBefore;
		bool playing, paused;

		/// <summary>Seconds of the clip played so far (the clip's own time).</summary>
		public float time
		{
			get { return playing ? playedBefore + (paused ? 0 : (Time.time - startedAt) * Mathf.Abs(pitch)) : 0; }
			set { playedBefore = value; startedAt = Time.time; }
		}

		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (clip == null) return false;
				if (!loop && time >= clip.length) { playing = false; return false; }
				return true;
			}
		}

		/// <summary>As in Unity 4, Play on a paused source resumes it where it was paused.</summary>
		public void Play() { if (paused) { UnPause(); return; } playing = true; playedBefore = 0; startedAt = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); startedAt = Time.time + delay; playedBefore = 0; }
		public void Pause()
		{
			if (!playing || paused) return;
			playedBefore = time;
			paused = true;
		}
		public void UnPause() { if (paused) { paused = false; startedAt = Time.time; } }
		public void Stop() { playing = paused = false; playedBefore = 0; }

		internal void Wake() { if (playOnAwake && enabled && clip != null && !playing) Play(); }

		/// <summary>Clips played through PlayClipAtPoint, newest last (the host reads them; nothing is heard).</summary>
		public static readonly System.Collections.Generic.List<AudioClip> clipsPlayedAtPoint = new System.Collections.Generic.List<AudioClip>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip != null) clipsPlayedAtPoint.Add(clip);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
