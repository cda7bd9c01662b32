/*
 * Tests of the settings panel toggles and how they persist, and of the update dialog driven by the
 * remote config file. They also cover the like, rate and share links, the coming-soon panel and
 * logging of push messages. Toggles are checked through PlayerPrefs, the audio source volumes and
 * the icon sprite names. A second Start in the same test reads the same prefs file, so stored
 * values come back.
 */
using System.IO;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    const string PlayLink = "https://play.google.com/store/apps/details?id=com.snakes.ladders.game";

    /// <summary>
    /// The sprite name of the Icon image in the given settings row.
    /// </summary>
    static string Icon(string row) { return Host.Find("SettingPanel/Content/" + row + "/Icon").GetComponent<Image>().sprite.name; }

    [Fact]
    public void TogglesAreStoredAndRestored()
    {
        Start();
        Run("tap Canvas/MainMenu/Settings", "tap SettingPanel/Content/Sound", "tap SettingPanel/Content/Music");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0f, SoundsManager.instance.GetComponent<AudioSource>().volume);
        // Sound sets the SoundsManager source and Music sets the MainScreen source, both to 0.
        Assert.Equal(0f, MainScreen.instace.GetComponent<AudioSource>().volume);
        Run("tap SettingPanel/Content/CloseBtn");
        Assert.Null(Host.Find("SettingPanel"));

        // A second run of the player in the same test, with the same prefs file.
        Start();
        Assert.Equal(0f, SoundsManager.instance.GetComponent<AudioSource>().volume);
        Run("tap Canvas/MainMenu/Settings");
        // Sprite names as they stand: the two rows turned off and Vibration, which was never
        // toggled.
        Assert.Equal("Setiing_Buttons_07", Icon("Sound"));
        Assert.Equal("Setiing_Buttons_09", Icon("Music"));
        Assert.Equal("Setiing_Buttons_03", Icon("Vibration"));
        Run("tap SettingPanel/Content/Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1f, SoundsManager.instance.GetComponent<AudioSource>().volume);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VibrationOffStopsTheVibrationAfterAMove(bool turnedOff)
    {
        Start();
        if (turnedOff) Run("tap Canvas/MainMenu/Settings", "tap SettingPanel/Content/Vibration", "tap SettingPanel/Content/CloseBtn");
        // The default of 1 means vibration counts as on when the key was never stored.
        Assert.Equal(turnedOff ? 0 : 1, PlayerPrefs.GetInt("Vibration", 1));
        Run("tap Canvas/MainMenu/Play", "tap PlayerSelectionPanel/Content/Start");
        // Clears the log, so that only a vibration from this move counts.
        Host.Lines.Clear();
        Run("tap Gameplay/TwoPlayer/Dices/Player1/Dice1", "wait 2");

        Assert.True(Get<int>(Gameplay.instace, "Player1Position") > 0);
        Assert.Equal(!turnedOff, Logged("[device] Handheld.Vibrate"));
    }

    [Theory]
    [InlineData("1.0")]
    [InlineData("1.0.3")]
    public void AHigherServerVersionShowsTheUpdateDialog(string version)
    {
        // Server version 1.1 is above both the three-part 1.0.3 and 1.0.
        File.WriteAllText(RemoteConfig, "{\"android_version_new\": \"1.1\", \"android_note\": \"New boards\"}");
        // Set in prepare, after Host.Reset and before the scene reads the version.
        Start(() => Application.version = version);
        Assert.Equal("New boards", TextAt("UpdateMessage/Content/UpdateText"));
        Run("tap UpdateMessage/Content/Update");
        Assert.True(Logged("[app] OpenURL " + PlayLink));
        Run("tap UpdateMessage/Content/Close");
        Assert.Null(Host.Find("UpdateMessage"));
    }

    [Theory]
    [InlineData("{\"android_version_new\": 1.0, \"android_note\": \"Same\"}")]
    [InlineData("{\"android_version_new\": \"0.9\"}")]
    [InlineData(null)]
    public void AnEqualOrLowerVersionOrAFailedFetchShowsNothing(string server)
    {
        if (server != null) File.WriteAllText(RemoteConfig, server);
        Start();
        Assert.Null(Host.Find("UpdateMessage"));
        Assert.True(Shown("Canvas/MainMenu/Play"));
    }

    [Fact]
    public void LikeRateAndShareReachThePhone()
    {
        Start();
        Run("tap Canvas/MainMenu/Settings", "tap SettingPanel/Content/FBLike", "tap SettingPanel/Content/CloseBtn");
        // The like row opens its own store link, not the game's link.
        Assert.True(Logged("[app] OpenURL https://play.google.com/store/apps/details?id=com.example.game"));
        Run("tap Canvas/MainMenu/Rate");
        Assert.True(Logged("[app] OpenURL " + PlayLink));
        Run("tap Canvas/MainMenu/Share");
        Assert.True(Logged("[share] Snake and Ladder : Play and recall your childhood memory. Download for Android - " + PlayLink));
    }

    [Fact]
    public void ComingSoonOpensAndCloses()
    {
        Start();
        Run("tap Canvas/MainMenu/ComingSoon2");
        Assert.True(Shown("ComingSoon/Content/Button"));
        Run("tap ComingSoon/Content/Button");
        Assert.Null(Host.Find("ComingSoon"));
    }

    [Fact]
    public void APushMessageIsLogged()
    {
        Start();
        FirebaseMessage message = new FirebaseMessage { From = "/topics/all", Notification = new FirebaseNotification { Title = "Hi", Body = "Play" } };
        message.Data["board"] = "3";
        // Delivered as an incoming message; each data entry is logged indented under the title,
        // body and sender.
        FirebaseMessaging.Deliver(message);

        Assert.True(Logged("title: Hi") && Logged("body: Play") && Logged("from: /topics/all") && Logged("  board: 3"));
    }
}
