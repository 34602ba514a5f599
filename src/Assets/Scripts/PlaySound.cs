/*
 * Keeps the menu's sounds in step with MyAudioSettings. Clicks play only while soundEffects is 1,
 * the plane and fly sources are muted at 0, and the music follows background.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public static PlaySound instance;

	public AudioSource buttonSound;
	public AudioSource planeSound;
	public AudioSource flySound;
	public AudioSource bgMusic;

	void Awake(){
		instance = this;
	}

	void Start(){
		BgMusicCheck();
	}

	public void PlayButtonSound(){
		if (MyAudioSettings.soundEffects == 1) {
			buttonSound.Play();
		}
	}

	public void PlaneSoundCheck(){
		planeSound.mute = MyAudioSettings.soundEffects == 0;
	}

	public void flySoundCheck(){
		flySound.mute = MyAudioSettings.soundEffects == 0;
	}

	public void BgMusicCheck(){
		// Values other than 1 or 0 leave the music as it is.
		if (MyAudioSettings.background == 1) {
			if (!bgMusic.isPlaying) {
				bgMusic.Play();
			}
		} else if (MyAudioSettings.background == 0) {
			bgMusic.Stop();
		}
	}
}
