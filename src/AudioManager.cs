/*
 * Keeps one audio player for the whole game. The first instance survives scene loads, and any
 * later copy destroys itself before setup. Awake turns each configured entry's clip list into
 * AudioSources on this object and files the entry as music or other sound. PlaySound, the stop
 * methods and the lookups then find entries by name in mySounds and act on those sources.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;
using System.Linq;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
	public List<Sound> mySounds;
	public static bool isSoundEnabled;

	Sound allSounds;
	private List<Sound> allMusic = new List<Sound> ();
	private List<Sound> allOtherSounds = new List<Sound> ();
	public static AudioManager instance;

	void Awake ()
	{
		// The first AudioManager becomes the shared instance. A copy loaded with a later scene
		// removes its own GameObject and returns, so its sounds are never set up.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
			return;
		}
		foreach (Sound s in mySounds) {
			// A missing first clip skips setup for this entry only; the entries after it are set up.
			if (s.sounds [0].clip == null) {
				Debug.LogWarning ("Clip Missing for sound : " + s.soundName);
				continue;
			}
			// There is one source slot per clip, in the same order, so sounds[i] plays through
			// source[i]. When shouldGenerateSource is false the slots stay null.
			s.source = new AudioSource[s.sounds.Count];
			if (s.shouldGenerateSource) {
				for (int i = 0; i < s.sounds.Count; i++) {
					s.source [i] = gameObject.AddComponent<AudioSource> ();
					s.source [i].clip = s.sounds [i].clip;
					s.source [i].volume = s.sounds [i].volume;
					s.source [i].pitch = s.sounds [i].pitch;
					s.source [i].loop = s.sounds [i].loop;
				}
			}
			// These lists feed StopAllMusic and StopAllSounds. An entry skipped for a missing
			// first clip is in neither list.
			if (s.soundCategories == Sound.SoundCategories.Music) {
				allMusic.Add (s);
			} else {
				allOtherSounds.Add (s);
			}
		}
	}

	public void PlaySound (string name)
	{
		
		// Find returns the first entry whose name matches, or null. With duplicate names only the
		// first entry is ever played.
		Sound s = mySounds.Find (delegate (Sound sound) {
			return sound.soundName == name;
		});
		if (s == null || s.sounds [0].clip == null) {
			Debug.Log ("S == " + s + "  Sounds[0] = " + (s != null ? s.sounds [0].clip : null));
			return;
		}

		// Both categories are gated on the same isSoundOn setting. Music is also not restarted
		// while any of its sources is still playing.
		switch (s.soundCategories) {
		case Sound.SoundCategories.Sound:
			if (!PrefabsContainer.instance.gameConstants.isSoundOn ()) {
				return;
			}
			break;
		case Sound.SoundCategories.Music:
			if (!PrefabsContainer.instance.gameConstants.isSoundOn () || IsMusicPlaying (s)) {
				return;
			}
			break;
		default:
			break;
		}

		// Only one music entry plays at a time, because starting one stops every source of every
		// music entry.
		if (s.soundCategories == Sound.SoundCategories.Music) {
			StopAllMusic ();
		}
		if (s.playAll) {
			for (int j = 0; j < s.sounds.Count; j++) {
				s.source [j].Play ();
			}

		} else {
			// The integer Random.Range excludes its upper bound. For three clips the index is 0, 1
			// or 2.
			int clipIndex = UnityEngine.Random.Range (0, s.sounds.Count);
			s.source [clipIndex].Play ();
		}

	}

	public void StopAllMusic ()
	{
		for (int i = 0; i < allMusic.Count; i++) {
			for (int j = 0; j < allMusic [i].source.Length; j++) {
				// Unity treats a null or destroyed component as false, so slots that were never
				// generated are skipped.
				if (allMusic [i].source [j]) {
					allMusic [i].source [j].Stop ();
				}
			}
		}
	}

	public void StopSound (string name)
	{
		Sound s = mySounds.Find (delegate (Sound sound) {
			return sound.soundName == name;
		});
		if (s == null || s.sounds [0].clip == null) {
			return;
		}
			for (int i = 0; i < s.sounds.Count; i++) {
				s.source [i].Stop ();
			}
	}
	public void StopSound (Sound s)
	{
		if (s == null || s.sounds [0].clip == null) {
			return;
		}
		for (int i = 0; i < s.sounds.Count; i++) {
			s.source [i].Stop ();
		}
	}
	public void StopAllSounds ()
	{
		for (int i = 0; i < allOtherSounds.Count; i++) {
			for (int j = 0; j < allOtherSounds [i].source.Length; j++) {
				if (allOtherSounds [i].source [j]) {
					allOtherSounds [i].source [j].Stop ();
				}
			}
		}
	
	}

	public void StopAllLoopSounds ()
	{
		for (int i = 0; i < allOtherSounds.Count; i++) {
			for (int j = 0; j < allOtherSounds [i].source.Length; j++) {
				// Sources that never had one generated are null here and are skipped, as in
				// StopAllSounds.
				if (allOtherSounds [i].source [j] && allOtherSounds [i].source [j].loop) {
					allOtherSounds [i].source [j].Stop ();
				}
			}
		}
	}

	public AudioClip GetSoundClip (string clipName)
	{
		Sound s = mySounds.Find (delegate (Sound sound) {
			return sound.soundName == clipName;
		});
		return s.sounds [0].clip;
	}
	public AudioClip[] GetSoundClips (string clipName)
	{
		Sound s = mySounds.Find (delegate (Sound sound) {
			return sound.soundName == clipName;
		});
		AudioClip[] clips = new AudioClip[s.sounds.Count];
		for (int i = 0; i < s.sounds.Count; i++) {
			clips [i] = s.sounds [i].clip;
		}
		return clips;
	}

	public bool IsSoundAvailable (string clipName)
	{
		Sound s = mySounds.Find (delegate (Sound sound) {
			return sound.soundName == clipName;
		});
		return s != null;
	}

	/// <summary>
	/// Returns true when at least one of the entry's sources is playing.
	/// </summary>
	public bool IsMusicPlaying (Sound s)
	{
		bool isPlaying = false;
		for (int i = 0; i < s.source.Length; i++) {
			if (s.source [i].isPlaying) {
				isPlaying = true;
			}
		}

		return isPlaying;
	}

	public AudioSource GetSoundSource (string clipName)
	{
		Sound s = mySounds.Find (delegate (Sound sound) {
			return sound.soundName == clipName;
		});
		// Returns the first of the entry's sources that is currently playing, or null when none
		// is.
		return System.Array.Find (s.source, src => src.isPlaying);
	}

	/// <summary>
	/// NaughtyAttributes shows this as an inspector button. It appends a placeholder entry with one
	/// clip-less spec at volume and pitch 1, which Awake skips until a clip is assigned.
	/// </summary>
	[NaughtyAttributes.Button ("Add New Sound")]
	public void AddNewSound ()
	{
		Sound s = new Sound ();
		s.soundName = "New Sound";
		s.soundCategories = Sound.SoundCategories.Sound;
		Sound.soundSpec spec = new Sound.soundSpec ();
		spec.clip = null;
		spec.volume = spec.pitch = 1f;
		s.sounds.Add (spec);
		mySounds.Add (s);
	}
}
