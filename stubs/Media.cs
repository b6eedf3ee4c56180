// Stand-in for Unity's audio, animation and particle components. Nothing is heard or drawn: a
// source knows what it plays and for how long, an Animation which clip runs and when it ends, a
// particle system how many particles it emitted. Missing art is a blank clip one second long.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public class Material : Object { }

	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool mute { get; set; }
		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		internal float startedAt;

		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;

		public WrapMode wrapMode { get; set; }

		/// <summary>Every clip exists: missing art plays as a blank clip.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool Play(string animation)
		{
			current = this[animation];
			current.startedAt = Time.time;
			return true;
		}

		public bool isPlaying { get { return current != null && IsPlaying(current.name); } }

		public bool IsPlaying(string name)
		{
			if (current == null || current.name != name) return false;
			WrapMode mode = current.wrapMode != WrapMode.Default ? current.wrapMode : wrapMode;
			if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
			return (Time.time - current.startedAt) * current.speed < current.length;
		}
	}

	public class Animator : Behaviour { }

	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public int particleCount { get; private set; }
		public void Emit(int count) { particleCount += count; }
	}
}
