// The character panel (the hero's level-up, the party members) through the host's scene.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test prepares a save, boots the scene through the inherited game, and drives the character
/// panel with text commands. Values are read either from the "show" screen dump or straight from
/// the static scripts.
/// </summary>
public class CharacterTests : PlayTest
{
    /// <summary>
    /// Reads the coin counter as a double, so the asserts compare numbers such as 92 rather than
    /// displayed text.
    /// </summary>
    static double Coin { get { return ScoreManager.staticScripts.Coin; } }
    /// <summary>
    /// Finds a panel row by its object name. If no object by that name is found, GetComponent is
    /// called on null and throws.
    /// </summary>
    static MemberItem Row(string name) { return GameObject.Find(name).GetComponent<MemberItem>(); }
    /// <summary>
    /// The sprite name of the row's level-up button serves as the button's state ("green", "gray"
    /// or "pink").
    /// </summary>
    static string Button(string row) { return Row(row).BtLvUp.img.sprite.name; }
    /// <summary>
    /// Keeps what follows the first ": " in the named label's line, so "HeroItem.txtCost: 8" yields
    /// "8".
    /// </summary>
    string Text(string name) { string l = Line(game.Run("show"), name); return l.Substring(l.IndexOf(": ") + 2); }

    /// <summary>A saved game resumed with the menu opened: the first tutorials done, and the given prefs.</summary>
    void Saved(int tutorialsDone, params string[] keyValues)
    {
        // The prefs are set and saved before Start, so the booted game resumes from them.
        PlayerPrefs.Reload();
        // Marks tutorials 1 to tutorialsDone as done under the keys "Tutorial1", "Tutorial2" and
        // so on. With 2, the hire step of tutorial 3 is still pending.
        for (int i = 1; i <= tutorialsDone; i++) PlayerPrefs.SetInt("Tutorial" + i, 1);
        // keyValues is read as key, value pairs, so it must hold an even number of strings.
        for (int i = 0; i < keyValues.Length; i += 2) PlayerPrefs.SetString(keyValues[i], keyValues[i + 1]);
        PlayerPrefs.Save();
        Start();
        // Opens the menu and waits half a second so the panel is up before anything is read.
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.5");
    }

