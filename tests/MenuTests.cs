/*
 * Drives the game with scripted taps and escapes through GameHost, then checks the host's log,
 * PlayerPrefs and Unity's static state for the Home and Settings menus, the rater, ads,
 * notifications, promos, quitting and camera letterboxing. Each test starts from Play.Start, which
 * restores network reachability and, unless rated is false, sets the rater prefs out of reach.
 * Buttons are world points turned into 1280x720 screen pixels by Play.Px. PlayerPrefs,
 * AdmobAds.adsCount and reachability are static and shared between tests, so some tests reset them
 * or take a baseline first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Button centres are in world units and go through Play.Px; for example, Rate (-6, -3.5)
    /// becomes "208 108", from 640 - 72*6 and 360 - 72*3.5.
    /// </summary>
    static readonly string PlayButton = Play.Px(0, 0), Rate = Play.Px(-6, -3.5f), MoreGames = Play.Px(-2, -3.5f),
        Settings = Play.Px(2, -3.5f), Birds = Play.Px(6, -3.5f), SettingsHome = Play.Px(-7, 4),
        RateIt = Play.Px(-2, -1.5f), RemindMeLater = Play.Px(2, -1.5f);

    [Fact]
    public void HomeMenuOpensTheStoreAndLoadsTheScenes()
    {
        GameHost host = Play.Start();
        // Starting the game must already have set the screen never to sleep.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        host.Run("tap " + Rate);
        host.Run("tap " + MoreGames);
        host.Run("tap " + Birds);
        host.Run("tap " + Settings);
        host.Run("tap " + SettingsHome);
        // The mode is stored before Play is tapped, so that Play loads PuzzleOne.
        PlayerPrefs.SetInt("SelectionMode", 1);
        host.Run("tap " + PlayButton);
        // Skip(1) drops the first open-URL or scene line, so the expected list starts with the
        // Rate tap and follows the tap order.
        Assert.Equal(new[] { "open URL market://details?id=com.example.birdpuzzle", "open URL market://search?q=pub:Example%20Studio",
            "open URL market://details?id=com.example.animalpuzzle", "scene Settings", "scene Home", "scene PuzzleOne" },
            host.Log.Where(l => l.StartsWith("open URL") || l.StartsWith("scene")).Skip(1));
    }

    [Fact]
    public void SettingsPicksTheModeThatPlayLoads()
    {
        GameHost host = Play.Start(touch: true);
        host.Run("tap " + Settings);
        // The Settings button at (2, 0) must store mode 3; the GetInt default of 1 makes sure the
        // value was really written.
        host.Run("tap " + Play.Px(2, 0));
        Assert.Equal(3, PlayerPrefs.GetInt("SelectionMode", 1));
        host.Run("tap " + SettingsHome);
        host.Run("tap " + PlayButton);
        Assert.Equal("PuzzleThree", Application.loadedLevelName);
        // Escape leaves the puzzle so that Settings can be reached again.
        host.Run("escape");
        host.Run("tap " + Settings);
        host.Run("tap " + Play.Px(-2, 0));
        // A default of 3 here proves that the button at (-2, 0) wrote 1, rather than the read
        // falling back to a default.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectionMode", 3));
    }

    [Fact]
    public void TouchShowsAdsBeforeSettingsAndHomeAtEveryThirdCallByTurns()
    {
        GameHost host = Play.Start(touch: true);
        // adsCount is static and carries over from other tests, so only its growth is checked.
        int calls = AdmobAds.adsCount;
        void ThereAndBack(int times)
        {
            for (int i = 0; i < times; i++)
            {
                host.Run("tap " + Settings);
                host.Run("tap " + SettingsHome);
            }
        }
        ThereAndBack(3);
        // Three round trips make six ad calls, one for each Settings and SettingsHome tap.
        Assert.Equal(calls + 6, AdmobAds.adsCount);
        // Exactly two ads show in six calls, one from each network; sorting keeps the check
        // independent of which network goes first.
        Assert.Equal(new[] { "ad shown: AdMob interstitial", "ad shown: Unity Ads" },
            host.Log.Where(l => l.StartsWith("ad shown")).OrderBy(l => l));
        // An interstitial that failed to load offline is requested again once the network is back.
        Application.internetReachability = NetworkReachability.NotReachable;
        ThereAndBack(6);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The log position is saved so that only entries after reconnecting are searched.
        int seen = host.Log.Count;
        ThereAndBack(3);
        Assert.Contains("ad shown: AdMob interstitial", host.Log.Skip(seen));
    }

    [Fact]
    public void RaterShowsOnTheThirdLaunchAndRateItOpensTheStore()
    {
        PlayerPrefs.SetString("FirstTimeRater", "");
        // With rated false, Play.Start leaves the rater prefs as set above, so launches are
        // counted from this state.
        GameHost host = Play.Start(rated: false);
        host.Run("tap " + Settings);
        host.Run("escape");
        Assert.Null(Play.Find("Canvas/Rater"));
        Assert.Equal("1", PlayerPrefs.GetString("CounterRater"));
        host.Run("tap " + Settings);
        host.Run("escape");
        // The second return Home brings up the rater.
        Assert.True(Play.Find("Canvas/Rater"));
        host.Run("tap " + PlayButton);
        // While the rater is shown, tapping Play leaves the player on Home.
        Assert.Equal("Home", Application.loadedLevelName);
        host.Run("tap " + RateIt);
        Assert.Contains("open URL market://details?id=com.example.puzzlegame", host.Log);
        // Rate It writes the same out-of-reach counter that Play.Start uses.
        Assert.Equal("100000", PlayerPrefs.GetString("CounterRater"));
        Assert.Null(Play.Find("Canvas/Rater"));
        Assert.False(Rater.IsRaterDisplayed);
    }

    [Fact]
    public void RaterStaysHiddenAndTheMenuWorksWhileTheNetworkIsUnreachable()
    {
        PlayerPrefs.SetString("FirstTimeRater", "no");
        PlayerPrefs.SetString("CounterRater", "1");
        Application.internetReachability = NetworkReachability.NotReachable;
        // Play.Start is bypassed because it would set the network back to reachable.
        GameHost host = new GameHost(false, 1280, 720, null);
        Assert.Null(Play.Find("Canvas/Rater"));
        host.Run("tap " + Settings);
        Assert.Equal("Settings", Application.loadedLevelName);
        // Reachability is static, so it is restored for later tests.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    [Fact]
    public void RemindMeLaterBringsTheRaterBackTwoLaunchesLater()
    {
        PlayerPrefs.SetString("FirstTimeRater", "no");
        PlayerPrefs.SetString("CounterRater", "1");
        GameHost host = Play.Start(rated: false);
        host.Run("tap " + RemindMeLater);
        // Remind Me Later moves the counter from 1 to 2 and hides the rater.
        Assert.Equal("2", PlayerPrefs.GetString("CounterRater"));
        Assert.Null(Play.Find("Canvas/Rater"));
        host.Run("tap " + Settings);
        host.Run("escape");
        Assert.Null(Play.Find("Canvas/Rater"));
        host.Run("tap " + Settings);
        host.Run("escape");
        Assert.True(Play.Find("Canvas/Rater"));
        host.Run("tap " + RemindMeLater);
    }

    [Fact]
    public void PushNotificationsStartWithTheHandlerShownAsNotifications()
    {
        GameHost host = Play.Start();
        // Log[1] is the second entry written while the game starts.
        Assert.Equal("notifications started for YOUR_ONESIGNAL_APP_ID", host.Log[1]);
        Assert.NotNull(OneSignal.notificationOpened);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
    }

    [Fact]
    public void GamePromosOpenTheirUrls()
    {
        GameHost host = Play.Start(touch: true);
        // The four promos sit on the top row at x = -6, -2, 2, 6 and y = 3.5.
        for (int i = 0; i < 4; i++) host.Run("tap " + Play.Px(-6 + 4 * i, 3.5f));
        Assert.Equal(new[] { "mathgame", "vehicles", "numbers", "fruitsvegetables" }.Select(g => "open URL market://details?id=com.example." + g),
            host.Log.Where(l => l.StartsWith("open URL")));
    }

    [Theory]
    [InlineData(false, "https://play.google.com/store/apps/details?id=")]
    [InlineData(true, "market://details?id=")]
    public void MoreGamesOpenTheirUrls(bool touch, string store)
    {
        // The touch flag picks which store link the More Games buttons use.
        GameHost host = Play.Start(touch);
        host.Run("tap " + Settings);
        // The same four x positions are used, but on the Settings scene's bottom row.
        for (int i = 0; i < 4; i++) host.Run("tap " + Play.Px(-6 + 4 * i, -3.5f));
        Assert.Equal(new[] { "mathgame", "vehicles", "numbers", "fruitsvegetables" }.Select(g => "open URL " + store + "com.example." + g),
            host.Log.Where(l => l.StartsWith("open URL")));
    }

    [Fact]
    public void EscapeGoesHomeAndQuitsFromHome()
    {
        GameHost host = Play.Start();
        host.Run("tap " + Settings);
        host.Run("escape");
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.False(Application.quitRequested);
        // A second escape, now from Home, asks the application to quit and logs that as the last
        // entry.
        host.Run("escape");
        Assert.True(Application.quitRequested);
        Assert.Equal("quit", host.Log.Last());
    }

    [Fact]
    public void TheCameraKeeps16By9AndTapsStillLandOnTheButtons()
    {
        Play.Start();
        Assert.Equal("(x:0.000, y:0.000, width:1.000, height:1.000)", Camera.main.rect.ToString());
        GameHost host = Play.Start(width: 1024, height: 768);
        // At 1024x768 the 16:9 view is 1024x576, so it fills 0.75 of the height, with 96-pixel
        // bars giving y = 0.125.
        Assert.Equal("(x:0.000, y:0.125, width:1.000, height:0.750)", Camera.main.rect.ToString());
        // Rate, at (-6, -3.5), is 57.6 pixels a unit from the centre (512, 384) in the 1024x576 view.
        host.Run("tap 166 182");
        // The birdpuzzle link is the one Rate opens, so the tap hit the button.
        Assert.Contains("open URL market://details?id=com.example.birdpuzzle", host.Log);
    }
}
