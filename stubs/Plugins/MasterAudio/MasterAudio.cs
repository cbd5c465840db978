// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio): no sound here; it prints what
// would play, and keeps the volume settings in PlayerPrefs.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		public static void PlaySound(string sound) { Debug.Log("[audio] play " + sound); }
		public static void StopAllOfSound(string sound) { Debug.Log("[audio] stop " + sound); }
		public static void StartPlaylist(string playlist) { Debug.Log("[audio] playlist " + playlist); }
		public static void StopAllPlaylists() { Debug.Log("[audio] stop playlists"); }
	}

	public static class PersistentAudioSettings
	{
		const string MixerKey = "MA_mixerVolume", MusicKey = "MA_musicVolume";
		// Null until set.
		public static float? MixerVolume { get { return Get(MixerKey); } set { Set(MixerKey, value); } }
		public static float? MusicVolume { get { return Get(MusicKey); } set { Set(MusicKey, value); } }
		static float? Get(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null; }
		static void Set(string key, float? value)
		{
			if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value);
			else PlayerPrefs.DeleteKey(key);
		}
	}
}
