using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sound player on the main camera (GameRoot.cameraSound): the game's clips, sound effects on
/// numbered channels and the background music.
/// </summary>
public class CameraSound : MonoBehaviour
{
	public AudioClip audioVictory, audioLose;
	public AudioClip building, buildingMove, startBuilding, jobFinished;
	public AudioClip clickAccessory, equiptAccessory, selectSoldier;
	public AudioClip collectCrystal, collectCrystalHit, collectGas, collectGasHit;
	public AudioClip mechBuild, mechPromote, mechShengXing, mechUpgrade;
	public AudioClip missionComplete, missionComplete1, playerLevelUp, openChest;
	public AudioClip skillCast, skillReady;
	public AudioClip musicMovie1;

	public float soundVolume = 1f;

	private Dictionary<int, AudioSource> channels = new Dictionary<int, AudioSource>();
	private AudioSource music;
	private float musicEnd = -1f;
	private float musicFade;

	/// <summary>
	/// Plays a clip on the default channel.
	/// </summary>
	public void playAudio(AudioClip clip)
	{
		playAudio(clip, 0);
	}

	/// <summary>
	/// Plays a clip on a channel; a clip on a busy channel replaces the one playing there. Channel
	/// -1 gives each clip a channel of its own.
	/// </summary>
	public void playAudio(AudioClip clip, int channel)
	{
		if (clip == null)
			return;
		AudioSource source;
		if (channel < 0 || !channels.TryGetValue(channel, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			if (channel >= 0)
				channels[channel] = source;
		}
		source.clip = clip;
		source.volume = soundVolume;
		source.Play();
	}

	/// <summary>
	/// Starts the background music (null stops it). A clip that does not loop plays for length
	/// seconds; fade is the fade-out at its end.
	/// </summary>
	public void playMusic(AudioClip clip, bool loop, float length, float fade)
	{
		musicEnd = -1f;
		if (music == null)
		{
			music = gameObject.AddComponent<AudioSource>();
			music.playOnAwake = false;
		}
		music.Stop();
		music.clip = clip;
		if (clip == null)
			return;
		music.volume = soundVolume;
		music.Play();
		if (!loop && length > 0)
		{
			musicEnd = Time.time + length;
			musicFade = fade;
		}
	}

	void Update()
	{
		if (musicEnd < 0)
			return;
		float left = musicEnd - Time.time;
		if (left <= 0)
		{
			music.Stop();
			musicEnd = -1f;
		}
		else if (left < musicFade)
		{
			music.volume = soundVolume * left / musicFade;
		}
	}
}
