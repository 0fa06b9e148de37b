// Artifacts and achievements through the host's scene, then the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes saved prefs, starts the game through the host and drives it with text commands,
/// then reads the screen back from "show" or checks the managers' live state.
/// </summary>
public class ArtifactAchivementTests : PlayTest
{
    /// <summary>
    /// The live ArtifactManager, which the tests read and sometimes call directly instead of
    /// pressing buttons.
    /// </summary>
    static ArtifactManager Artifacts { get { return ArtifactManager.staticScripts; } }

    /// <summary>Prefs saved before a start (rubies, iron, owned artifacts, achievement stages).</summary>
    void Saved(params string[] keyValues)
    {
        // Prefs still held in memory are dropped first, so the values written here are added to
        // what is on disk. Save then writes them before Start reads them.
        PlayerPrefs.Reload();
        // Arguments come as key, value pairs and every value is stored as a string. An odd count
        // throws on the missing value.
        for (int i = 0; i < keyValues.Length; i += 2) PlayerPrefs.SetString(keyValues[i], keyValues[i + 1]);
        PlayerPrefs.Save();
    }
    string Panel(string show)
    {
        // The menu is opened and given half a second before the panel's button is pressed. The
        // screen is captured a tenth of a second after that press.
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.5");
        game.Run("press UIManager " + show);
        game.Run("wait 0.1");
        return game.Run("show");
    }
    /// <summary>The character rows' damage and costs: a new artifact's effect is counted as it arrives,
    /// so summing the effects again changes nothing.</summary>
    static void Counted()
    {
        // This snapshot is taken before UpdateSkill recomputes every effect. If a new artifact's
        // effect were applied only by that recomputation, the second snapshot would differ.
        string rows = Rows();
        GameManager.staticScripts.UpdateSkill();
        Assert.Equal(rows, Rows());
    }
    static string Rows()
    {
        // The hero's row comes first, then one row per member, so both the order and each row's
        // DPS and cost text take part in the comparison.
        var items = GameManager.staticScripts.lstMember.Select(m => m.memberItem).Prepend(HeroScripts.staticScripts.memberItem);
        return string.Join("|", items.Select(r => r.txtDps.text + " " + r.txtCost.text));
    }
    /// <summary>The draw button, a tap to crack the box, the result (returned), closed.</summary>
    string Draw()
    {
        game.Run("press ArtifactManager DevArtifact");
        // The press must have opened the DevArtifact object. If no draw started, the test stops
        // here.
        Assert.NotNull(GameObject.Find("DevArtifact"));
        game.Run("tap 360 500");
        game.Run("wait 2");
        string result = game.Run("show");
        // Runs while the result is still open, so the newly drawn artifact must already count in
        // the rows.
        Counted();
        game.Run("press ResultGaCha CloseResult");
        NextTutorial();
        return result;
    }

