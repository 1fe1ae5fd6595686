/*
 * Builds the game's audio outputs in Awake: one music source on this object and four child sources
 * for sound effects. It loads six clips from Resources and reads the music and effect volumes from
 * SettingsManager once, here only. The play methods just start these preset sources. Background
 * and game-over music share the one music source by swapping its clip and loop flag.
 * SetSuperSpeedMode cancels any running fade and starts a coroutine that ramps the music pitch
 * toward 2 or back to 1.
 */
using Bloodstone.Core;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class MainAudioManager : Singleton<MainAudioManager>
{
	private SettingsManager _settings;

	public AudioSource _audioPlayer;
	public AudioSource BallShoot;
	public AudioSource BallCollect;
	public AudioSource BallReflect;
	public AudioSource BlockExplosion;
	
	private AudioClip _ACGameOver;		
	private AudioClip _ACBackground;
	private AudioClip _ACBallShoot;
	private AudioClip _ACBallCollect;
	private AudioClip _ACBallReflect;
	private AudioClip _ACBlockExplosion;

	[Range(0f, 5f)]
    public float FadeToSuperSpeed;

	
	void Awake() 
	{
		_settings = Singleton<SettingsManager>.Instance;

		_audioPlayer = gameObject.AddComponent<AudioSource>();
		// Overwritten later in Awake by the music volume setting, so it only holds until then.
		_audioPlayer.volume = 0.3f;
		_audioPlayer.playOnAwake = false;

		// Template object that is cloned four times under this transform, giving each effect its
		// own AudioSource so effects can sound at the same time.
		var audioSourcePrefab = new GameObject();
		audioSourcePrefab.transform.SetParent(gameObject.transform);
		audioSourcePrefab.AddComponent(typeof(AudioSource));

		BallShoot = Instantiate(audioSourcePrefab, transform).GetComponent<AudioSource>();
		BallShoot.gameObject.name = "BallShootSource";

		BallCollect = Instantiate(audioSourcePrefab, transform).GetComponent<AudioSource>();
		BallCollect.gameObject.name = "BallCollectSource";

		BallReflect = Instantiate(audioSourcePrefab, transform).GetComponent<AudioSource>();
		BallReflect.gameObject.name = "BallReflectSource";

		BlockExplosion = Instantiate(audioSourcePrefab, transform).GetComponent<AudioSource>();
		BlockExplosion.gameObject.name = "BlockExplosionSource";
		// Removes the template after cloning, leaving only the four named child sources.
		Destroy(audioSourcePrefab);

		// Resources.Load returns null for a missing path, which leaves the clip null.
		_ACGameOver = (AudioClip)Resources.Load("SFX/GameOver");
		_ACBackground = (AudioClip)Resources.Load("SFX/BackgroundMusic");
		_ACBallShoot = (AudioClip)Resources.Load("SFX/BallShoot");
		_ACBallCollect = (AudioClip)Resources.Load("SFX/CollectBall");
		_ACBallReflect = (AudioClip)Resources.Load("SFX/Reflection");
		_ACBlockExplosion = (AudioClip)Resources.Load("SFX/BlockExplosion");
	
		// Set volume levels.
		
		_audioPlayer.volume   = _settings.VolumeMusic;

		BallShoot.clip        = _ACBallShoot;
		BallShoot.playOnAwake = false;
		BallShoot.loop        = false;
		BallShoot.volume = _settings.VolumeSFX;

		BallCollect.clip        = _ACBallCollect;
		BallCollect.playOnAwake = false;
		BallCollect.loop        = false;
		BallCollect.volume      = _settings.VolumeSFX;

		BallReflect.clip        = _ACBallReflect;
		BallReflect.playOnAwake = false;
		BallReflect.loop        = false;
		BallReflect.volume      = _settings.VolumeSFX;

		BlockExplosion.clip        = _ACBlockExplosion;
		BlockExplosion.playOnAwake = false;
		BlockExplosion.loop        = false;
		BlockExplosion.volume      = _settings.VolumeSFX;
	}

	#region Playback Methods

	// BallShoot alone playback.
	public void PlayBallShoot()
	{
		BallShoot.Play();
	}

	// BallCollect alone playback.
	public void PlayBallCollect()
	{
		BallCollect.Play();
	}

    // BallReflect alone playback.
    public void PlayBallReflect()
    {
        BallReflect.Play();
    }

	// BlockExplosion alone playback.
	public void PlayBlockExplosion()
	{
		BlockExplosion.Play();
	}

	// GameOver music playback.
	public void PlayGameOverAudioClip()
	{
		// Uses the music source, so game-over audio replaces the background track.
		_audioPlayer.clip = _ACGameOver;
		_audioPlayer.loop = false;
		_audioPlayer.Play();
	}

	// Background playback.
	public void PlayBackgroundAudioClip()
	{
		_audioPlayer.clip = _ACBackground;
		_audioPlayer.loop = true;
		_audioPlayer.Play();
	}

	#endregion
	#region Internal API

	// Method that holds music if pause button is pressed.
	public void HoldSound()
	{
		// Clearing the clip means music resumes only through PlayBackgroundAudioClip.
		_audioPlayer.Stop();
		_audioPlayer.clip = null;
		_audioPlayer.loop = false;
	}

	// Method that sets super speed mode.
	// Bool represents if super speed is enabled or not by now.
	public void SetSuperSpeedMode(bool b)
	{
		// Cancels a fade in progress so two fades never fight over pitch; this stops every
		// coroutine on this component.
		StopAllCoroutines();
		StartCoroutine(b ? EnableSuperSpeed() : DisableSuperSpeed());
	}

	// Coroutine for enabling super speed.
	IEnumerator EnableSuperSpeed()
	{
		// Firstly fade to super speed.
		while (_audioPlayer.pitch < 2)
		{
			// With FadeToSuperSpeed 2, pitch climbs about 2 per second, so 1 to 2 takes half a
			// second and may overshoot 2 slightly; at 0 it never moves.
			_audioPlayer.pitch += FadeToSuperSpeed * Time.deltaTime;
			yield return null;
		}
	}

	// Coroutine for disabling super speed.
	IEnumerator DisableSuperSpeed()
	{
		//Firstly fade to normal speed.
		while (_audioPlayer.pitch > 1)
		{
			// May step just below 1, which the assignment after the loop resets.
			_audioPlayer.pitch -= FadeToSuperSpeed * Time.deltaTime;
			yield return null;
		}

		// Normalize speed.
		_audioPlayer.pitch = 1;
	}

	#endregion
}
