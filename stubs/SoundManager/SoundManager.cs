// Stand-in for the SoundManager audio plug-in: keeps the music volume and the mutes (readable),
// and prints the sound effects played while they are not muted. Nothing is heard.
using System;
using UnityEngine;

public static class SoundManager
{
	public static float musicVolume { get; private set; } = 1f;
	public static bool musicMuted { get; private set; }
	public static bool sfxMuted { get; private set; }

	public static void SetVolumeMusic(float volume)
	{
		musicVolume = volume;
		Console.WriteLine("[music] volume " + volume);
	}

	public static void MuteMusic(bool mute)
	{
		musicMuted = mute;
		Console.WriteLine(mute ? "[music] off" : "[music] on");
	}

	public static void MuteSFX(bool mute)
	{
		sfxMuted = mute;
		Console.WriteLine(mute ? "[sfx] off" : "[sfx] on");
	}

	public static AudioClip Load(string clipName) { return new AudioClip(clipName); }

	public static void PlaySFX(AudioClip clip)
	{
		if (!sfxMuted) Console.WriteLine("[sfx] " + clip.name);
	}
}
