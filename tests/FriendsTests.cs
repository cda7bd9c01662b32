/*
 * Tests of the play-with-friends menus and the helpers they use. The panels are driven by taps,
 * typed text and direct calls that stand in for network replies. The tests check that the friends
 * menu needs a connection, and how the bet steps through its values and how it is shown
 * abbreviated. They also cover joining by code, the waiting panel, the error dialog and the
 * loading overlay. The last tests check the ad float units, the banner and how score changes are
 * stored.
 */
using System.Linq;
using GreedyGame.Runtime;
using UnityEngine;
using Xunit;

public class FriendsTests : GameTest
{
    /// <summary>
    /// Path prefix shared by the bet controls of the room panel.
    /// </summary>
    const string Bet = "RoomSelectionPanel/Content/Image/BetAmount/";

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PlayWithFriendsOpensOnlyWithANetwork(bool connected)
    {
        Start();
        // Set after Start and before the tap, so the menu sees this state when the button is
        // pressed.
        NPBinding.NetworkConnectivity.IsConnected = connected;
        Run("tap Canvas/MainMenu/PlayWithFriends");
        Assert.Equal(connected, Shown("PlayWFriends/Content/CreateRoom"));
    }

    [Fact]
    public void TheBetStepsThroughItsListAndIsHeldAtBothEnds()
    {
        Start();
        NPBinding.NetworkConnectivity.IsConnected = true;
        // Previous from the starting bet leaves 1000, the low end, and the win amount shows double
        // the bet.
        Run("tap Canvas/MainMenu/PlayWithFriends", "tap PlayWFriends/Content/CreateRoom", "tap " + Bet + "Previous");
        Assert.Equal("1000", TextAt(Bet + "BetAmount"));
        Assert.Equal("2000", TextAt("RoomSelectionPanel/Content/Image/Winning Amount/Win Amount"));
        // Six Next taps from 1000 reach 1M, and four more reach 10M; its stored BetValue of
        // 10000000 shows that the label is the abbreviated bet.
        for (int i = 0; i < 6; i++) Run("tap " + Bet + "Next");
        Assert.Equal("1M", TextAt(Bet + "BetAmount"));
        for (int i = 0; i < 4; i++) Run("tap " + Bet + "Next");
        Assert.Equal("10M", TextAt(Bet + "BetAmount"));
        Assert.Equal("20M", TextAt("RoomSelectionPanel/Content/Image/Winning Amount/Win Amount"));
        Assert.Equal(10000000, RoomSelection.Instance.BetValue);
        Run("tap " + Bet + "Previous");
        Assert.Equal("5M", TextAt(Bet + "BetAmount"));
        Run("tap RoomSelectionPanel/Content/Image/CloseBtn");
        Assert.Null(Host.Find("RoomSelectionPanel"));
    }

    [Theory]
    [InlineData(5000f, "5000")]
    [InlineData(1234567f, "1.23M")]
    [InlineData(2500000000f, "2.5B")]
    [InlineData(-3000000f, "-3M")]
    public void NumbersAreAbbreviated(float number, string text)
    {
        Start();
        Assert.Equal(text, AbbrevationUtility.AbbreviateNumber(number));
    }

    [Fact]
    public void JoiningNeedsACode()
    {
        Start();
        NPBinding.NetworkConnectivity.IsConnected = true;
        // Join with an empty code leaves the panel open on its input field.
        Run("tap Canvas/MainMenu/PlayWithFriends", "tap PlayWFriends/Content/JoinRoom", "tap JoiningRoom/Content/Join Room");
        Assert.True(Shown("JoiningRoom/Content/InputField"));
        // The type command fills the input field; with a code such as AB12 the same Join tap
        // closes the panel.
        Run("type JoiningRoom/Content/InputField AB12", "tap JoiningRoom/Content/Join Room");
        Assert.Null(Host.Find("JoiningRoom"));
    }

