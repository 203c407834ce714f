// Stand-in for the AudioController plugin: sound is the device's, so it prints what would be
// heard and keeps the volumes it is given (1 until set).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	private const string Global = "global";
	private static readonly Dictionary<string, float> volumes = new Dictionary<string, float> ();

	public static void Play (string sound) { Console.WriteLine ("[sound] " + sound); }
	public static void PlayMusic (string music) { Console.WriteLine ("[music] " + music); }

	public static void SetCategoryVolume (string category, float volume)
	{
		volumes [category] = Log.Change ("volume", category, GetCategoryVolume (category), volume);
	}

	public static float GetCategoryVolume (string category)
	{
		float volume;
		return volumes.TryGetValue (category, out volume) ? volume : 1f;
	}

	public static void SetGlobalVolume (float volume) { SetCategoryVolume (Global, volume); }
	public static float GetGlobalVolume () { return GetCategoryVolume (Global); }
	internal static void Reset () { volumes.Clear (); }
}
