/*
 * Checks that a fresh start leaves the loading screen for the menu, creates each service once, and
 * applies a stored sound setting before play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartReachesTheMenuWithEachServiceOnceAndTheStoredSound()
    {
        Start(() => PlayerPrefs.SetInt("Sound", 0));

        Assert.Null(Host.Find("LoadingScreen"));
        Assert.True(Shown("Canvas/MainMenu/Play"));
        string[] services = { "SoundsManager", "ScoreManager", "InputController", "ShareBunch", "AdmobManager", "FirebaseManager", "StackManager", "GreedyGameManager" };
        foreach (string service in services)
            Assert.Single(Host.Roots(), g => g.name == service + "(Clone)");
        Assert.Equal(0f, SoundsManager.instance.GetComponent<AudioSource>().volume);
        // Only Sound was stored as off, so music stays at full volume.
        Assert.Equal(1f, MainScreen.instace.GetComponent<AudioSource>().volume);
    }
}
