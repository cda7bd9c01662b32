/*
 * Reads the app's version, checks Firebase dependencies, sets Remote Config defaults, subscribes
 * to Cloud Messaging events and fetches remote values. Awake picks the platform's Remote Config
 * keys and parses the local version. Start then runs the dependency check, which leads to
 * InitializeFirebase and then to FetchData. FetchComplete activates the fetched values only when
 * the fetch succeeds. DisplayData compares the remote version with the local one and, when the
 * remote one is higher, builds an update dialog that it pushes onto StackManager.
 */
using Firebase;
using Firebase.Messaging;
using Firebase.RemoteConfig;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FirebaseManager : MonoBehaviour {
	public static FirebaseManager Instance;
	/// <summary>
	/// Local version as a number, compared against the remote value in DisplayData.
	/// </summary>
	private double APP_VERSION_VALUE_LOCAL;
	/// <summary>
	/// Remote Config key names chosen per platform in Awake and used both for the defaults and for
	/// GetValue lookups.
	/// </summary>
	private string APP_VERSION_VALUE_SERVER;
	private string APP_VERSION_NOTE_SERVER;
	private  GameObject UpdateMessage;
	static UnityAction eq;
    static UnityAction er;

    string playLink = "https://play.google.com/store/apps/details?id=com.example.game";
	string appLink = "https://itunes.apple.com/us/app/example-game/id0000000000";

    string APP_VERSION_NOTE_LOCAL = "Updated version with bug fix";
	/// <summary>
	/// Starts as UnavailableOther until FirebaseDepedencyCheck sets it.
	/// </summary>
	Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);

		// Application.version is read as a double in any locale; a version like "1.5.2" counts as
		// its first two parts, 1.5.
		string version = Application.version;
		// The search for the second dot starts one past the first. For "1.5.2" it finds index 3,
		// which gives 1.5. For "1.5" or "2" it finds none, so the whole string is parsed.
		int secondDot = version.IndexOf ('.', version.IndexOf ('.') + 1);
		APP_VERSION_VALUE_LOCAL = System.Convert.ToDouble (secondDot < 0 ? version : version.Substring (0, secondDot), System.Globalization.CultureInfo.InvariantCulture);
		if (Application.platform == RuntimePlatform.Android) {
			APP_VERSION_VALUE_SERVER = "android_version_new";
			APP_VERSION_NOTE_SERVER = "android_note";
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			
			APP_VERSION_VALUE_SERVER = "ios_version";
			APP_VERSION_NOTE_SERVER = "ios_note";
		} else {
			// Platforms other than Android and iOS, such as the editor, use the Android keys.
			APP_VERSION_VALUE_SERVER = "android_version_new";
			APP_VERSION_NOTE_SERVER = "android_note";
		}
	}
	// Use this for initialization
	void Start () {
			// Only the first instance becomes Instance, but every instance still runs the
			// dependency check.
			if (Instance == null) {
				Instance = this;
			}
			FirebaseDepedencyCheck ();

    }
	// When the app starts, check to make sure that we have
	// the required dependencies to use Firebase, and if not,
	// add them if possible.
	void FirebaseDepedencyCheck(){
		dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
		if (dependencyStatus != Firebase.DependencyStatus.Available) {
			// After trying to fix the dependencies, the status is checked again, and Firebase is
			// initialised only when it is now Available.
			Firebase.FirebaseApp.FixDependenciesAsync ().ContinueWith (task => {
				dependencyStatus = Firebase.FirebaseApp.CheckDependencies ();
				if (dependencyStatus == Firebase.DependencyStatus.Available) {
					InitializeFirebase ();
				} else {
					Debug.LogError ("Could not resolve all Firebase dependencies: " + dependencyStatus);
				}
			});
		} else {
			// Firebase is available 
			InitializeFirebase (); 
		}
	}



	void InitializeFirebase() {
		// The defaults map the remote keys to the local version and note. Until fetched values are
		// activated, DisplayData reads the local version back, so the remote value is not greater
		// and no dialog appears.
		Dictionary<string, object> defaults = new Dictionary<string, object>();
		defaults.Add(APP_VERSION_VALUE_SERVER,APP_VERSION_VALUE_LOCAL);
		defaults.Add(APP_VERSION_NOTE_SERVER,APP_VERSION_NOTE_LOCAL);
		// Set default values.
		FirebaseRemoteConfig.SetDefaults(defaults);
		Debug.Log("RemoteConfig configured and ready!");
		// These static events are removed again in OnDestroy.
		FirebaseMessaging.MessageReceived += OnMessageReceived;
		FirebaseMessaging.TokenReceived += OnTokenReceived;
		FetchData();
	}

	public void OnDestroy(){
		FirebaseMessaging.MessageReceived -= OnMessageReceived;
		FirebaseMessaging.TokenReceived -= OnTokenReceived;
	}

	public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
	{
		Debug.Log("Received a new message"); 
		var notification = e.Message.Notification; 
		if(notification != null){ 
			Debug.Log("title: " + notification.Title); 
			Debug.Log("body: " + notification.Body); 
		} 
		// Logs the sender only when it is non-empty, then each data key and value.
		if(e.Message.From.Length > 0){ 
			Debug.Log("from: " + e.Message.From); 
		} 
		if (e.Message.Data.Count > 0)
		{
			Debug.Log("data:");
			foreach (KeyValuePair<string, string> iter in e.Message.Data)
			{
				Debug.Log("  " + iter.Key + ": " + iter.Value); 
			} 
		} 
	}
	public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
	{
		Debug.Log("Received Registration Token");
	}
	// Display the currently loaded data. If fetch has been called, this will be
	// the data fetched from the server. Otherwise, it will be the defaults.
	// Note: Firebase will cache this between sessions.
	public void DisplayData() {
		double APP_VERSION_VALUE = FirebaseRemoteConfig.GetValue(APP_VERSION_VALUE_SERVER).DoubleValue;
		string APP_VERSION_NOTE_VALUE = FirebaseRemoteConfig.GetValue(APP_VERSION_NOTE_SERVER).StringValue;
		Debug.Log("Current Data:" + APP_VERSION_VALUE + " " + APP_VERSION_VALUE_LOCAL);
        // The dialog appears only when the remote version is strictly greater. For example, remote
        // 1.6 against local 1.5 shows it, while equal values do not.
        if (APP_VERSION_VALUE > APP_VERSION_VALUE_LOCAL) {
					Debug.Log("App_Version" + APP_VERSION_VALUE_LOCAL);
					SoundsManager.instance.PopUpSoundSound();
					UpdateDialogue(APP_VERSION_NOTE_VALUE);
      }
	}

	public void FetchData() {
            Debug.Log("Fetching data...");

            // A zero cache expiration asks the server for fresh values instead of returning cached
            // ones.
            Task fetchTask = FirebaseRemoteConfig.FetchAsync(System.TimeSpan.Zero);
            fetchTask.ContinueWith(FetchComplete);
    }

	void FetchComplete(Task fetchTask) {
		if (fetchTask.IsCanceled) {
			Debug.Log("Fetch canceled.");
		} else if (fetchTask.IsFaulted) {
			Debug.Log("Fetch encountered an error.");
		} else if (fetchTask.IsCompleted) {
			Debug.Log("Fetch completed successfully!");
		}

		// The task state is only logged. What decides the outcome is LastFetchStatus: only Success
		// activates the fetched values so that GetValue returns them. Failure reasons other than
		// Error and Throttled are not logged.
		var info = FirebaseRemoteConfig.Info;
		switch (info.LastFetchStatus) {
		case LastFetchStatus.Success:
			FirebaseRemoteConfig.ActivateFetched();
			break;
		case LastFetchStatus.Failure:
			switch (info.LastFetchFailureReason) {
			case FetchFailureReason.Error:
				Debug.Log("Fetch failed for unknown reason");
				break;
			case FetchFailureReason.Throttled:
				Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
				break;
			}
			break;
		case LastFetchStatus.Pending:
			Debug.Log("Latest Fetch call still pending.");
			break;
		}
	}

	private  void UpdateDialogue(string UpdateText)
	{
		// The prefab is loaded from Resources and is expected to contain Content/UpdateText,
		// Content/Update and Content/Close.
		UpdateMessage = Instantiate(Resources.Load ("MainMenu/UpdateDialogue") as GameObject);
		UpdateMessage.name = "UpdateMessage";
		// The dialog is attached to the parent of MainScreen's object, next to the main screen.
		UpdateMessage.transform.SetParent (MainScreen.instace.gameObject.transform.parent);
		// After reparenting, the position and scale are reset so that the dialog sits centred at
		// normal size.
		UpdateMessage.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);
		UpdateMessage.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		SoundsManager.instance.PopUpSoundSound ();
        // Pushed onto StackManager's stack, which the Close button's CloseButton call then works
        // on.
        StackManager.Instance.Push (UpdateMessage);
		UpdateMessage.transform.Find ("Content/UpdateText").GetComponent<Text> ().text =UpdateText;
		// The Update button sends the user through MainScreen.RateUs.
		UpdateMessage.transform.Find ("Content/Update").GetComponent<Button> ().onClick.AddListener (()=> {
			MainScreen.instace.RateUs ();
		});
		UpdateMessage.transform.Find ("Content/Close").GetComponent<Button> ().onClick.AddListener (()=> {
			StackManager.Instance.CloseButton ();
		});
	}
}
