// Stand-in for the ShareBunch native share plug-in: ShareText prints what the phone's share sheet
// would get. Its manager object (tagged "share") keeps itself across scenes.
using UnityEngine;

public class ShareBunch : MonoBehaviour
{
    static ShareBunch instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static ShareBunch GetInstance() { return instance; }

    public void ShareText(string text) { Host.Print("[share] " + text); }
}
