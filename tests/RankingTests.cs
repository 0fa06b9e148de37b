// The ranking league and rating the game through the host's scene and the ranking server stand-in.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs under its own random device id, so league lookups only find this player's
/// entries.
/// </summary>
public class RankingTests : PlayTest
{
    readonly string uuid = Guid.NewGuid().ToString("N");

    public RankingTests()
    {
        RankServer.StatePath = "";
        // The servers are started and the device id is set before any game boots, so the game
        // reports this uuid.
        StubServers.Start();
        SystemInfo.deviceUniqueIdentifier = uuid;
    }

    /// <summary>
    /// Returns the last league listing this device. Last throws if the player has not joined one.
    /// </summary>
    RankServer.League League { get { return RankServer.Leagues.Values.Last(g => g.members.Contains(uuid)); } }

    [Fact]
    public void JoinsALeagueShowsTheTopTenWithThePlayersPointsAndRenames()
    {
        Start();
        game.Run("quit");
        // 30 rows gives (30 / 15) ^ 1.7 = 2 ^ 1.7 ≈ 3.25, which is 3 whole points.
        PlayerPrefs.SetInt("deep", 30);   // as if dug 30 rows since joining (points: (30 / 15) ^ 1.7)
        PlayerPrefs.Save();
        Start();
        game.Run("press RankingScripts OpenRanking");
        game.Run("wait 0.1");
        int points = 3;
        Assert.Equal(points, League.points[uuid]);
        // The first row with its icon shown is taken as the player's own.
        var row = RankingScripts.staticScript.lstItem.First(i => i.img.activeSelf);
        Assert.Equal(points.ToString(), row.TxtScore.text);
        game.Run("press GameManager ReturnGame 1");   // a return resets the depth: the points are kept
        Assert.Equal(points, PlayerPrefs.GetInt(Common.KeyStorePointReturn));
        // Only the shape of the time left is checked, 23 hours plus minutes and seconds, since the
        // exact value moves.
        Assert.Matches(@"lbTimeLeft: 23:\d\d:\d\d", game.Run("show"));
        game.Run("press RankingScripts OpenChangeName");
        // The typed name updates both the player's ranking row and the first name in the list.
        game.Run("type txtName Digger");
        game.Run("press RankingScripts ChangeName");
        game.Run("wait 0.1");
        Assert.Equal("Digger", row.txtName.text);
        Assert.Contains("txtName1: Digger", game.Run("show"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void UnderFiveStarsSendsFeedbackAndFiveOpensTheStore()
    {
        Start();
        game.Run("tap 360 500");  // past tutorial 1, whose popup would hold the back key itself
        // Opens the rating board by calling tutorial 8 directly.
        TutorialScripts.staticScript.Tutorial8();
        game.Run("back");  // the rating keeps the back key until its own button
        Assert.NotNull(GameObject.Find("RateGame"));
        // Three stars followed by the rate button lead to the feedback form. The sent text reaches
        // the server tagged with this uuid, the board closes and tutorial 8 is stored as done.
        game.Run("press RateGame ChoseStar 3");
        game.Run("press RateGame RateGame1");
        game.Run("type txtSendEmail More blocks please");
        game.Run("press RateGame SendEmail");
        Assert.Contains(RankServer.Feedbacks, f => f["uuid"] == uuid && f["content"] == "More blocks please");
        Assert.Null(GameObject.Find("RateGame"));
        Assert.True(PlayerPrefs.HasKey(Common.KeyTutorial8));
        // The board is shown again directly to try five stars, which opens the store link instead.
        RateGameScripts.staticscripts.gameObject.SetActive(true);
        game.Run("press RateGame ChoseStar 5");
        game.Run("press RateGame RateGame1");
        Assert.Equal(Common.UrlRateAndroid, Application.openedUrls.Last());
        Assert.Null(GameObject.Find("RateGame"));
        Assert.Empty(Engine.errors);
    }

    /// <summary>Ends the player's league with `others` more devices ahead and behind, then restarts.</summary>
    string EndLeague(int others, int place)
    {
        var g = League;
        // The first place - 1 added members get 100 points and the rest 0, so with the player at
        // 50 the player ends in that place. For example, (9, 2) gives one member ahead and eight
        // behind.
        for (int i = 0; i < others; i++) { g.members.Add("other" + i); g.points["other" + i] = i < place - 1 ? 100 : 0; }
        g.points[uuid] = 50;
        // An end time of now lets the restart settle the league.
        g.end = DateTime.UtcNow;
        game.Run("quit");
        Start();
        game.Run("press RankingScripts OpenRanking");
        return game.Run("show");
    }

    [Fact]
    public void AtTheLeaguesEndGetPaysByRankOnceAndTheTopTwoOfAFullLeagueRankUp()
    {
        Start();
        // Second of ten: 80 rubies and a rank up.
        string screen = EndLeague(9, 2);
        Assert.Contains("txtLastRanking: RANKING 2", screen);
        Assert.Contains("txtLastRuby: 80", screen);
        Assert.Contains("lbRankUp: RANK UP", screen);
        // Pressed twice, the reward is still paid once, 80 rubies rather than 160.
        game.Run("press RankingScripts GetReward");
        game.Run("press RankingScripts GetReward");
        Assert.Equal(80, ScoreManager.staticScripts.Ruby);
        game.Run("wait 6");
        Assert.Equal(2, League.level);

        // First of two: 200 rubies, but no rank up since the league is not full.
        screen = EndLeague(1, 1);
        Assert.Contains("txtLastRanking: RANKING 1", screen);
        Assert.Contains("txtLastRuby: 200", screen);
        Assert.DoesNotContain("RANK UP", screen);
        Assert.Empty(Engine.errors);

        // Ten ahead: the player is not in the final top ten, and gets nothing.
        game.Run("wait 6");
        // Ten members ahead put the player 11th.
        screen = EndLeague(10, 11);
        Assert.Contains("txtLastRuby: 0", screen);
        Assert.DoesNotContain("RANK UP", screen);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void WithTheServerDownTheGameGoesOnAndShowsItsAlert()
    {
        Start();
        // Down is set inside try and cleared in finally, so other tests see the server up.
        RankServer.Down = true;
        try
        {
            game.Run("press RankingScripts OpenRanking");
            game.Run("press RankingScripts ChangeName");
            // The rename fails with an alert, and digging still works afterwards.
            Assert.Contains("txtAlert: Internet access is requied to rename", game.Run("show"));
            game.Run("press RankingScripts HideRanking");
            Dig(1);
        }
        finally { RankServer.Down = false; }
        Assert.Empty(Engine.errors);
    }
}
