// Stands in for MasterAudio (DarkTonic.MasterAudio): nothing is played; sounds, playlists, custom events and mutes are recorded.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		public static readonly List<string> PlayedSounds = new List<string>();
		public static readonly List<string> FiredCustomEvents = new List<string>();
		public static bool PlaylistsMuted;

		public static PlaylistController OnlyPlaylistController { get; } = new PlaylistController();

		public static void PlaySound(string sType, float volumePercentage = 1f) { PlayedSounds.Add(sType); }

		/// <summary>
		/// Ends on its first step. The real coroutine waits until the sound has finished.
		/// </summary>
		public static IEnumerator PlaySoundAndWaitUntilFinished(string sType)
		{
			PlayedSounds.Add(sType);
			yield break;
		}

		public static void FireCustomEvent(string customEventName, Vector3 originPoint) { FiredCustomEvents.Add(customEventName); }

		public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true) { OnlyPlaylistController.PlaylistName = playlistName; }

		public static void MuteAllPlaylists() { PlaylistsMuted = true; }
		public static void UnmuteAllPlaylists() { PlaylistsMuted = false; }
	}

	public class PlaylistController
	{
		public string PlaylistName { get; set; }
		/// <summary>
		/// Always true here. The real controller reports ready only once it has initialised.
		/// </summary>
		public bool ControllerIsReady { get { return true; } }
	}

	// The music and mixer volumes, kept in PlayerPrefs as the real settings are.
	public static class PersistentAudioSettings
	{
		public static float? MusicVolume { get { return Get("MA_musicVolume"); } set { Set("MA_musicVolume", value); } }
		public static float? MixerVolume { get { return Get("MA_mixerVolume"); } set { Set("MA_mixerVolume", value); } }

		static float? Get(string key)
		{
			string s = PlayerPrefs.GetString(key);
			return s.Length > 0 ? float.Parse(s, CultureInfo.InvariantCulture) : (float?)null;
		}

		static void Set(string key, float? value)
		{
			PlayerPrefs.SetString(key, value.HasValue ? value.Value.ToString("R", CultureInfo.InvariantCulture) : "");
		}
	}
}
