/*
 * Drives the game end to end: each test registers the scenes, loads one and types commands as the
 * example program does. It then asserts on the printed lines, on PlayerPrefs, and on Time and
 * scene state. The constructor redirects the console into a buffer and resets static state that
 * would otherwise carry between tests. Play returns everything since a load and Then only what its
 * own commands printed, while Round and GameOver add the shared openings. Durations rest on each
 * frame being 1/60 s of scaled time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The jobs, through the scenes as the example builds them and the stand-in's frames.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();
    string[] settings = new string[0];

    public GameTests()
    {
        // Each test gets a new instance, so every test starts with the console pointed at its own
        // empty buffer.
        Console.SetOut(output);
        // PlayerPrefs, Time.timeScale and Host.quit are static and outlive a test: game over sets
        // timeScale to 0 and quitting sets quit, so each is put back here.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.quit = false;
    }

    /// <summary>Loads a scene, then types the commands; returns all that was printed.</summary>
    string Play(string scene, params string[] commands)
    {
        output.GetStringBuilder().Clear();
        // Registering again replaces both scenes by name, so the menu picks up this test's
        // settings on its next load.
        Scenes.Register(settings);
        Host.Load(scene);
        foreach (var command in commands) Scenes.Command(command);
        // Everything printed since the buffer was cleared, load lines included.
        return output.ToString();
    }

    /// <summary>Types more commands; returns only what they printed.</summary>
    string Then(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) Scenes.Command(command);
        return output.ToString();
    }

    /// <summary>The game scene with the pre-game popup tapped away.</summary>
    string Round(params string[] commands) => Play("acc_mainGameScene", new[] { "wait 0.5", "tap PreGamePopup" }.Concat(commands).ToArray());

    /// <summary>
    /// One player contact per command, so each hit takes one frame and, as the contact test shows,
    /// adds one to the score.
    /// </summary>
    static string[] Hits(int count) => Enumerable.Repeat("hit Ball LeftPlayer", count).ToArray();

    /// <summary>
    /// Whole lines are compared, and TrimEnd drops a trailing carriage return that the console's
    /// line ending may add.
    /// </summary>
    static int Count(string printed, string line) => printed.Split('\n').Count(l => l.TrimEnd() == line);

    /// <summary>
    /// Looks up by tag, so "Ball" finds the spawned clone rather than the kept-out original.
    /// </summary>
    static float Y(string tag) => GameObject.FindGameObjectWithTag(tag).transform.position.y;

    /// <summary>
    /// The wait of 1 s is past the 0.7 to 0.8 s that the popup needs, so the post-game buttons are
    /// up afterwards.
    /// </summary>
    void GameOver(params string[] before) => Round(before.Concat(new[] { "hit Ball Enemy", "wait 1" }).ToArray());

    [Fact]
    public void MenuResetsMissesAndAClickStartsTheGame()
    {
        // A nonzero count is planted before the menu loads, so the zero afterwards can only come
        // from the menu.
        PlayerPrefs.SetInt("numberOfTimesDied", 3);
        var printed = Play("acc_mainMenuScene", "click");
        Assert.Equal(0, PlayerPrefs.GetInt("numberOfTimesDied"));
        Assert.Contains("loaded level acc_mainGameScene", printed);
    }

    [Fact]
    public void BackInTheMenuShowsAnAdThenQuitsTwoSecondsLater()
    {
        Play("acc_mainMenuScene", "wait 0.5");
        Assert.Contains("Chartboost show interstitial", Then("back"));
        Then("wait 1.9");
        Assert.False(Host.quit);
        // The two waits bracket the quit: it has not come 1.9 s after the back, but has by 2.1 s.
        Assert.Contains("quit", Then("wait 0.2"));
    }

    [Fact]
    public void WithNoStoreChosenAdsSkipInitButCacheAndShow()
    {
        // A wait of 0.05 s runs 3 frames; settings is empty, so no store fields come from the
        // command line.
        var loaded = Play("acc_mainGameScene", "wait 0.05");
        Assert.Equal(2, Count(loaded, "Chartboost cache interstitial"));
        Assert.DoesNotContain("Chartboost show interstitial", loaded);
        var later = Then("wait 0.1");
        // The show and the next cache are asserted as consecutive printed lines.
        Assert.Contains("Chartboost show interstitial\nChartboost cache interstitial", later);
        Assert.DoesNotContain("Chartboost init", loaded + later);
    }

    [Fact]
    public void TheFirstTapRemovesThePopupResetsTheLeftKickTimerAndDropsTheBall()
    {
        var printed = Round();
        Assert.Contains("destroyed PreGamePopup", printed);
        Assert.InRange(Y("Ball"), 2f, 3.5f);
        Assert.True(GameObject.Find("LeftPlayer").GetComponent<LeftPlayerScript>().gapTime < 0.02f);
    }

    [Fact]
    public void TapBoxesKickTheirPlayerForAThirdOfASecond()
    {
        // Both taps land at their box centres, x = -5 and x = 5.
        var printed = Round("wait 0.5", "tap LeftTapDetectionBox", "tap RightTapDetectionBox");
        Assert.Contains("LeftPlayer animation kick = True", printed);
        Assert.Contains("RightPlayer animation kick = True", printed);
        // Together with the next wait, this puts the end of a kick between 0.25 and 0.35 s after
        // its tap.
        Assert.DoesNotContain("kick = False", Then("wait 0.25"));
        printed = Then("wait 0.1");
        Assert.Contains("LeftPlayer animation kick = False", printed);
        Assert.Contains("RightPlayer animation kick = False", printed);
    }

    [Theory]
    [InlineData("LeftTapDetectionBox", "LeftPlayer")]
    [InlineData("RightTapDetectionBox", "RightPlayer")]
    public void AKickWithinAFifthOfASecondOfTheLastFinishedOneDoesNothing(string box, string player)
    {
        Round("wait 0.5", "tap " + box, "wait 0.35");
        // Each retry adds 0.1 s plus the tap's own frame, so the first falls within a fifth of a
        // second after the kick ended and the second falls after it.
        Assert.DoesNotContain(player + " animation kick = True", Then("wait 0.1", "tap " + box));
        Assert.Contains(player + " animation kick = True", Then("wait 0.1", "tap " + box));
    }

    [Fact]
    public void APlayerContactPlaysTheHitPushesTheBallUpAndScores()
    {
        var printed = Round("hit Ball LeftPlayer");
        Assert.Contains("sound HitSound", printed);
        // The captured y is the upward push as Vector3.ToString prints it, at most two decimals
        // and no trailing zeros.
        var push = Regex.Match(printed, @"Ball\(Clone\) pushed by \(0, ([\d.]+), 0\)");
        Assert.InRange(float.Parse(push.Groups[1].Value, CultureInfo.InvariantCulture), 40f, 220f);
        Assert.Contains("ScoreText text: Score 1", printed);
    }

    [Fact]
    public void AContactWithANonPlayerNeitherScoresNorPushes()
    {
        Round();
        // A head collision and the ball entering the pickup are both contacts without a player, so
        // the score stays 0.
        var printed = Then("hit Ball LeftPlayerHead", "pass Ball ScorePickup");
        Assert.DoesNotContain("pushed", printed);
        Assert.DoesNotContain("sound", printed);
        Assert.Equal(0, GameObject.Find("MainGame").GetComponent<MainGame>().scoreInGame);
    }

    [Fact]
    public void APlayerEnteringTheScorePickupPlaysItsSoundScoresAndRemovesIt()
    {
        var printed = Round("pass LeftPlayer ScorePickup");
        // The pickup was built at (0, 2), and the sound object appears at that same point.
        Assert.Contains("created ScoreSoundPrefab(Clone) at (0, 2, 0)", printed);
        Assert.Contains("ScoreText text: Score 1", printed);
        Assert.Contains("destroyed ScorePickup", printed);
    }

    [Fact]
    public void ExactlyOneSecondBallComesAtScoreEight()
    {
        // Seven hits reach score 7 with no second ball; the eighth makes 8, and the wait gives the
        // new ball time to drop.
        Assert.DoesNotContain("created Ball2(Clone)", Round(Hits(7)));
        var printed = Then(Hits(1).Append("wait 0.5").ToArray());
        Assert.Single(Regex.Matches(printed, "created Ball2"));
        Assert.InRange(Y("Ball2"), 2f, 3.5f);
    }

    [Fact]
    public void ABallHittingTheEnemyBlastsAndEndsTheRoundLater()
    {
        var printed = Round("hit Ball Enemy");
        Assert.Contains("created Particles_PlayerDies(Clone)", printed);
        Assert.Contains("sound BlastSound", printed);
        Assert.Contains("destroyed Ball(Clone)", printed);
        // The popup shows between 0.7 and 0.8 s after the blast, so the game over is not
        // immediate.
        Assert.DoesNotContain("PostGamePopUp shown", Then("wait 0.7"));
        Assert.Contains("PostGamePopUp shown", Then("wait 0.1"));
    }

    [Fact]
    public void GameOverCountsAMissKeepsTheBestShowsAnAdAndFreezesTime()
    {
        PlayerPrefs.SetInt("bestScore", 1);
        // Best starts at 1 and the round scores 2, so Best 2 shows that the higher score replaced
        // it.
        GameOver(Hits(2));
        var printed = output.ToString();
        Assert.Contains("MissesText text: Misses 1", printed);
        Assert.Contains("BestText text: Best 2", printed);
        Assert.Contains("Chartboost show interstitial", printed);
        Assert.Contains("PostGamePopUp shown", printed);
        // Game over freezes time, which makes every later frame's deltaTime zero.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OnlyAHigherScoreReplacesTheBest()
    {
        PlayerPrefs.SetInt("bestScore", 5);
        GameOver(Hits(2));
        Assert.Equal(5, PlayerPrefs.GetInt("bestScore"));
    }

    [Fact]
    public void AfterGameOverTheWaitsStopButTheButtonsStillWork()
    {
        GameOver();
        // Frozen time stops WaitForSeconds from ever elapsing, so no pillar comes, yet each
        // frame's Update still reads the button taps.
        Assert.DoesNotContain("ShurikenPillar", Then("wait 3"));
        Assert.Contains("loaded level acc_mainMenuScene", Then("tap mainMenuButton"));
    }

    [Fact]
    public void PostGameButtonsAndBackLeaveTheRound()
    {
        PlayerPrefs.SetInt("bestScore", 4);
        GameOver();
        var printed = Then("tap playAgainButton", "wait 0.1");
        Assert.Contains("loaded level acc_mainGameScene", printed);
        Assert.Contains("ScoreText text: Score 0", printed);
        // Misses survive the reload because they are kept in PlayerPrefs, and Best still shows the
        // planted 4.
        Assert.Contains("MissesText text: Misses 1", printed);
        Assert.Contains("BestText text: Best 4", printed);
        // Reloading the game scene must restore the time scale that game over set to 0.
        Assert.Equal(1, Time.timeScale);
        GameOver();
        Assert.Contains("loaded level acc_mainMenuScene", Then("tap mainMenuButton"));
        GameOver();
        Assert.Contains("loaded level acc_mainMenuScene", Then("back"));
    }

    [Fact]
    public void TheSpawnerDropsAPillarAfterTwoSecondsThenEverySecondAndEachMovesLeftForFiveSeconds()
    {
        Assert.DoesNotContain("ShurikenPillar", Play("acc_mainGameScene", "wait 1.9"));
        var printed = Then("wait 0.2");
        var drop = Regex.Match(printed, @"created ShurikenPillar\(Clone\) at \(10, (-?[\d.]+), 0\)");
        // Pillars appear at x = 10 at a random height from -2 to 2.
        Assert.InRange(float.Parse(drop.Groups[1].Value, CultureInfo.InvariantCulture), -2f, 2f);
        var pillar = GameObject.Find("ShurikenPillar(Clone)").transform;
        float x = pillar.position.x;
        Assert.Single(Regex.Matches(Then("wait 1"), "created ShurikenPillar"));
        // Exactly 10 units left in 60 frames means the pillar moves 10 units per second.
        Assert.Equal(x - 10, pillar.position.x, 0.01f);
        Assert.DoesNotContain("destroyed", Then("wait 3.8"));
        // The pillar appeared in the 1.9 to 2.1 s window, so its removal in this last 0.3 s slice
        // is about five seconds later.
        Assert.Contains("destroyed ShurikenPillar(Clone)", Then("wait 0.3"));
    }

    [Theory]
    [InlineData("google", "Chartboost init google-id google-signature")]
    [InlineData("amazon", "Chartboost init amazon-id amazon-signature")]
    [InlineData("ios", null)]
    public void TheChosenStoresIdAndSignatureStartChartboost(string store, string init)
    {
        settings = new[] { "appstore=" + store, "googlePlay_chartboostID=google-id", "googlePlay_chartboostAppSignature=google-signature",
            "amazon_chartboostID=amazon-id", "amazon_chartboostAppSignature=amazon-signature" };
        var printed = Play("acc_mainMenuScene", "wait 0.2");
        Assert.Contains("Chartboost show interstitial", printed);
        // The ios store has no Chartboost fields in the settings, so the ad is shown without an
        // init.
        if (init == null) Assert.DoesNotContain("Chartboost init", printed); else Assert.Contains(init, printed);
    }

    [Fact]
    public void MoreGamesAndRateGameOpenTheChosenStoresPageAndLinkAndAnUnknownStoreNothing()
    {
        settings = new[] { "appstore=amazon", "moreGamesPage_amazon=amazon-page", "rateGameLink_amazon=amazon-link", "moreGamesPage_ios=ios-page" };
        Play("acc_mainMenuScene");
        GameOver();
        Assert.Contains("open URL amazon-page", Then("tap moreGamesButton"));
        Assert.Contains("open URL amazon-link", Then("tap rateGameButton"));
        // Changing the stored store after the load shows that the buttons read it at each tap.
        PlayerPrefs.SetString("appstore", "unknown");
        Assert.DoesNotContain("open URL", Then("tap moreGamesButton", "tap rateGameButton"));
    }

    [Fact]
    public void EachHeadLooksAtItsBall()
    {
        Assert.Contains("LeftPlayerHead looks at Ball(Clone)", Round("wait 0.1"));
        // Eight hits bring the second ball, and the right head then turns to it.
        Assert.Contains("RightPlayerHead looks at Ball2(Clone)", Then(Hits(8).Append("wait 0.1").ToArray()));
    }

    [Fact]
    public void BackInTheMenuReachedAfterAGameOverStillQuits()
    {
        GameOver();
        // The quit can arrive only if scaled time runs again in the menu after game over froze it.
        Assert.Contains("quit", Then("tap mainMenuButton", "back", "wait 2.1"));
    }

    [Fact]
    public void TheLeaderboardsButtonAsksForTheLeaderboards()
    {
        GameOver();
        Assert.Contains("leaderboards asked for", Then("tap leaderboardsButton"));
    }
}
