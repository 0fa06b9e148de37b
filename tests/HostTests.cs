// Loading, digging and collecting through the host's own scenes, driven as a player would.
using System;
using System.Globalization;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the host's scenes, then checks loading, digging and coin collecting, and that state
/// survives a quit and restart.
/// </summary>
public class HostTests : PlayTest
{
    [Fact]
    public void LoadingCountsUpAndLoadsGamePlayWithItsTablesAndARestartResumes()
    {
        // Boots a fresh Game itself instead of calling Start, so the loading scene is watched from
        // its first frame.
        game = new Game();
        game.Boot();
        int last = -1;
        // Polls the loading text every 0.03 s until the scene changes, with a 10 s cap on game
        // time so a stuck loader still ends the loop.
        while (Engine.loadedScene == "loading" && Time.time < 10)
        {
            string text = Line(game.Run("show"), "txtLoading");
            // An empty label, before the text is first set, is skipped.
            if (text == "") { game.Run("wait 0.03"); continue; }
            // The percent is what follows the last "...", with the "%" trimmed, so "Loading...42%"
            // gives 42.
            int percent = int.Parse(text.Substring(text.LastIndexOf("...") + 3).TrimEnd('%'));
            // The shown percent never goes down, and the last value read before the switch must be
            // 100.
            Assert.True(percent >= last, text);
            last = percent;
            game.Run("wait 0.03");
        }
        Assert.Equal("gamePlay", Engine.loadedScene);
        Assert.Equal(100, last);
        game.Run("wait 0.1");
        // Checks that the tables are loaded: the member table names id 1 "Hero", and master data
        // exists for member 7.
        Assert.Equal("Hero", ChangeLang.GetText(Common.Member_Id, "1"));
        Assert.NotNull(GameManager.staticScripts.GetMasterCharacterData("7"));
        Assert.Contains("txtCoin: 0", game.Run("show"));
        Dig(3);
        game.Run("quit");
        Assert.Empty(Engine.errors);

        // The restart resumes what quit saved, so the three taps remain as broken blocks.
        Start();
        Assert.True(BlocksBroken() >= 3);
        Assert.True(HeroScripts.staticScripts.GetLevel >= 1);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TapsBreakBlocksClearedRowsAddDepthAndTheFieldIsRestored()
    {
        Start();
        Assert.Equal(0, Field.StageNumber);
        // Twelve taps must clear at least two rows.
        Dig(12);
        Assert.True(Field.StageNumber >= 2, "depth " + Field.StageNumber);
        int depth = Field.StageNumber;
        string stage = PlayerPrefs.GetString("stage");
        Assert.Equal(depth.ToString(), Line(game.Run("show"), "txtDeep1").Substring("txtDeep1: ".Length));
        game.Run("quit");

        // The restart restores both the depth and the saved field string unchanged, and a further
        // tap still works.
        Start();
        Assert.Equal(depth, Field.StageNumber);
        Assert.Equal(stage, PlayerPrefs.GetString("stage"));
        Dig(1);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheTablesReadTheSameWhereACommaIsTheDecimalSeparator()
    {
        Start();
        // Values computed under the default culture are compared with those after a restart under
        // a culture using "," as the decimal separator and "." as the group separator. A
        // culture-dependent parse of the tables would change them.
        double hp = Field.CalHpValue(20), coin = Field.CalCoinValue(20), dps = HeroScripts.staticScripts.GetDps;
        game.Run("quit");
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo saved = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = comma;
        try
        {
            Start();
            Assert.Equal(hp, Field.CalHpValue(20));
            Assert.Equal(coin, Field.CalCoinValue(20));
            Assert.Equal(dps, HeroScripts.staticScripts.GetDps);
        }
        finally { CultureInfo.CurrentCulture = saved; }
    }

    [Fact]
    public void CoinsLandAndAreCollectedAndTheCountersRiseAndAreSaved()
    {
        Start();
        Dig(2);
        CoinScripts coin = null;
        // Waits up to 60 × 0.05 s = 3 s for a coin whose Col1 is set, which this test takes as
        // landed.
        for (int i = 0; i < 60 && coin == null; i++)
        {
            game.Run("wait 0.05");
            coin = UnityEngine.Object.FindObjectsOfType<CoinScripts>().FirstOrDefault(c => c.Col1);
        }
        Assert.NotNull(coin);
        // The coin's world position is turned into screen pixels. The tap is formatted invariantly
        // so decimals keep "." under any culture.
        Vector3 p = Camera.main.WorldToScreenPoint(coin.transform.position);
        game.Run(FormattableString.Invariant($"tap {p.x} {p.y}"));
        // A tapped coin disappears at once.
        Assert.False(coin.gameObject.activeSelf);
        game.Run("wait 1");
        double tapped = ScoreManager.staticScripts.Coin;
        Assert.True(tapped >= coin.coin, "a tapped coin is collected at once (0.5 s)");
        game.Run("wait 6");
        // The coins that landed collected themselves 5 s later (Coin1Scripts adds them to the counter).
        Assert.True(ScoreManager.staticScripts.Coin > tapped, "coins " + ScoreManager.staticScripts.Coin);
        game.Run("wait 1");
        double coins = ScoreManager.staticScripts.Coin;
        Assert.True(coins > 0);
        Assert.Contains("txtCoin: " + ConvertToDisplay.ConvertDisplay(coins), game.Run("show"));
        game.Run("quit");

        Start();
        // The restart keeps the exact coin count.
        Assert.Equal(coins, ScoreManager.staticScripts.Coin);
        Assert.Empty(Engine.errors);
    }
}