    [Fact]
    public void TreasureAndRubyDrawsGiveArtifactsThatAreListedLeveledWithIronAndResumed()
    {
        // Starts with 100 rubies, 3 iron and member 1 at level 10.
        Saved("ruby", "100", "iron", "3", "LvMember1", "10");
        Start();
        // Digs one step at a time, at most 80 times, until a result panel appears. Single then
        // fails unless exactly one artifact, the treasure, was found.
        for (int i = 0; i < 80 && GameObject.Find("ResultGaCha") == null; i++) Dig(1);
        var treasure = Artifacts.LstArt.Single();
        Counted();
        Assert.Contains("ResultGaCha.txtName: " + treasure.ArtifactName, game.Run("show"));
        game.Run("press ResultGaCha CloseResult");
        NextTutorial();

        Panel("ShowArtifact");
        string first = Draw(), second = Draw();
        // The first draw's name matches the second list entry, so a drawn artifact is appended
        // after the treasure.
        Assert.Contains("ResultGaCha.txtName: " + Artifacts.LstArt[1].ArtifactName, first);
        Assert.Contains("ResultGaCha.txtName: ", second);
        // Counts are summed, so the total is three whether or not the second draw duplicates an
        // earlier artifact.
        Assert.Equal(3, Artifacts.LstArt.Sum(a => a.NumOfArtifact));
        // The two draws together use up all 100 rubies.
        Assert.Contains("txtRuby: 0", game.Run("show"));
        // One list row per distinct artifact, so a duplicate adds no row.
        Assert.Equal(Artifacts.LstArt.Count, game.Run("show").Split('\n').Count(l => l.StartsWith("ArtifactItem.txtName: ")));

        game.Run("press ArtifactItem1 LevelUp");
        // Level 1 goes to 2 and iron goes from 3 to 2, so this first level-up costs one iron.
        Assert.Equal(2, treasure.Level);
        Assert.Equal(2, ScoreManager.staticScripts.Iron);
        Assert.True(GameManager.staticScripts.GetValueSkill((SkillType)treasure.Type1) >= treasure.Value1 && treasure.Value1 > 0);
        game.Run("press ArtifactItem1 ShowDetail");
        string detail = game.Run("show");
        Assert.Contains("DetailArtifact.txtName: " + treasure.ArtifactName, detail);
        // The effect line must be "All DPS +" followed by whole digits and "%", ending the line.
        Assert.Matches(@"DetailArtifact\.txtEffect1: All DPS \+\d+%\n", detail);
        game.Run("press DetailArtifact CloseDetail");

        game.Run("press ArtifactManager DevArtifact");
        // A third draw with no rubies is refused with an alert and opens the shop instead.
        Assert.Contains("txtAlert: not enough ruby", game.Run("show"));
        Assert.NotNull(GameObject.Find("PanelShop"));
        string saved = PlayerPrefs.GetString("Artifact");
        game.Run("quit");

        Start();
        // After the restart, joining "#" and each artifact's data must rebuild the saved string
        // exactly, so the order and the data survive a reload.
        Assert.Equal(saved, string.Concat(Artifacts.LstArt.Select(a => "#" + a.GetData())));
        Assert.Contains("ArtifactItem.txtName: " + treasure.ArtifactName, Panel("ShowArtifact"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void PlayAdvancesTheCountersAndAReachedTargetPaysRubiesAndMovesOnSaved()
    {
        Start();
        Dig(25);
        string screen = Panel("ShowAchivement");
        // The blocks-broken row must show the real count against a first target of 100.
        Assert.Equal("Achivement3.txtValue: " + BlocksBroken() + "/100", Line(screen, "Achivement3.txtValue"));
        foreach (int id in new[] { 1, 5, 6 }) Assert.DoesNotContain(": 0/", Line(screen, "Achivement" + id + ".txtValue"));
        var taps = AchivementManager.staticScripts.lstAchivement[(int)AchiveType.TapTimes];
        // Enough taps for the 100 target are already counted, so the entry's button shows the
        // green sprite.
        Assert.True(AchivementManager.staticScripts.GetValueAchive((int)AchiveType.TapTimes) >= 100);
        Assert.Equal("green", taps.BtGet.GetComponent<ChangeImgButton>().img.sprite.name);

        game.Run("press Achivement8 GetRuby");
        screen = game.Run("show");
        // Collecting pays 25 rubies. The row then moves to a target of 1000 with a reward of 50,
        // and the button turns gray.
        Assert.Contains("txtRuby: 25", screen);
        Assert.EndsWith("/1000", Line(screen, "Achivement8.txtValue"));
        Assert.Equal("Achivement8.txtValueGet: 50", Line(screen, "Achivement8.txtValueGet"));
        Assert.Equal("gray", taps.BtGet.GetComponent<ChangeImgButton>().img.sprite.name);
        game.Run("quit");

        Start();
        // Stage 1 of the tap entry comes back from prefs after the restart.
        Assert.Equal(1, AchivementManager.staticScripts.lstAchivement[(int)AchiveType.TapTimes].GetStage());
        Assert.Contains("Achivement8.txtValueGet: 50", Panel("ShowAchivement"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ADrawTakesOnlyItsRarityPoolByWeight()
    {
        Start();
        // A fixed seed makes the counts repeatable, so the ranges below hold for this run.
        Random.InitState(7);
        for (int i = 0; i < 700; i++) Artifacts.DevNormal(false);
        for (int i = 0; i < 100; i++) Artifacts.DevNormal(true);
        // count[i] totals the copies of id i + 1.
        int[] count = Enumerable.Range(1, 10).Select(id => Artifacts.LstArt.Where(a => a.ID == id).Sum(a => a.NumOfArtifact)).ToArray();
        // Ids 1 to 6 hold exactly 100 copies: all 100 true draws land there, and none of the 700
        // false ones do.
        Assert.Equal(100, count.Take(6).Sum());
        // Each of ids 7 to 9 expects 700 × 10 / 35 = 200, and 160 to 240 is accepted.
        Assert.All(count.Skip(6).Take(3), n => Assert.InRange(n, 160, 240));  // weight 10 of 35
        // Id 10 expects 700 × 5 / 35 = 100.
        Assert.InRange(count[9], 70, 130);  // weight 5 of 35
    }

    [Fact]
    public void ADuplicateRaisesItsCountAndRateByATenthWithoutANewRow()
    {
        // Nine artifacts, every id but 7, are saved at level 1 with a count of 1, plus 500 rubies.
        Saved("ruby", "500", "Artifact", string.Concat(Enumerable.Range(1, 10).Where(id => id != 7).Select(id => "#" + id + ",1,1")));
        Start();
        Panel("ShowArtifact");
        string result = Draw();
        // The one entry with a count of 2 is the duplicate the draw produced.
        var dup = Artifacts.LstArt.Single(a => a.NumOfArtifact == 2);
        foreach (string s in new[] { "rank1: 1", "rank2: 2", "rate1: x1", "rate2: x1.1" }) Assert.Contains("ResultGaCha." + s + "\n", result);
        // The duplicate's first value becomes the master's list[3].n scaled by 1.1, compared to
        // five decimal places.
        Assert.Equal(Artifacts.GetMasterArtifact(dup.ID).list[3].n * 1.1f, dup.Value1, 5);
        Assert.Null(GameObject.Find("ArtifactItem10"));
        Assert.Contains("#" + dup.ID + ",1,2", PlayerPrefs.GetString("Artifact"));
        // The DevArtifact achievement counter is still 0 after this draw.
        Assert.Equal(0, AchivementManager.staticScripts.GetValueAchive((int)AchiveType.DevArtifact));
        // A new artifact after it shows no ranks.
        for (int i = 0; i < 9 && Artifacts.LstArt.Count == 9; i++) result = Draw();
        Assert.Equal(10, Artifacts.LstArt.Count);
        Assert.DoesNotContain("ResultGaCha.rank1", result);
    }

    [Fact]
    public void LevelUpSpendsTheLevelsIronCostOnlyWhenThereIsEnoughAndStopsAtMax()
    {
        // Starts with 29 iron, artifact 1 at level 10 and artifact 2 at level 99.
        Saved("iron", "29", "Artifact", "#1,10,1#2,99,1");
        Start();
        Panel("ShowArtifact");
        game.Run("press ArtifactItem1 LevelUp");  // level 10 costs floor(10 * 1.126^9) = 29
        game.Run("press ArtifactItem1 LevelUp");  // level 11 costs 36
        // Artifact 2 is at the maximum level, so this press changes nothing.
        game.Run("press ArtifactItem2 LevelUp");
        Assert.Equal(new[] { 11, 99 }, Artifacts.LstArt.Select(a => a.Level));
        // The first level-up spends all 29 iron. The second needs 36, so it is refused.
        Assert.Equal(0, ScoreManager.staticScripts.Iron);
        string screen = game.Run("show");
        Assert.Contains("ArtifactItem.txtCost: 36", screen);
        Assert.Contains("ArtifactItem.txtButton: Max", screen);
    }

    [Fact]
    public void AchievementStagesPayTheirRubiesOnceAndTheLastCompletes()
    {
        // Entry 8 is at stage 3 with a counter of 60000, and entry 6 is at stage 4 with a counter
        // of 600.
        Saved("AchivementStage8", "3", "Achive7", "60000", "AchivementStage6", "4", "Achive5", "600");
        Start();
        Panel("ShowAchivement");
        game.Run("press Achivement8 GetRuby");  // stage 4: 200, next target 200000 not reached
        game.Run("press Achivement8 GetRuby");
        game.Run("press Achivement6 GetRuby");  // stage 5: 400, complete
        game.Run("press Achivement6 GetRuby");
        // 200 + 400: each second press pays nothing.
        Assert.Equal(600, ScoreManager.staticScripts.Ruby);
        Assert.Equal("4", PlayerPrefs.GetString("AchivementStage8"));
        Assert.Equal("5", PlayerPrefs.GetString("AchivementStage6"));
        string screen = game.Run("show");
        // The next target is shown in short form, as 200K.
        Assert.Equal("Achivement8.txtValue: 60000/200K", Line(screen, "Achivement8.txtValue"));
        // A completed entry has no value line, so Line returns an empty string.
        Assert.Equal("", Line(screen, "Achivement6.txtValue"));
        Assert.NotNull(GameObject.Find("txtComplete"));
    }
}
