using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// The match's sound effects: each clip name is a MasterAudio sound group.
/// </summary>
public class BSSoundManager : MonoBehaviour
{
	public enum SoundClipName
	{
		Crowd_cheer,
		SoundEffects_dribble,
		SoundEffects_squeak,
		SoundEffects_fly,
		SoundEffects_ring,
		Commentator_toofar,
		Commentator_3pts_attempt,
		Commentator_2pts_attempt,
		Commentator_dunk_launch
	}

	public static BSSoundManager instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Every caller passes false for the last flag; it is kept for their signature only.
	/// </summary>
	public void Play(SoundClipName clip, float volume = 1f, bool flag = false)
	{
		MasterAudio.PlaySound(clip.ToString(), volume);
	}
}
