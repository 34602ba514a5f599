using UnityEngine;
using UnityEngine.SceneManagement;

public class MyAudioSettings : MonoBehaviour {
	
	public static int  background = 1;
	public static int  soundEffects = 1;
	
	/// <summary>
	/// Keys missing from PlayerPrefs leave the defaults of 1, meaning on.
	/// </summary>
	void  Awake (){
		//Mute everything initially
		AudioListener.volume = 0;
		
		//Load the saved sound effects setting
		if (PlayerPrefs.HasKey ("SFX"))
		{
			soundEffects= PlayerPrefs.GetInt ("SFX");
		}

		if (PlayerPrefs.HasKey ("BackgroundSound"))
		{
			background= PlayerPrefs.GetInt ("BackgroundSound");
		}
		
		
		//Restore the volume
		AudioListener.volume = 1;
	}
	
	//Toggle sound effects
	public static int ToggleSaveSoundEffectsSettings () {
		// Saves 1 minus the current value and returns what was saved. Callers must assign the
		// result back to the static field.
		PlayerPrefs.SetInt("SFX",1-soundEffects);
		PlayerPrefs.Save();
		return PlayerPrefs.GetInt("SFX");
	}
	
	//Toggle background sound
	public static int ToggleSaveBackgroundSoundSettings () {
		PlayerPrefs.SetInt("BackgroundSound",1-background);
		PlayerPrefs.Save();
		return PlayerPrefs.GetInt("BackgroundSound");
	}
}
