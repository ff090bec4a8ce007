/*
 * Stores music and sound-effect mute flags in Preferences and applies them to two audio sources
 * and a music icon sprite. The switch methods invert the stored flag through setters that both
 * save it and mute the live source. Setting a background clip reapplies both stored flags before
 * the new track plays.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManager
{
	/// <summary>
	/// SetMusicMute finds the music object by this name, not through the musicAudioSource field.
	/// </summary>
	public static string BACKGROUND_MUSIC = "backgroundMusic";
	public GameObject musicAudioSource;
	public GameObject fxAudioSource;
		
	public Sprite musicOn;
	public Sprite musicOff;
	
	void Start ()
	{
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	public void SwitchBackgroundMusic(){
		SetMusicMute(!IsMusicMute());
	}
	
	public void SwitchSounds(){
		SetSoundMute(!isSoundMute());
	}

	public void SetBackgrouind(AudioClip clip){
		if (musicAudioSource == null) {
			return;
		}

		// Mute is set before Play so a muted player hears nothing when the new clip starts.
		bool isMute = IsMusicMute();
		musicAudioSource.GetComponent<AudioSource>().mute = isMute;
		SwitchMusicIcon(isMute);

		musicAudioSource.GetComponent<AudioSource>().clip = clip;
		// Calling Stop before Play makes the new clip start from its beginning even if the source
		// was already playing.
		musicAudioSource.GetComponent<AudioSource>().Stop ();
		musicAudioSource.GetComponent<AudioSource>().Play ();
		SetSoundMute(isSoundMute());
	}

	public void RestartBackgroundMusic(int index){
		SetBackgrouind (App.app.sage.sageSkin.sounds.backgroundMusics[index]);
	}

	public void SwitchMusicIcon(bool shoudBeMute){
		// The icon is looked up by name on each call, and the method returns quietly if the icon
		// or its SpriteRenderer is absent.
		GameObject iconMusic = GameObject.Find ("iconMusic");
		if (iconMusic == null) {
			return;
		}
		
		SpriteRenderer sprite = iconMusic.GetComponent<SpriteRenderer>();
		if (sprite == null) {
			return;
		}
		
		if (shoudBeMute) {
			sprite.sprite = musicOff;
		} else {
			sprite.sprite = musicOn;
		}
	}

	public void SetMusicMute(bool mute){
		Preferences.SetBool(Preferences.BACKGROUND_MUSIC, mute);
		
		GameObject g = GameObject.Find(BACKGROUND_MUSIC);
		if (g != null) {
			g.GetComponent<AudioSource>().mute = mute;
			SwitchMusicIcon(mute);
			// Unmuting also starts playback, while muting leaves the source running silently.
			if (!mute) {
				g.GetComponent<AudioSource>().Play();
			}
		}
	}

	public bool IsMusicMute(){
		// The default is false, so music is unmuted when no flag is stored.
		return Preferences.GetBool(Preferences.BACKGROUND_MUSIC, false);
	}

	public void SetSoundMute(bool mute){
		Preferences.SetBool(Preferences.SOUND, mute);

		if (fxAudioSource.GetComponent<AudioSource>() != null) {
			fxAudioSource.GetComponent<AudioSource>().mute = mute;
		}
	}

	public bool isSoundMute(){
		return Preferences.GetBool(Preferences.SOUND, false);
	}


	public void PauseBackgroundMusic(){
		if (musicAudioSource.GetComponent<AudioSource> ().enabled) {
			musicAudioSource.GetComponent<AudioSource>().Pause();
		}
	}
	
	public void ResumeBackgroundMusic(){
		// The isPlaying check stops Play from restarting a clip that is already running.
		if (musicAudioSource.GetComponent<AudioSource>().enabled && !musicAudioSource.GetComponent<AudioSource>().isPlaying) {
			musicAudioSource.GetComponent<AudioSource>().Play();
		}
	}
	
	public void StopBackgroundMusic(){
		if (musicAudioSource.GetComponent<AudioSource> ().enabled) {
			musicAudioSource.GetComponent<AudioSource>().Stop();
		}
	}
}
