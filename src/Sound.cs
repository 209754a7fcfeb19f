/*
 * Serializable description of one named sound: its category, a list of clip specs with loop,
 * volume and pitch, and whether all clips play together or one plays at random. AudioManager fills
 * source at runtime with one AudioSource per clip.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Sound
{
	public string soundName;
	public SoundCategories soundCategories;
	public bool playAll;
	[HideInInspector]
	public AudioSource[] source;
	[Space (5)]
	public List<soundSpec> sounds = new List<soundSpec> (1);
	[Space (5)]
	[Tooltip ("Whether this sound type will be played by audio manager or not ? True if \"Yes\" ")]
	public bool shouldGenerateSource = true;

	[System.Serializable]
	public class soundSpec
	{
		public AudioClip clip;
		public bool loop;
		[Range (0f, 1f)]
		public float volume = 1f;
		[Range (0.1f, 3f)]
		public float pitch = 1f;
	}

	public enum SoundCategories
	{
		Sound = 0,
		Music = 1,
	}
}
