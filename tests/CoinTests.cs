/*
 * Tests of the two ways to earn coins from the main menu: the daily bonus and a rewarded video.
 * Each test starts from 300 coins and checks the stored score and its label. The daily bonus is
 * tested with no stored claim, with a claim more than a day old, and with one an hour old. The
 * video is tested both watched to the end and closed early.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class CoinTests : GameTest
{
    /// <summary>
    /// Stores a claim time this many hours back as six separate PlayerPrefs ints in local time,
    /// using the key names as they stand; it is meant to run as the prepare step of Start, before
    /// scene 0.
    /// </summary>
    static void ClaimedHoursAgo(double hours)
    {
        DateTime at = DateTime.Now.AddHours(-hours);
        PlayerPrefs.SetInt("year", at.Year); PlayerPrefs.SetInt("month", at.Month); PlayerPrefs.SetInt("day", at.Day);
        PlayerPrefs.SetInt("hour", at.Hour); PlayerPrefs.SetInt("minit", at.Minute); PlayerPrefs.SetInt("second", at.Second);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(25)]
    public void TheBonusIsClaimedWhenDue(double hoursSinceClaim)
    {
        // With 0, no claim time is stored at all, so that case covers a first run; 25 hours covers
        // a claim that has run out.
        Start(hoursSinceClaim > 0 ? () => ClaimedHoursAgo(hoursSinceClaim) : null);
        Run("tap Canvas/MainMenu/ButtonMoreCoins");
        Assert.False(Shown("Canvas/MainMenu/ButtonMoreCoins"));
        Assert.False(Shown("DailyBonus/Panel/Content/Rect/TimeRemaining"));
        Run("tap DailyBonus/Panel/Content/Rect/Claim", "wait 3");

        Assert.Equal(400, PlayerPrefs.GetInt("SnakeAndLadderScore"));
        Assert.Equal("400", TextAt("Canvas/MainMenu/ImageScoreBK/TextScore"));
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("day"));
        Assert.False(Shown("DailyBonus/Panel/Content/Rect/Claim"));
        // The claim restarts the countdown from a full day, so a few seconds later it reads
        // 23:59:xx.
        Assert.StartsWith("23:59:", TextAt("DailyBonus/Panel/Content/Rect/TimeRemaining"));
        Run("tap DailyBonus/Panel/Content/Close");
        Assert.False(Shown("DailyBonus/Panel"));
        Assert.True(Shown("Canvas/MainMenu/ButtonMoreCoins"));
    }

    [Fact]
    public void WithinADayOnlyTheCountdownShows()
    {
        Start(() => ClaimedHoursAgo(1));
        Run("tap Canvas/MainMenu/ButtonMoreCoins");

        // A claim made one hour ago leaves 24 − 1 = 23 hours less a few seconds, which shows as
        // 22:59:xx, and no coins are added.
        Assert.StartsWith("22:", TextAt("DailyBonus/Panel/Content/Rect/TimeRemaining"));
        Assert.True(Shown("DailyBonus/Panel/Content/Rect/TimeRemaining"));
        Assert.False(Shown("DailyBonus/Panel/Content/Rect/Claim"));
        Assert.Equal(300, PlayerPrefs.GetInt("SnakeAndLadderScore"));
    }

    [Fact]
    public void AWatchedVideoAddsCoinsAndClosesThePanel()
    {
        Start();
        Run("tap Canvas/MainMenu/VideoCoins", "tap PanelCoins/PanelLoadAd/ButtonAds", "wait 2");

        Assert.Equal(400, PlayerPrefs.GetInt("SnakeAndLadderScore"));
        Assert.Equal("400", TextAt("Canvas/MainMenu/ImageScoreBK/TextScore"));
        Assert.Null(Host.Find("PanelCoins"));
        Assert.False(MainScreen.instace.isVideoOngoing);
        Run("tap Canvas/MainMenu/VideoCoins");
        Assert.True(Shown("PanelCoins/PanelLoadAd/ButtonAds"));
    }

    [Fact]
    public void AVideoClosedEarlyAddsNothingAndClosesThePanel()
    {
        Start();
        // The ad then ends without a reward, so the score stays at 300, but the panel still
        // closes.
        RewardBasedVideoAd.ViewerClosesEarly = true;
        Run("tap Canvas/MainMenu/VideoCoins", "tap PanelCoins/PanelLoadAd/ButtonAds");

        Assert.Equal(300, PlayerPrefs.GetInt("SnakeAndLadderScore"));
        Assert.Null(Host.Find("PanelCoins"));
        Assert.False(MainScreen.instace.isVideoOngoing);
    }
}
