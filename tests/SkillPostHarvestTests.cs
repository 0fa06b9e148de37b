// Hero skills, gift posts and the offline harvest through the host's scene, and the
// rules they rest on: a cooldown reduced by the time away, a harvest capped at 24 hours.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class SkillPostHarvestTests : PlayTest
{
    const string Done = "\"Tutorial1\":1,\"Tutorial2\":1,\"Tutorial3\":1,\"Tutorial4\":1,\"Tutorial5\":1,\"Tutorial6\":1,";

    /// <summary>A start after a session saved these prefs, its times that many seconds ago (UTC).</summary>
    string StartAfter(string prefsJson, double secondsAway = 0)
    {
        DateTime t = DateTime.UtcNow.AddSeconds(-secondsAway);
        string ntp = t.ToString("yyyy,M,d,H,m,s"), system = t.ToString("yyyy;M;d;H;m;s");
        File.WriteAllText(prefs, "{" + Done + prefsJson + (secondsAway > 0 ? ",\"NTPTime\":\"" + ntp + "\",\"SystemDate\":\"" + system + "\"" : "") + "}");
        StubServers.Start();
        Start();
        // The network time comes on its own thread: the player waits for it (real time passes).
        // (up to about 10 s: a lost reply waits out GetTimeNTP's 3 s timeout before the next server)
        for (int i = 0; i < 400 && !GetTimeNTP.staticScripts.IsGetTime; i++) { Thread.Sleep(25); game.Run("wait 0.03"); }
        game.Run("wait 1");
        return game.Run("show");
    }
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void ASkillUnlocksAtItsHeroLevelDigsByItselfThenCoolsDown()
    {
        StartAfter("\"coin\":\"100000\"");
        Assert.False(Shown("Skill1"));
        game.Run("press UIManager ShowMenu");
        game.Run("wait 1");
        for (int i = 0; i < 20 && !Shown("Skill1"); i++) game.Run("press HeroItem LevelUp");
        Assert.Equal(10, HeroScripts.staticScripts.GetLevel);
        game.Run("back");
        Assert.False(Shown("Skill2"));
        double taps = AchivementManager.staticScripts.GetValueAchive((int)AchiveType.TapTimes);
        game.Run("press Skill1 ActiveSkill");
        game.Run("wait 1.5");
        Assert.Equal("txtTime1: 00:28", Line(game.Run("show"), "txtTime1"));
        Assert.True(AchivementManager.staticScripts.GetValueAchive((int)AchiveType.TapTimes) >= taps + 2, "auto dig taps");
        game.Run("wait 25");  // the auto dig reaches depth 8, whose treasure's popup pauses the game
        string paused = game.Run("show");
        Assert.Contains("txtName: ", paused);
        game.Run("wait 5");
        Assert.Equal(Line(paused, "txtTime1"), Line(game.Run("show"), "txtTime1"));
        for (int i = 0; i < 30 && !Line(game.Run("show"), "txtTime1").StartsWith("txtTime1: 04:5"); i++)
        {
            game.Run("press ResultGaCha CloseResult");  // the player closes what the digging brings up
            NextTutorial();
            game.Run("wait 1");
        }
        Assert.InRange(PlayerPrefs.GetInt("TimeSkill1"), 290, 299);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AGiftSkillPostedAgainAfterTheLastOneEndedDigs()
    {
        StartAfter("\"LvMember1\":\"10\"");
        SkillAutoDig autoDig = SkillHeroManager.instance.lstSkill[0];
        autoDig.ActiveSkill(2);  // as a claimed gift does, for a shorter time
        game.Run("wait 3");
        autoDig.ActiveSkill(2);
        double taps = AchivementManager.staticScripts.GetValueAchive((int)AchiveType.TapTimes);
        game.Run("wait 1.5");
        Assert.True(AchivementManager.staticScripts.GetValueAchive((int)AchiveType.TapTimes) >= taps + 2, "auto dig taps");
    }

    [Fact]
    public void TheGiftPostShowsInItsTimeAndPaysWhenClaimed()
    {
        // The first post comes with tutorial 4 at depth 10: the board keeps the back key, and the claim saves the tutorial.
        File.WriteAllText(prefs, "{\"deep\":9,\"Tutorial1\":1,\"Tutorial2\":1,\"Tutorial3\":1,\"LvMember1\":\"10\"}");
        Start();
        for (int i = 0; i < 100 && !Shown("BtPost"); i++) { game.Run("tap 360 500"); game.Run("wait 0.1"); }
        Assert.Equal("txtTutorial: A gift post has arrived! Tap it.", Line(game.Run("show"), "txtTutorial"));
        game.Run("press Post StartPost");
        game.Run("back");
        Assert.True(Shown("BoardPost"));
        game.Run("press Post GetValue");
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial4"));
        Assert.False(Shown("Tutorial"));
        game.Run("quit");

        Start();
        game.Run("wait 225");
        Assert.False(Shown("BtPost"));
        game.Run("wait 255");
        Assert.True(Shown("BtPost"));
        game.Run("press Post StartPost");
        string board = game.Run("show");
        Assert.Contains("txtNotify: A gift has arrived!", board);
        Assert.Contains("txtValue: 50", board);
        Assert.False(Shown("Tutorial"));
        var coin = ScoreManager.staticScripts.Coin;
        game.Run("press Post GetValue");
        game.Run("wait 8");
        Assert.True(ScoreManager.staticScripts.Coin > coin);
        Assert.False(Shown("BoardPost"));
        game.Run("wait 480");
        Assert.True(Shown("BtPost"), "the timer restarts");
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TimeAwayShowsTheHarvestWhichPaysCoins()
    {
        StartAfter("\"LvMember1\":\"10\",\"LvMember2\":\"5\",\"Hire\":\"2\"", 2 * 3600);
        Assert.Contains("txtHarvest: Harvest", game.Run("show"));
        Assert.Equal(3, SA_Singleton<UM_NotificationController>.instance.notifications.Count);
        game.Run("press GetTimeNTP Harvest");
        game.Run("wait 8");
        Assert.False(Shown("BtHarvest"));
        Assert.True(ScoreManager.staticScripts.Coin > 1000, "coins " + ScoreManager.staticScripts.Coin);
        Assert.Equal("0", PlayerPrefs.GetString("TimeOutGame"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ALostTimeReplyAsksTheNextServer()
    {
        NtpServer.Lose = 1;
        StartAfter("\"LvMember1\":\"10\"");
        Assert.True(GetTimeNTP.staticScripts.IsGetTime);
    }

    [Fact]
    public void ACooldownIsReducedByTheTimeAway()
    {
        StartAfter("\"LvMember1\":\"10\",\"TimeSkill1\":300,\"TimeCooldown1\":300", 100);
        game.Run("wait 1");
        Assert.InRange(PlayerPrefs.GetInt("TimeSkill1"), 180, 200);
        game.Run("press Skill1 ActiveSkill");
        Assert.Equal(0, AchivementManager.staticScripts.GetValueAchive((int)AchiveType.UseSkillTimes));
    }

    [Fact]
    public void AHarvestIsCappedAt24Hours()
    {
        StartAfter("\"LvMember1\":\"10\",\"LvMember2\":\"5\",\"Hire\":\"2\"", 30 * 3600);
        game.Run("press GetTimeNTP Harvest");
        int frames = 1;
        for (; frames < 40 && Shown("BtHarvest"); frames++) game.Run("wait " + Host.Game.Step);
        Assert.Equal(24, frames);  // one coin a frame, one for each of 24 hours, then the button hides
    }
}
