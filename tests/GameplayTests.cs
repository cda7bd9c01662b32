/*
 * Tests that play whole games through the dice buttons and check the winning screen for two, three
 * and four players, and for a game against the computer. Other tests set Gameplay fields through
 * reflection and seed the dice, so that one chosen roll can be checked. These rolls cover an
 * overshoot, a snake or ladder, and a turn that skips a finished player. The last test covers the
 * back confirmation and the interstitial ad shown on leaving. Every game that finishes raises the
 * score from 300 to 500.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>Taps each seat's dice in turn, as players would, until the winning screen shows.</summary>
    static void PlayToTheEnd(string layout, int seats)
    {
        // Up to 300 rounds, each tapping seats 1 to seats in order, and stopping as soon as the
        // winning screen shows; this bound ends a game that never finishes.
        for (int round = 0; round < 300 && !Shown("WinningScreen"); round++)
            for (int seat = 1; seat <= seats && !Shown("WinningScreen"); seat++)
                Run("tap Gameplay/" + layout + "/Dices/Player" + seat + "/Dice" + seat);
        // Gives the winning screen time to finish before the checks.
        Run("wait 8");
    }

    static string[] Names(int seats)
    {
        return Enumerable.Range(1, seats).Select(i => TextAt("WinningScreen/Player" + i + "/Profile/Name")).ToArray();
    }

    void StartGame(string mode, params string[] names)
    {
        Start();
        // Only the first names.Length seats get a typed name; the rest keep their defaults, such
        // as Player2.
        Run("tap Canvas/MainMenu/Play", "tap PlayerSelectionPanel/Content/Select" + mode);
        for (int i = 0; i < names.Length; i++)
            Run("type PlayerSelectionPanel/Content/" + mode + "Player/Player" + (i + 1) + "/InputField " + names[i]);
        Run("tap PlayerSelectionPanel/Content/Start");
    }

    [Fact]
    public void TwoPlayersPlayToTheWinningScreenAndHome()
    {
        StartGame("Two", "Ann");
        Assert.Equal("Player2", TextAt("Gameplay/TwoPlayer/Dices/Player2/Player2"));
        PlayToTheEnd("TwoPlayer", 2);

        string[] names = Names(2);
        // Two-player labels add " Won" or " Lose" with a space, and either seat may win.
        Assert.True(names.SequenceEqual(new[] { "Ann Won", "Player2 Lose" }) || names.SequenceEqual(new[] { "Player2 Won", "Ann Lose" }));
        Assert.False(Shown("WinningScreen/Player3"));
        Assert.Equal(500, PlayerPrefs.GetInt("SnakeAndLadderScore"));
        Assert.Equal("500", TextAt("Canvas/ImageScoreBK/TextScore"));
        Run("tap WinningScreen/Home");
        Assert.True(Shown("Canvas/MainMenu/Play"));
        Assert.Null(Host.Find("Gameplay"));
    }

    [Fact]
    public void ThreePlayersEndWhenTwoHaveFinished()
    {
        StartGame("Three", "Ann", "Bob", "Cy");
        // Three players use the FourPlayer layout.
        PlayToTheEnd("FourPlayer", 3);

        string[] names = Names(3);
        // Here the labels join the name and "Won" without a space; exactly two players finish, and
        // the third slot shows a bare name.
        Assert.Equal(2, new[] { "AnnWon", "BobWon", "CyWon" }.Count(names.Contains));
        Assert.Contains(names[2], new[] { "Ann", "Bob", "Cy" });
        Assert.False(Shown("WinningScreen/Player4"));
        Assert.Equal(500, PlayerPrefs.GetInt("SnakeAndLadderScore"));
    }

    [Fact]
    public void FourPlayersEndWhenThreeHaveFinished()
    {
        StartGame("Four");
        PlayToTheEnd("FourPlayer", 4);

        string[] names = Names(4);
        Assert.All(names.Take(3), n => Assert.EndsWith("Won", n));
        // With "Won" removed, the four labels name four different players.
        Assert.Equal(4, names.Select(n => n.Replace("Won", "")).Distinct().Count());
        Assert.Equal(500, PlayerPrefs.GetInt("SnakeAndLadderScore"));
    }

    [Fact]
    public void TheComputerRollsByItself()
    {
        Start();
        Run("tap Canvas/MainMenu/PlayVsComputer");
        Assert.Equal("COMPUTER", TextAt("Gameplay/TwoPlayer/Dices/Player2/Player2"));
        // Only seat 1 is tapped; the game rolls for the computer by itself.
        PlayToTheEnd("TwoPlayer", 1);

        Assert.Equal(new[] { "COMPUTER", "YOU" }, Names(2).OrderBy(n => n));
        Assert.Equal(500, PlayerPrefs.GetInt("SnakeAndLadderScore"));
    }

    [Fact]
    public void AnOvershootForfeitsTheTurn()
    {
        StartGame("Two");
        Gameplay game = Gameplay.instace;
        Set(game, "Player1Position", 79);
        // Finds the first seed whose first roll is above 1, because from 79 only such a roll
        // overshoots in this test; the search reseeds with each candidate, so the chosen seed is
        // set again just before the tap.
        int seed = Enumerable.Range(1, 100).First(s => NextRoll(s) > 1);
        NextRoll(seed);
        Run("tap Gameplay/TwoPlayer/Dices/Player1/Dice1");

        // The token stays on 79 and the turn passes to Player2.
        Assert.Equal(79, Get<int>(game, "Player1Position"));
        Assert.True(Get<bool>(game, "Player2"));
        Assert.Null(Host.Find("WinningScreen"));
    }

    [Theory]
    [InlineData("SnakeHead", "SnakeTail")]
    [InlineData("LadderTail", "LadderHead")]
    public void ASnakeHeadOrALadderFootMovesTheToken(string from, string to)
    {
        StartGame("Two");
        GameProcess board = GameProcess.instace;
        // Takes the first snake head and tail, or ladder foot and head, from the board's lists.
        int start = Get<System.Collections.Generic.List<int>>(board, from)[0], end = Get<System.Collections.Generic.List<int>>(board, to)[0];
        int roll = NextRoll(7);
        // Puts the token exactly one roll below the start square, so if seed 7 rolls 3 and the
        // start is 40, it sits on 37.
        Set(Gameplay.instace, "Player1Position", start - roll);
        // Reseeds right before the tap, so that the tap draws that same roll.
        NextRoll(7);
        Run("tap Gameplay/TwoPlayer/Dices/Player1/Dice1", "wait 2");

        Assert.Equal(end, Get<int>(Gameplay.instace, "Player1Position"));
        // The pin must end on the waypoint of the end square, not only have its position number
        // changed.
        Assert.True(GameBoardPoints.instace.waypoints[end] == Host.Find("Gameplay/TwoPlayer/MovableObjects/Pin1").transform.localPosition);
    }

    [Fact]
    public void TheFourPlayerTurnSkipsFinishedPlayers()
    {
        StartGame("Four");
        // Player 2 is marked as finished, so after player 1 moves from 20 the turn must go to
        // player 3.
        Set(Gameplay.instace, "Winner2", true);
        Set(Gameplay.instace, "Multi1Position", 20);
        Run("tap Gameplay/FourPlayer/Dices/Player1/Dice1", "wait 2");

        Assert.True(Get<bool>(Gameplay.instace, "MultiPlayer3"));
        Assert.False(Get<bool>(Gameplay.instace, "MultiPlayer2"));
    }

    [Fact]
    public void BackAsksAndNoGoesOnWhileYesLeavesTheGame()
    {
        StartGame("Two");
        Run("back");
        Assert.True(Shown("Confirmation"));
        Run("tap Confirmation/Content/NO");
        Assert.Null(Host.Find("Confirmation"));
        Assert.True(Shown("Gameplay/TwoPlayer/Dices/Player1/Dice1"));

        // Counts the ads shown so far, so that only the one from leaving the game is compared
        // below.
        int ads = Host.Lines.Count(l => l.StartsWith("[ads] interstitial shows"));
        Run("tap Gameplay/Back", "tap Confirmation/Content/YES");
        Assert.Null(Host.Find("Gameplay"));
        Assert.Null(Host.Find("Confirmation"));
        Assert.True(Shown("Canvas/MainMenu/Play"));
        Assert.Equal(ads + 1, Host.Lines.Count(l => l.StartsWith("[ads] interstitial shows")));
        Assert.Equal(ads + 1, Host.Lines.Count(l => l == "AdClosed"));
    }
}