    [Fact]
    public void WaitingForAnOpponentShowsTheRoomCode()
    {
        Start();
        NPBinding.NetworkConnectivity.IsConnected = true;
        Run("tap Canvas/MainMenu/PlayWithFriends", "tap PlayWFriends/Content/CreateRoom");
        // Called directly, as a reply from the network would be; wait 1 gives the panels time to
        // swap.
        MainScreen.instace.WaitingForOpponentToJoin("ROOM42");
        Run("wait 1");
        Assert.Null(Host.Find("RoomSelectionPanel"));
        Assert.Equal("ROOM42", TextAt("CreatedRoom/Content/Image/RoomCode"));
        Run("tap CreatedRoom/Content/CloseBtn");
        Assert.Null(Host.Find("CreatedRoom"));
    }

    [Theory]
    [InlineData("OK")]
    [InlineData("CloseBtn")]
    public void AnErrorMessageShowsAndCloses(string button)
    {
        Start();
        MainScreen.instace.GiveErrorMessage("Room not found");
        Run("wait 1");
        Assert.Equal("Room not found", TextAt("GiveErrorMsg/Content/ErrorMessgae"));
        Run("tap GiveErrorMsg/Content/" + button);
        Assert.Null(Host.Find("GiveErrorMsg"));
    }

    [Fact]
    public void TheLoadingOverlayIsMadeOnceAndItsTextUpdated()
    {
        Start();
        GameObject canvas = Host.Find("Canvas");
        StackManager.Instance.CreateLoading(canvas, "Connecting");
        StackManager.Instance.CreateLoading(canvas, "Waiting");
        Run("wait 1");
        // Two calls leave one child named Loading, which shows the text from the second call.
        Assert.Single(Enumerable.Range(0, canvas.transform.childCount), i => canvas.transform.GetChild(i).name == "Loading");
        Assert.Equal("Waiting", TextAt("Canvas/Loading/Content/Text"));
    }

    [Fact]
    public void FloatUnitButtonsShowTheirUnit()
    {
        Start();
        // The unit id is registered first; the tap then logs it.
        MainScreen.instace.Float3447Unit("unit-3447");
        Run("tap Canvas/MainMenu/Float3447");
        Assert.True(Logged("[greedygame] float unit shows: unit-3447"));
        Run("tap Canvas/MainMenu/Play", "tap PlayerSelectionPanel/Content/Start");
        Gameplay.instace.Float3483Unit("unit-3483");
        Run("tap Gameplay/Float3483");
        Assert.True(Logged("[greedygame] float unit shows: unit-3483"));
        Assert.NotNull(SingletoneBase<GreedyCampaignLoader>.Instance);
    }

    [Fact]
    public void TheWinningScreenFloatUnitShows()
    {
        Start();
        WinningScreen screen = Object.Instantiate(Resources.Load("MainMenu/WinningScreen") as GameObject).GetComponent<WinningScreen>();
        screen.Float3484Unit("unit-3484");
        Assert.True(Host.Tap(screen.Float3484.GetComponent<UnityEngine.UI.Button>()) == null);
        Assert.True(Logged("[greedygame] float unit shows: unit-3484"));
    }

    [Fact]
    public void TheBannerShowsAndHides()
    {
        Start();
        AdmobManager.instance.ShowBanner();
        AdmobManager.instance.HideBanner();
        Assert.True(Logged("[ads] banner shows: YOUR_BANNER_AD_UNIT_ID") && Logged("[ads] banner hidden: YOUR_BANNER_AD_UNIT_ID"));
    }

    [Fact]
    public void ScoreChangesAreKept()
    {
        Start();
        ScoreManager.instace.IncreaseCurrentScore(50);
        ScoreManager.instace.DecreaseCurrentScore(400);
        // 300 + 50 − 400 = −50: the decrease is not held at zero, and each change is written to
        // PlayerPrefs at once.
        Assert.Equal(-50, ScoreManager.instace.GetCurrentScore());
        Assert.Equal(-50, PlayerPrefs.GetInt("SnakeAndLadderScore"));
    }
}
