using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds by clip name, each on its own AudioSource on a child of the main camera,
/// so the sound buttons (which mute the camera's children) mute them too. Nothing plays while
/// GameAttribute.isMute is set. A clip comes from its bundle when the bundle list names one;
/// missing art is a blank clip.
/// </summary>
public class SoundManager
{
	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	private SoundManager()
	{
		_Me = this;
	}

	private static SoundManager _Me = new SoundManager();

	public static SoundManager GetMe()
	{
		return _Me;
	}

	public void PlayEatCore(string name, bool loop = false)
	{
		Play(name, loop);
	}

	public void PlayFulisaSound(string name, bool loop)
	{
		Play(name, loop);
	}

	/// <summary>
	/// Stops every sound still playing (the looped item sound when an item ends).
	/// </summary>
	public void StopSound()
	{
		foreach (AudioSource source in sources.Values)
		{
			if (source != null)
			{
				source.Stop();
			}
		}
	}

	private void Play(string name, bool loop)
	{
		if (GameAttribute.GetMe().isMute)
		{
			return;
		}
		AudioSource source;
		// A scene load destroys the camera and its sources, so a destroyed one is made anew.
		if (!sources.TryGetValue(name, out source) || source == null)
		{
			GameObject holder = new GameObject(name);
			holder.transform.SetParent(GameRunner.MainCamera.transform, false);
			source = holder.AddComponent<AudioSource>();
			source.playOnAwake = false;
			AudioClip clip = AssetbundleManager.GetMe().BundleNameDic.ContainsKey(name) ? DownLoadManager.GetMe().getAudioClip(name) : null;
			source.clip = clip != null ? clip : AudioClip.Create(name, 44100, 1, 44100, false, false);
			sources[name] = source;
		}
		source.loop = loop;
		source.Play();
	}
}