    [Fact]
    public void TheHeroLevelsOnceAndInBulkAndTheLevelIsResumed()
    {
        // With 100 coins, level 2 costs 8 and leaves 92.
        Saved(3, Common.KeyCoinStore, "100");
        Assert.Equal("Lv +1", Text("HeroItem.txtButton"));
        Assert.Equal("green", Button("HeroItem"));
        Assert.Equal("8", Text("HeroItem.txtCost"));
        game.Run("press HeroItem LevelUp");
        Assert.Equal("2", Text("HeroItem.txtLevel"));
        Assert.Equal(92, Coin);
        // Levels 2, 3 and 4 cost 18 + 29 + 43: the coins pay three at once.
        game.Run("press ScoreManager ChangeLvUp");
        Assert.Equal("Lv +3", Text("HeroItem.txtButton"));
        Assert.Equal("90", Text("HeroItem.txtCost"));
        game.Run("press HeroItem LevelUp");
        // Level 2 plus three more levels makes 5, and 92 - 90 leaves 2 coins.
        Assert.Equal(5, HeroScripts.staticScripts.GetLevel);
        Assert.Equal(2, Coin);
        // The next level is not paid for: the button is gray and buys nothing.
        game.Run("wait 0.1");
        Assert.Equal("gray", Button("HeroItem"));
        game.Run("press HeroItem LevelUp");
        Assert.Equal(5, HeroScripts.staticScripts.GetLevel);
        game.Run("press HeroItem ShowDetail");
        Assert.Equal("Hero", Text("txtName"));
        Assert.Equal("5", Text("txtLv"));
        game.Run("quit");

        // A plain Start without Saved resumes from the prefs written while playing, so level 5
        // survives the restart.
        Start();
        Assert.Equal(5, HeroScripts.staticScripts.GetLevel);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MembersAreHiredInOrderLevelUpDigByThemselvesAndAreResumed()
    {
        // Tutorial 3 asks to open the menu (done here), then to hire.
        Saved(2, Common.KeyCoinStore, "700");
        Assert.Equal("Tap Hire. Members dig for you.", Text("txtTutorial"));
        // Only the next member in order is offered: member 2 costs 50, and member 3's row does not
        // exist until member 2 is hired.
        Assert.Equal("50", Text("MemberItem2.txtCost"));
        Assert.Null(GameObject.Find("MemberItem3"));
        game.Run("press MemberItem2 LevelUp");
        // Hiring closes tutorial 3's popup.
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Equal("500", Text("MemberItem3.txtCost"));
        game.Run("press MemberItem3 LevelUp");
        game.Run("wait 0.1");
        game.Run("press MemberItem2 LevelUp");
        Assert.Equal("2", Text("MemberItem2.txtLevel"));
        Assert.Equal("1", Text("MemberItem3.txtLevel"));
        // 700 - 50 (hire member 2) - 500 (hire member 3) - 50 (member 2 to level 2) leaves 100
        // coins.
        Assert.Equal(700 - 50 - 500 - 50, Coin);
        game.Run("press MemberItem2 ShowDetail");
        Assert.Equal("Miner Mia", Text("txtName"));
        game.Run("back");
        game.Run("press UIManager Hide");
        // With the menu hidden and no taps, ten seconds of play must still break blocks through
        // the hired members alone.
        int broken = BlocksBroken();
        game.Run("wait 10");
        Assert.True(BlocksBroken() > broken, "no block broken by the members");
        game.Run("quit");

        Start();
        // The hire list is saved as comma-separated member ids in hiring order.
        Assert.Equal("2,3", PlayerPrefs.GetString("Hire"));
        // lstMember[0] is the first hired, member 2.
        Assert.Equal(2, GameManager.staticScripts.lstMember[0].GetLevel);
        Assert.True(GameManager.staticScripts.lstItemMember[2].activeSelf);
        Assert.False(GameManager.staticScripts.lstItemMember[3].activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void BulkBuyingStopsAtTheEvolveLevelWhichPlaysTheEvolveEffectAndUnlocksAHeroSkill()
    {
        // The hero starts at level 5 with plenty of coins, yet bulk buying stops at 10, the evolve
        // level, with a pink "Evolve" button.
        Saved(3, "LvMember1", "5", Common.KeyCoinStore, "100000");
        game.Run("press ScoreManager ChangeLvUp");
        Assert.Equal("Evolve", Text("HeroItem.txtButton"));
        Assert.Equal("pink", Button("HeroItem"));
        game.Run("press HeroItem LevelUp");
        Assert.Equal(10, HeroScripts.staticScripts.GetLevel);
        // The evolve effect is active and plays its level-up animation.
        Assert.Equal("lvup-000", EffectEvolveMember.instance.ani.AnimationName);
        Assert.True(EffectEvolveMember.instance.gameObject.activeSelf);
        // A second press from level 10 goes on to 25, and the detail board then lists the hero
        // skill.
        game.Run("press HeroItem LevelUp");
        Assert.Equal(25, HeroScripts.staticScripts.GetLevel);
        game.Run("press HeroItem ShowDetail");
        Assert.Equal("Digs 4 times a second", Text("txtEffect1"));
    }

    [Fact]
    public void MemberSkillsRaiseTheDpsOfAllAndCutTheMembersCosts()
    {
        // Member 2's skill (all DPS +5%) and member 7's (member cost -2%) come at member level 5.
        Saved(3, "Hire", "2,3,4,5,6,7", "LvMember2", "4", "LvMember7", "4", Common.KeyCoinStore, "100000000");
        // The DPS values are read before the skill so they can be compared with 5% added and
        // floored afterwards.
        double hero = HeroScripts.staticScripts.GetDps, member3 = GameManager.staticScripts.lstMember[1].GetDps;
        Assert.Equal("500", Text("MemberItem3.txtCost"));
        game.Run("press MemberItem2 LevelUp");
        Assert.Equal("Cheer Lv 1", Text("MemberItem2.txtSkill"));
        // The float share is added and then floored, e.g. 100 DPS becomes 105 and 30 DPS becomes
        // floor(31.5) = 31.
        Assert.Equal(Math.Floor(hero + hero * 0.05f), HeroScripts.staticScripts.GetDps);
        Assert.Equal(Math.Floor(member3 + member3 * 0.05f), GameManager.staticScripts.lstMember[1].GetDps);
        game.Run("press MemberItem7 LevelUp");
        // Member 7's 2% cut lowers member 3's cost from 500 to 490.
        Assert.Equal("490", Text("MemberItem3.txtCost"));
    }
}
