using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the app's music, sound effects and voices, each on its own AudioSource of one object that
/// outlives scene loads. Made on first use.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance;
	public static SoundManager Instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("SoundManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<SoundManager>();
			}

			return _instance;
		}
	}

	private static readonly System.Random _random = new System.Random();

	private AudioSource _music;
	private AudioSource _sfx;
	private AudioSource _voice;

	void Awake()
	{
		_music = gameObject.AddComponent<AudioSource>();
		_music.loop = true;
		_sfx = gameObject.AddComponent<AudioSource>();
		_voice = gameObject.AddComponent<AudioSource>();
	}

	public bool MuteMusic
	{
		get { return _music.mute; }
		set { _music.mute = value; }
	}

	/// <summary>
	/// Mutes the voices too.
	/// </summary>
	public bool MuteSfx
	{
		get { return _sfx.mute; }
		set
		{
			_sfx.mute = value;
			_voice.mute = value;
		}
	}

	public float BgmVolume
	{
		get { return _music.volume; }
		set { _music.volume = value; }
	}

	/// <summary>
	/// path is relative to a Resources folder, with no extension.
	/// </summary>
	public AudioClip GetClip(string path)
	{
		return Resources.Load<AudioClip>(path);
	}

	/// <summary>
	/// A theme that is playing already goes on; another one replaces it.
	/// </summary>
	public void PlayMusic(string path)
	{
		var clip = GetClip(path);
		if (_music.clip == clip && _music.isPlaying)
			return;

		_music.clip = clip;
		_music.Play();
	}

	public void PlaySfx(string path)
	{
		_sfx.PlayOneShot(GetClip(path));
	}

	/// <summary>
	/// A looped effect plays on until another looped one replaces it; otherwise it plays once over
	/// whatever plays.
	/// </summary>
	public void PlaySfx(string path, bool loop)
	{
		if (!loop)
		{
			PlaySfx(path);
			return;
		}

		_sfx.clip = GetClip(path);
		_sfx.loop = true;
		_sfx.Play();
	}

	/// <summary>
	/// One of the clips, picked at random; none when the list is empty.
	/// </summary>
	internal void PlaySfx(List<AudioClip> clips)
	{
		if (clips.Count > 0)
			_sfx.PlayOneShot(clips[_random.Next(clips.Count)]);
	}

	/// <summary>
	/// A new voice line cuts the one before it.
	/// </summary>
	public void PlayVoice(string path)
	{
		_voice.clip = GetClip(path);
		_voice.Play();
	}
}
