/*
 * Drives the settings panel. On start it finds the icon children, wires the close, store-link and
 * logout buttons, and sets each icon from saved preferences. The sound, music and vibration
 * toggles flip the icon and save 1 or 0 under the matching PlayerPrefs key. For sound and music
 * they also change volumes through SoundsManager, which reads the same keys.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase;

public class SettingManager : MonoBehaviour {

    public Sprite SoundOn, SoundOff, MusicOn, MusicOff, VibrationOff, VibrationOn;
    GameObject Music, Sound, Vibration, Help, Logout, FBLike;
    string FBLinkAndroid = "https://play.google.com/store/apps/details?id=com.example.game";
    string FBLikeIOS = "https://apps.apple.com/app/id0000000000";

    // Use this for initialization
    void Start ()
        {
            // Plays the click sound whenever the panel starts, so SoundsManager.instance must
            // already exist.
            SoundsManager.instance.PlayUIButtonClickSound ();
    		Music = transform.Find("Content/Music/Icon").gameObject;
    		Sound = transform.Find("Content/Sound/Icon").gameObject;
    		Vibration = transform.Find("Content/Vibration/Icon").gameObject;
            Logout = transform.Find("Content/Logout").gameObject;	
    		FBLike = transform.Find("Content/FBLike").gameObject;			
    		transform.Find("Content/CloseBtn").GetComponent<Button>().onClick.AddListener (StackManager.Instance.CloseButton);
    		FBLike.GetComponent<Button>().onClick.AddListener(FBLikeFun);
            Logout.GetComponent<Button>().onClick.AddListener(() => {});
            SetAppropriteSprite();        
    }
    
     
    // Update is called once per frame
    void Update () {
		
	}



    public void SoundOnOff () {
        SoundsManager.instance.PlayUIButtonClickSound ();
    		// The branch is chosen by the current sprite's name: if it matches this fixed asset
    		// name, sound is switched on, otherwise it is switched off. The icon itself therefore
    		// holds the state, not a field.
    		if (Sound.GetComponent<Image>().sprite.name == "Setiing_Buttons_07") {
    			Sound.GetComponent<Image> ().sprite = SoundOn;
    			PlayerPrefs.SetInt ("Sound", 1);
                SoundsManager.instance.SoundOn ();
    		} else {
    			Sound.GetComponent<Image> ().sprite = SoundOff;
    			PlayerPrefs.SetInt ("Sound", 0);
                SoundsManager.instance.SoundOff ();
    		}
    	}

    	public void MusicOnOff () {
            SoundsManager.instance.PlayUIButtonClickSound ();
    		// Follows the same pattern as the sound toggle. Music volume is changed on the main
    		// menu's AudioSource through SoundsManager.
    		if (Music.GetComponent<Image>().sprite.name == "Setiing_Buttons_09") {
    			Music.GetComponent<Image> ().sprite = MusicOn;
    			PlayerPrefs.SetInt ("Music", 1);
                SoundsManager.instance.MusicOn ();  
    		} else {
    			Music.GetComponent<Image> ().sprite = MusicOff;
    			PlayerPrefs.SetInt ("Music", 0);
                SoundsManager.instance.MusicOff ();
    		}
    	}



    	public void VibrationOnOff () {
            SoundsManager.instance.PlayUIButtonClickSound ();
    		// Only the saved preference changes here. SoundsManager.VibrateDevice reads this key
    		// on each call.
    		if (Vibration.GetComponent<Image>().sprite.name == "Setiing_Buttons_04") {
    			Vibration.GetComponent<Image> ().sprite = VibrationOn;
    			PlayerPrefs.SetInt ("Vibration", 1);
    		} else {
    			Vibration.GetComponent<Image> ().sprite = VibrationOff;
    			PlayerPrefs.SetInt ("Vibration", 0);
    		}
    	}




    	void SetAppropriteSprite () {
    		// A missing key defaults to 1, so on a first run all three icons show as on.
    		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
    			Sound.GetComponent<Image> ().sprite = SoundOn;
    		} else {
    			Sound.GetComponent<Image> ().sprite = SoundOff;
    		}

    		if (PlayerPrefs.GetInt ("Music", 1) == 1) {
    			Music.GetComponent<Image> ().sprite = MusicOn;
    		} else {
    			Music.GetComponent<Image> ().sprite = MusicOff;
    		}

    		if (PlayerPrefs.GetInt ("Vibration", 1) == 1) {
    			Vibration.GetComponent<Image> ().sprite = VibrationOn;
    		} else {
    			Vibration.GetComponent<Image> ().sprite = VibrationOff;
    		}
    	}

        void FBLikeFun () {
    		SoundsManager.instance.PlayUIButtonClickSound ();
    		// On platforms other than Android and iPhone, the click only plays the sound and opens
    		// nothing.
    		if (Application.platform == RuntimePlatform.Android) {
    			Application.OpenURL (FBLinkAndroid);
    		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
    			Application.OpenURL (FBLikeIOS);
    		}
    	}
 






}
