/*
 * Makes sure each shared manager exists when a scene starts. For every tag it looks for an active
 * tagged object and, if none is found, spawns the matching prefab. This only avoids duplicates on
 * later scene loads if each spawned object carries that same tag and survives the load, as the
 * managers that call DontDestroyOnLoad do.
 */
using UnityEngine;

public class SingletonPersistanceClass : MonoBehaviour {
	public GameObject soundManagerInstance;
    public GameObject scoreManagerInstance;
    public GameObject InputControllerInstance;
    public GameObject ShareBunchManager;
    public GameObject admobManagerInstance;
    public GameObject FireBaseInstance;
    public GameObject StackManager;
    public GameObject GreedyGameManager;

    void Awake()
    {
        
        GameObject sceneSoundManagerInstance = GameObject.FindGameObjectWithTag("sound");
        // Sound is created first; SettingManager and WinningScreen call SoundsManager.instance as
        // soon as they start.
        if( sceneSoundManagerInstance == null) { Instantiate(soundManagerInstance); }
        
        GameObject sceneScoreManagerInstance = GameObject.FindGameObjectWithTag("score");
        if (sceneScoreManagerInstance == null) { Instantiate(scoreManagerInstance); }

        GameObject sceneInputController = GameObject.FindGameObjectWithTag("input");
        if (sceneInputController == null) { Instantiate(InputControllerInstance); }

        GameObject sceneShareBunchManager = GameObject.FindGameObjectWithTag("share");
        if (sceneShareBunchManager == null) { Instantiate(ShareBunchManager); }

        GameObject sceneAdMobManager = GameObject.FindGameObjectWithTag("admob");
        if (sceneAdMobManager == null) { Instantiate(admobManagerInstance); }


        GameObject sceneFireBaseInstance = GameObject.FindGameObjectWithTag("firebase");
        if (sceneFireBaseInstance == null) { Instantiate(FireBaseInstance); }



        GameObject sceneStackManager = GameObject.FindGameObjectWithTag("stack");
        if (sceneStackManager == null) { Instantiate(StackManager); }

        GameObject sceneGreedyGameManager = GameObject.FindGameObjectWithTag("Greedy");
        if (sceneGreedyGameManager == null) { Instantiate(GreedyGameManager); }

    }
}
