/*
 * Owns eight AudioSources on its own object, created in Awake and kept across scene loads, and
 * every property and method assumes Awake has already run. The mute and volume properties push
 * their value to the music sources or to the effect sources. Fire and alarm volumes are their
 * intensity times the effects volume, and both intensities are stored so that a later SfxVolume
 * change rescales them.
 */
using UnityEngine;

/// <summary>
/// Lives on "Audio Manager", kept across scenes. Music and sound effects have their own mute and
/// volume; the engine, fire and alarm loops scale their intensity by the sound volume.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public enum AirplaneType
	{
		Biplane,
		Jet,
		Spaceship
	}

	[HideInInspector] public AudioSource inGameMusic;
	[HideInInspector] public AudioSource inGameMusic2;
	[HideInInspector] public AudioSource airplaneLoop;
	[HideInInspector] public AudioSource fireLoop;
	[HideInInspector] public AudioSource alarmLoop;
	[HideInInspector] public AudioSource kamikazeSfx;
	[HideInInspector] public AudioSource buySfx;
	[HideInInspector] public AudioSource repairSfx;

	private bool musicMute = false;
	private bool sfxMute = false;
	private float musicVolume = 1f;
	private float sfxVolume = 1f;
	private float fireIntensity = 0f;
	private float alarmIntensity = 0f;
	// Jets and spaceships whine higher than the biplane's propeller.
	private float airplanePitchMultiplier = 1f;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		inGameMusic = gameObject.AddComponent<AudioSource>();
		inGameMusic2 = gameObject.AddComponent<AudioSource>();
		airplaneLoop = gameObject.AddComponent<AudioSource>();
		fireLoop = gameObject.AddComponent<AudioSource>();
		alarmLoop = gameObject.AddComponent<AudioSource>();
		kamikazeSfx = gameObject.AddComponent<AudioSource>();
		buySfx = gameObject.AddComponent<AudioSource>();
		repairSfx = gameObject.AddComponent<AudioSource>();

		// Only the two music tracks and the three loops repeat; the kamikaze, buy and repair
		// effects play once.
		inGameMusic.loop = true;
		inGameMusic2.loop = true;
		airplaneLoop.loop = true;
		fireLoop.loop = true;
		alarmLoop.loop = true;
	}

	public bool MusicMute
	{
		get { return musicMute; }
		set
		{
			musicMute = value;
			inGameMusic.mute = value;
			inGameMusic2.mute = value;
		}
	}

	public float MusicVolume
	{
		get { return musicVolume; }
		set
		{
			musicVolume = value;
			inGameMusic.volume = value;
			inGameMusic2.volume = value;
		}
	}

	public bool SfxMute
	{
		get { return sfxMute; }
		set
		{
			sfxMute = value;
			// Muting covers the fire and alarm loops directly, though their volume is set only
			// through intensity.
			airplaneLoop.mute = value;
			fireLoop.mute = value;
			alarmLoop.mute = value;
			kamikazeSfx.mute = value;
			buySfx.mute = value;
			repairSfx.mute = value;
		}
	}

	public float SfxVolume
	{
		get { return sfxVolume; }
		set
		{
			sfxVolume = value;
			airplaneLoop.volume = value;
			kamikazeSfx.volume = value;
			buySfx.volume = value;
			repairSfx.volume = value;
			// Fire and alarm get their volume through intensity: with fire at 0.5 and the volume
			// set to 0.4, fireLoop plays at 0.2.
			FireSetIntensity(fireIntensity);
			AlarmSetIntensity(alarmIntensity);
		}
	}

	public void SetAirplaneType(AirplaneType type)
	{
		if (type == AirplaneType.Spaceship)
			airplanePitchMultiplier = 1.6f;
		else if (type == AirplaneType.Jet)
			airplanePitchMultiplier = 1.3f;
		else
			airplanePitchMultiplier = 1f;
	}

	public void AirplaneSetPitch(float pitch)
	{
		// The multiplier comes from SetAirplaneType, so a pitch of 1.2 on a jet becomes 1.56.
		airplaneLoop.pitch = pitch * airplanePitchMultiplier;
	}

	public void FireSetIntensity(float intensity)
	{
		fireIntensity = intensity;
		fireLoop.volume = intensity * sfxVolume;
	}

	public void AlarmSetIntensity(float intensity)
	{
		alarmIntensity = intensity;
		alarmLoop.volume = intensity * sfxVolume;
	}

	public void StartLoopSfx()
	{
		airplaneLoop.Play();
		fireLoop.Play();
		alarmLoop.Play();
	}

	public void InGameMusicPlay()
	{
		inGameMusic.Play();
	}

	public void InGameMusicStop()
	{
		inGameMusic.Stop();
	}

	public void InGameMusic2Stop()
	{
		inGameMusic2.Stop();
	}

	public void KamikazePlay()
	{
		kamikazeSfx.Play();
	}

	public void BuyPlay()
	{
		buySfx.Play();
	}

	public void RepairPlay()
	{
		repairSfx.Play();
	}
}
