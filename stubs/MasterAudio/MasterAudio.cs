// Stand-in for DarkTonic Master Audio: sounds are printed, sound groups keep a state, volumes live in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		public static Dictionary<string, string> groups = new Dictionary<string, string>();

		/// <summary>
		/// Prints the sound name instead of playing audio as Master Audio does, and prints nothing
		/// when the mixer volume is saved as 0.
		/// </summary>
		public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
		{
			if (PersistentAudioSettings.MixerVolume == 0) return;
			Console.WriteLine("sound: " + sType);
		}
		public static void PauseSoundGroup(string group) { Set(group, "paused"); }
		public static void UnpauseSoundGroup(string group) { Set(group, "playing"); }
		public static void StopAllOfSound(string group) { Set(group, "stopped"); }
		static void Set(string group, string state)
		{
			groups[group] = state;
			Console.WriteLine("sound group " + group + ": " + state);
		}
	}

	public class PersistentAudioSettings
	{
		public static float? MixerVolume { get { return Get("MixerVolume"); } set { Set("MixerVolume", value); } }
		public static float? MusicVolume { get { return Get("MusicVolume"); } set { Set("MusicVolume", value); } }
		static float? Get(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null; }
		static void Set(string key, float? value) { if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value); }
	}
}
