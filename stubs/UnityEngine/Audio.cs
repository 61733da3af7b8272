// Stand-in for UnityEngine's audio (not the real engine): sources play their clip for its length, mixers keep their exposed values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing, paused;
		float startedAt, pausedAt;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || Time.unscaledTime - startedAt < clip.length); }
		}
		public void Play() { playing = true; paused = false; startedAt = Time.unscaledTime; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (!paused) { paused = true; pausedAt = Time.unscaledTime; } }
		public void UnPause() { if (paused) { paused = false; startedAt += Time.unscaledTime - pausedAt; } }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly List<AudioMixerGroup> groups;
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		internal AudioMixer(IEnumerable<string> groupNames) { groups = groupNames.Select(n => new AudioMixerGroup { name = n.Trim() }).ToList(); }

		public AudioMixerGroup[] FindMatchingGroups(string subPath) { return groups.Where(g => g.name.StartsWith(subPath)).ToArray(); }
		/// <summary>
		/// Any name is stored and true is returned; Unity returns false when the mixer exposes no
		/// parameter of that name.
		/// </summary>
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}

	public class AudioMixerGroup : Object { }
}
