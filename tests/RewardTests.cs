/*
 * Checks the offline, daily and ad rewards. Before the game starts, each test writes the prefs the
 * reward screens read; it then clicks their buttons and reads the Wallet and the UI text. Ago
 * produces a timestamp the given number of seconds in the past, so the game sees that much time
 * gone by. "focus off" and "focus on" imitate leaving the app and coming back, which is when the
 * offline reward is worked out again.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    /// <summary>
    /// Uses DateTime's default string form for the current culture, which has whole seconds only.
    /// </summary>
    static string Ago(double seconds) => DateTime.Now.AddSeconds(-seconds).ToString();

    static bool Shown(string path) => GameObject.Find(path) != null;

    [Fact]
    public void OfflineRewardPaysEightyPercentOfTheIncomeAndShowsAgainOnFocus()
    {
        // A level 1 knife earns 5 coins every 5 seconds: 1000 seconds away pay 800.
        StartGame(() =>
        {
            // Puts a level 1 knife in hole 1, which gives the income the reward is based on.
            PlayerPrefs.SetInt("Hole_ItemIndex1", 1);
            PlayerPrefs.SetString("offlineRewardKey", Ago(1000));
        });
        Assert.Equal("800", Text("UI/Offline/Reward"));
        Do("click UI/Offline/Collect");
        // 500800 is the starting 500000 coins plus the 800 reward.
        Assert.Equal(500800, Wallet.Money);
        Assert.False(Shown("UI/Offline"));

        // Coming back straight after collecting must show nothing.
        Do("focus off", "focus on");
        Assert.False(Shown("UI/Offline"));
        Do("focus off");
        PlayerPrefs.SetString("offlineRewardKey", Ago(100));
        // With the stored time 100 s back, the reward is 80% of 100 s at 1 coin a second, which is
        // 80.
        Do("focus on");
        Assert.True(Shown("UI/Offline"));
        Assert.Equal("80", Text("UI/Offline/Reward"));
    }

    [Fact]
    public void OfflineRewardIsCappedAndDoubledByAd()
    {
        StartGame(() =>
        {
            PlayerPrefs.SetInt("Hole_ItemIndex1", 20);
            PlayerPrefs.SetString("offlineRewardKey", Ago(3600));
        });
        // A level 20 knife away for an hour is held at the cap of 50,000,000.
        Assert.Equal(50000000, offlineManager.reward);
        Assert.Equal("50M", Text("UI/Offline/Reward"));
        Do("click UI/Offline/Collect x2");
        // Collecting with x2 adds twice the cap to the starting 500000 coins.
        Assert.Equal(500000 + 100000000, Wallet.Money);
        Assert.False(Shown("UI/Offline"));

        // Coming back to the app after the same hour away is capped the same way.
        Do("focus off");
        PlayerPrefs.SetString("offlineRewardKey", Ago(3600));
        Do("focus on");
        Assert.Equal("50M", Text("UI/Offline/Reward"));
        Do("click UI/Offline/Collect");
        // A plain collect of the same capped reward adds another 50,000,000.
        Assert.Equal(500000 + 150000000, Wallet.Money);
    }

    [Fact]
    public void DailyRewardIsClaimedOncePerDay()
    {
        StartGame();
        Do("click UI/Daily/Claim");
        // Day 1 pays 20 diamonds on top of the starting 1500.
        Assert.Equal(1520, Wallet.Diamond);
        Assert.True(Shown("UI/Daily/Day 1/Has Get"));
        Assert.False(Find("UI/Daily/Claim").GetComponent<Button>().interactable);
        // Neither button pays a second time on the same day.
        Do("click UI/Daily/Claim", "click UI/Daily/Claim x2");
        Assert.Equal(1520, Wallet.Diamond);
    }

    [Fact]
    public void DailyRewardMovesToTheNextDayDoublesByAdAndWrapsTheWeek()
    {
        StartGame(() =>
        {
            PlayerPrefs.SetInt("DailyRewardKey", 3);
            PlayerPrefs.SetInt("ClaimedKey", 1);
            // Day 3 was claimed 25 hours ago, so day 4 becomes claimable.
            PlayerPrefs.SetString("DailytimeKey", Ago(25 * 3600));
        });
        Assert.True(Shown("UI/Daily/Day 3/Has Get"));
        Assert.True(Shown("UI/Daily/Day 4/Can Get"));
        Do("click UI/Daily/Claim x2");
        // Day 4 pays 80, doubled by x2, on top of the starting 1500.
        Assert.Equal(1500 + 2 * 80, Wallet.Diamond);
        Assert.True(Shown("UI/Daily/Day 4/Has Get"));

        NewProcess(() =>
        {
            PlayerPrefs.SetInt("DailyRewardKey", 7);
            PlayerPrefs.SetString("DailytimeKey", Ago(25 * 3600));
        });
        // Day 7 claimed over a day ago wraps the counter back to day 1, and the week's marks are
        // cleared.
        Assert.Equal(1, PlayerPrefs.GetInt("DailyRewardKey"));
        Assert.True(Shown("UI/Daily/Day 1/Can Get"));
        Assert.False(Shown("UI/Daily/Day 7/Has Get"));
    }

    [Fact]
    public void AdButtonsPayTheirRewards()
    {
        StartGame();
        Do("click UI/Ads/Diamonds 300");
        Assert.Equal(1800, Wallet.Diamond);
        Do("click UI/Ads/Diamonds 20");
        Assert.Equal(1820, Wallet.Diamond);
        Do("click UI/Panels/Level Complete/Red for Ad/RedBtn");
        // The red packet must add between 100 and 2000 diamonds to 1820.
        Assert.InRange(Wallet.Diamond, 1920, 3820);
        Assert.False(Shown("UI/Panels/Level Complete/Red for Ad"));
        Do("click UI/Knife Shop/Toggler/Money for Ad");
        Assert.Equal(500500, Wallet.Money);
        Do("click UI/Ads/Video");
        Assert.Contains("AdShowRequest_Unity：3", Log);
    }

    [Fact]
    public void InterstitialsAndTheBannerComeOnTheirSchedule()
    {
        StartGame();
        int Count(string pattern) => Regex.Matches(Log, Regex.Escape(pattern)).Count;
        // Right after start there must be one banner request and one interstitial request, logged
        // as type 2.
        Assert.Equal(1, Count("banner requested"));
        int interstitials = Count("AdShowRequest_Unity：2");
        Assert.Equal(1, interstitials);
        Do("wait 60");
        // 60 s later each has been requested once more.
        Assert.Equal(2, Count("banner requested"));
        Assert.Equal(2, Count("AdShowRequest_Unity：2"));
    }
}
