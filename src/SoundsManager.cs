/*
 * Plays one-shot sound effects from a fixed-slot clip array through this object's AudioSource. It
 * also switches sound and music volumes, where music is the AudioSource on MainScreen's main menu
 * object. The first instance becomes the static one and persists across scenes.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

    public static SoundsManager instance = null;

    /// <summary>
    /// Slots are fixed by index, from 0 for the dice throw to 8 for coin collection. The pop-up
    /// sound reads slot 10, so the array needs at least 11 clips.
    /// </summary>
    public AudioClip[] audioClips;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start () {
        
    }

    public void PlayDiceThrowSounds()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[0]);
    }

    public void PlayPlayerStepSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[1]);
    }

    public void ReachDestinationSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[2]);
    }

    public void PlayUIButtonClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[3]);
    }

    public void PlayCoinSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[4]);
    }

    public void PlayCheerSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[5]);
    }

    public void PlayKillSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[6]);
    }


    public void PlayTokenEnterSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[7]);
    }


    public void PlayCoinCollectionSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[8]);
    }


    public void PopUpSoundSound()
    {
        GetComponent<AudioSource>().PlayOneShot(audioClips[10]);
    }

    public void MusicOn()
    {
        // Needs MainScreen.instace and its MainMenu object to exist when called.
        MainScreen.instace.MainMenu.GetComponent<AudioSource>().volume = 1f;
    }

    public void MusicOff()
    {
        MainScreen.instace.MainMenu.GetComponent<AudioSource>().volume = 0f;
    }

    public void SoundOn()
    {
        // PlayOneShot is scaled by this source's volume, so 0 mutes every effect while leaving the
        // music source alone.
        GetComponent<AudioSource>().volume = 1f;
    }

    public void SoundOff()
    {
     GetComponent<AudioSource>().volume = 0f;
    }


    void SetAllSoundStatus () {
		// Applies the same saved keys as the settings panel, treating missing keys as on.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			GetComponent<AudioSource>().volume = 1F;
		} else {
			GetComponent<AudioSource>().volume = 0F;
		}

		if (PlayerPrefs.GetInt ("Music", 1) == 1) {
			MainScreen.instace.MainMenu.GetComponent<AudioSource>().volume = 1F;
		} else {
			MainScreen.instace.MainMenu.GetComponent<AudioSource>().volume = 0F;
		}

	}


    public void VibrateDevice()
    {
        // Vibration is skipped only when the saved setting is 0; a missing key counts as on.
        if (PlayerPrefs.GetInt("Vibration", 1) == 1)
        {
			Handheld.Vibrate ();
        }
    }

}
