// Return, shop, ads and sharing, settings, menu, back key and tutorial through the
// host's own scenes, driven as a player would, and the rules they rest on.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test prepares a save at a chosen depth and drives the return, menu, back key, settings,
/// shop and share flows through the scene.
/// </summary>
public class ReturnShopConfigTests : PlayTest
{
    /// <summary>A player saved at the given depth, past the tutorials before the return one.</summary>
    string StartAt(int deep, params (string key, string value)[] saved)
    {
        PlayerPrefs.SetInt("deep", deep);
        // Each listed id becomes a Tutorial<id> key set to 1.
        foreach (var t in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "82" }) PlayerPrefs.SetInt("Tutorial" + t, 1);
        // Extra prefs are written as strings, numbers included, e.g. ("coin", "5000").
        foreach (var s in saved) PlayerPrefs.SetString(s.key, s.value);
        PlayerPrefs.Save();
        // Returns the first screen dump from Start.
        return Start();
    }
    /// <summary>
    /// An object counts as active when Find returns it, so a hidden one counts as absent.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void ReturnFromTheReturnStageShowsTheBoardResetsAndDropsTheBonusAsIron()
    {
        // At depth 100 the bonus is floor((25 / 15) ^ 1.7) = floor(2.38) = 2.
        string screen = StartAt(100, ("coin", "5000"), ("iron", "3"), ("ruby", "7"), ("LvMember1", "9"), ("Hire", "2"));
        Assert.Equal("txtReturn: Return", Line(screen, "txtReturn"));
        game.Run("press ReturnGameScripts ReturnGame");
        Assert.Equal("txtBonusReturn: 2", Line(game.Run("show"), "txtBonusReturn"));
        game.Run("press ReturnGameScripts ConfirmReturn");
        // The OK button is hidden at first and shown within 0.2 s.
        Assert.False(Active("btOk"));
        game.Run("wait 0.2");
        screen = game.Run("show");
        Assert.True(Active("btOk"));
        Assert.Equal("txtStage: 100", Line(screen, "txtStage"));
        Assert.Equal("txtMaxstage: 100", Line(screen, "txtMaxstage"));
        Assert.Equal(2, GameObject.Find("item").transform.childCount);  // the icons of the hero and member 2
        // Reads the private "tex" field by reflection to check that the screenshot matches the
        // size of the area its pixels were read from.
        var shot = (Texture2D)typeof(ReturnGameScripts).GetField("tex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ReturnGameScripts.staticScripts);
        Assert.Equal((shot.width, shot.height), ((int)shot.readPixelsSource.width, (int)shot.readPixelsSource.height));

        // Confirming resets depth, coins, hero level and hires, and records the return.
        game.Run("press ReturnGameScripts OnReturnGame");
        game.Run("wait 2");
        Assert.Equal(0, Field.StageNumber);
        Assert.Equal(0, ScoreManager.staticScripts.Coin);
        Assert.Equal(1, HeroScripts.staticScripts.GetLevel);
        Assert.Empty(GameManager.staticScripts.lstHire);
        Assert.Equal(1, PlayerPrefs.GetInt("ReturnGame"));
        // Passing the return tutorial lets the dropped iron land and be collected within 15 s:
        // iron goes from 3 to 5 while rubies stay at 7.
        NextTutorial();
        game.Run("wait 15");
        Assert.Equal(3 + 2, ScoreManager.staticScripts.Iron);
        Assert.Equal(7, ScoreManager.staticScripts.Ruby);
        // After the reset to depth 0, the return button is hidden.
        Assert.False(Active("BtReturnGame"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AMemberAtTheMaxLevelIsLockedByAReturnAndCanBeHiredAgain()
    {
        StartAt(100, ("Hire", "2"), ("LvMember2", "5000"));
        // Member 2 is at level 5000. After the return it leaves the hire list, and hiring it again
        // costs 50 of the 100 coins and puts it back.
        game.Run("press GameManager ReturnGame 0");
        game.Run("wait 1");
        // The 100 coins are set directly rather than dug.
        ScoreManager.staticScripts.UpdateCoin(100);
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.5");
        game.Run("press MemberItem2 LevelUp");
        Assert.Equal(new[] { GameManager.staticScripts.lstMember[0] }, GameManager.staticScripts.lstHire);
        Assert.Equal(50, ScoreManager.staticScripts.Coin);
    }

    [Fact]
    public void TheReturnBonusGrowsWithTheStageAndFifteenOrMoreDropsAsFifteenPiecesOfIron()
    {
        StartAt(250);
        game.Run("press ReturnGameScripts ReturnGame");
        Assert.Equal("txtBonusReturn: 65", Line(game.Run("show"), "txtBonusReturn"));  // floor(((250 - 75) / 15) ^ 1.7)
        game.Run("press ReturnGameScripts ConfirmReturn");
        game.Run("press ReturnGameScripts OnReturnGame");
        game.Run("wait 2.5");
        // 65 iron is more than fifteen, so it drops as fifteen non-ruby pieces that add up to 65
        // once collected.
        Assert.Equal(15, Object.FindObjectsOfType<RubyScripts>().Count(r => !r.IsRuby));
        NextTutorial();
        game.Run("wait 15");
        Assert.Equal(65, ScoreManager.staticScripts.Iron);
    }

    [Fact]
    public void TheMenuOpensOnTheCharacterTabSwitchesTabsAndTheBackKeyClosesIt()
    {
        StartAt(0, ("ruby", "50"));
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.4");
        // The menu opens on the character panel. The shop tab then replaces that panel and its
        // title.
        Assert.True(Active("PanelCharacter"));
        Assert.Equal("title: Character", Line(game.Run("show"), "title"));
        game.Run("press UIManager ShowShop");
        game.Run("wait 0.1");
        Assert.True(Active("PanelShop"));
        Assert.False(Active("PanelCharacter"));
        Assert.Equal("title: Shop", Line(game.Run("show"), "title"));
        game.Run("press UIManager Hide");
        Assert.False(Active("Menu"));
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.4");
        // The popups that pause the game keep the back key until their own buttons close them.
        game.Run("press UIManager ShowArtifact");
        // While the artifact board is open, back does nothing. A tap and 2 s lead to the gacha
        // result, which also ignores back until CloseResult.
        game.Run("press ArtifactManager DevArtifact");
        game.Run("back");
        Assert.True(Active("DevArtifact"));
        game.Run("tap 360 500");
        game.Run("wait 2");
        game.Run("back");
        Assert.True(Active("ResultGaCha"));
        game.Run("press ResultGaCha CloseResult");
        NextTutorial();
        // With the popups closed and the tutorial passed, back closes the menu without quitting,
        // and digging goes on.
        game.Run("back");
        Assert.False(Active("Menu"));
        Assert.False(game.Quit);
        Dig(1);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheFirstTutorialStepsShowTheirTextsAdvanceWithProgressAndAreSaved()
    {
        string screen = Start();
        // A new save starts on tutorial 1 with its tap icon shown.
        Assert.Equal("txtTutorial: Tap the blocks to dig!", Line(screen, "txtTutorial"));
        Assert.True(Active("TapIcon"));
        game.Run("back");  // an open tutorial keeps the back key
        Assert.True(Active("Tutorial"));
        // A tap closes tutorial 1 and saves it.
        game.Run("tap 360 500");
        Assert.False(Active("Tutorial"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial1"));
        // Taps every 0.2 s, up to 300 times (60 s of game time), until enough coins bring up the
        // next tutorial.
        for (int i = 0; i < 300 && !Active("Tutorial"); i++) { game.Run("tap 360 500"); game.Run("wait 0.2"); }
        Assert.Equal("txtTutorial: You have enough coins. Open the menu.", Line(game.Run("show"), "txtTutorial"));
        Assert.True(Active("TapIcon"));
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.4");
        // Opening the menu moves on to the level-up step. One level-up then closes it and saves
        // Tutorial2.
        Assert.Equal("txtTutorial: Tap Level Up to make the hero stronger.", Line(game.Run("show"), "txtTutorial"));
        game.Run("press HeroItem LevelUp");
        Assert.False(Active("Tutorial"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial2"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void BackKeyClosesTheReturnBoardsFirstThenTheMenuAndQuitsWhenNothingIsOpen()
    {
        StartAt(100);
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.4");
        game.Run("press ReturnGameScripts ReturnGame");
        // Back closes the confirm board first, then the share board, then the menu, and quits the
        // game once nothing is left open.
        game.Run("back");
        Assert.False(Active("ConfirmReturn"));
        Assert.True(Active("Menu"));
        game.Run("press ReturnGameScripts ConfirmReturn");
        game.Run("back");
        Assert.False(Active("ShareReturn"));
        Assert.True(Active("Menu"));
        game.Run("back");
        Assert.False(Active("Menu"));
        Assert.False(game.Quit);
        game.Run("back");
        Assert.True(game.Quit);
    }

    /// <summary>
    /// Opens the menu, then its option panel, waiting for each to show.
    /// </summary>
    void ShowOptions()
    {
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.4");
        game.Run("press UIManager ShowOption");
        game.Run("wait 0.1");
    }

    [Fact]
    public void SettingsChangeVolumeLanguageAndNotificationsAndShowTheCredits()
    {
        // The saved artifact gives the artifact list a row to check at the end.
        StartAt(0, ("Artifact", "#1,1,1"));
        ShowOptions();
        // Music starts at Medium. One press each steps music and sound to Low, and sound is saved
        // as 0.25.
        Assert.Equal("txtBtBGMChange: Medium", Line(game.Run("show"), "txtBtBGMChange"));
        game.Run("press ConfigScripts ChangeBgVolum");
        game.Run("press ConfigScripts ChangeSoundVolume");
        string screen = game.Run("show");
        Assert.Equal("txtBtBGMChange: Low", Line(screen, "txtBtBGMChange"));
        Assert.Equal("txtBtSoundChange: Low", Line(screen, "txtBtSoundChange"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundVolume"));

        game.Run("press ConfigScripts ChangeLanguage");
        // Language 3 marks the texts with " (ja)" and is saved under "Language".
        game.Run("press Language ChangeLanguage 3");
        screen = game.Run("show");
        Assert.Equal("title: Settings (ja)", Line(screen, "title"));
        Assert.Equal("txtBtBGMChange: Low (ja)", Line(screen, "txtBtBGMChange"));
        Assert.Equal(3, PlayerPrefs.GetInt("Language"));

        // The first press turns notifications off, with none scheduled and the pref at 0. The
        // second turns them on and schedules three.
        game.Run("press ConfigScripts TurnOnNotification");
        Assert.Empty(UM_NotificationController.instance.notifications);
        Assert.Equal(0, PlayerPrefs.GetInt("OnNotification"));
        game.Run("press ConfigScripts TurnOnNotification");
        Assert.Equal(3, UM_NotificationController.instance.notifications.Count);

        game.Run("press ConfigScripts ShowAuthor");
        Assert.Equal("txtAuthor: Credits (ja)", Line(game.Run("show"), "txtAuthor"));
        // The credits logo uses "titleJp" in this language.
        Assert.Equal("titleJp", GameObject.Find("Logo").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Object.Destroy(GameObject.Find("Logo"));  // as with its scene: later changes go on without it
        game.Run("press Author Hide");
        Assert.False(Active("Author"));
        game.Run("press ConfigScripts ChangeLanguage");
        // A second change after the logo is gone must raise no error.
        game.Run("press Language ChangeLanguage 3");
        // The artifact list, first opened after the change, shows the new language.
        game.Run("press UIManager ShowArtifact");
        Assert.EndsWith(" (ja)", Line(game.Run("show"), "ArtifactItem.txtName"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MusicVolumeStepsToOffThenBackToHighAndIsKeptAcrossARestart()
    {
        StartAt(0);
        ShowOptions();
        // Select is lazy, so the presses run only when Assert.Equal enumerates labels, each one
        // followed by its own show. The music steps Low, Off, then wraps to High.
        var labels = Enumerable.Range(0, 3).Select(i => Line(game.Run("press ConfigScripts ChangeBgVolum") + game.Run("show"), "txtBtBGMChange"));
        Assert.Equal(new[] { "txtBtBGMChange: Low", "txtBtBGMChange: Off", "txtBtBGMChange: High" }, labels);
        game.Run("quit");
        // High is kept across the restart.
        Start();
        ShowOptions();
        Assert.Equal("txtBtBGMChange: High", Line(game.Run("show"), "txtBtBGMChange"));
    }

    [Fact]
    public void APurchaseFailsUnlessApprovedTheOfferWallEarnsNothingAndASharedPostOffersItsReward()
    {
        StartAt(0, ("ruby", "7"));
        game.Run("press UIManager ShowMenu");
        game.Run("wait 0.4");
        game.Run("press UIManager ShowShop");
        game.Run("press ItemShop0 BuyRuby");  // in the frame the shop opens: its rows have started, billing still connects
        Assert.Empty(Engine.errors);
        game.Run("wait 0.1");
        // Once billing has connected, the row shows its price.
        Assert.Equal("txtCost: $0.99", Line(game.Run("show"), "txtCost"));
        // Without approval the buy fails with an alert and the rubies are unchanged. The alert
        // hides within 2 s.
        game.Run("press ItemShop0 BuyRuby");
        Assert.Equal("txtAlert: buy fail ", Line(game.Run("show"), "txtAlert"));
        Assert.Equal(7, ScoreManager.staticScripts.Ruby);
        game.Run("wait 2");
        Assert.False(Active("Alert"));
        // Approving the next purchase lets ItemShop1's buy add 550 rubies.
        UM_InAppPurchaseManager.TestApproveNextPurchase();
        game.Run("press ItemShop1 BuyRuby");
        Assert.Equal("txtAlert: buy success, you get 550 ruby", Line(game.Run("show"), "txtAlert"));
        Assert.Equal(7 + 550, ScoreManager.staticScripts.Ruby);

        game.Run("press ShopScripts ShowOfferWall");
        // After 4 s the balance key exists, but the rubies are unchanged.
        game.Run("wait 4");
        Assert.True(PlayerPrefs.HasKey("TotalCoinGet"));  // Tapjoy connected and gave its balance
        Assert.Equal(7 + 550, ScoreManager.staticScripts.Ruby);
        game.Run("press UIManager Hide");

        // The Facebook share shows the notify board and the get button at once, without the
        // loading overlay.
        game.Run("press Post ShareFb");
        game.Run("wait 0.1");
        Assert.True(PostScripts.staticScripts.BoardNotify.activeSelf);
        Assert.True(PostScripts.staticScripts.BtGet.activeSelf);
        Assert.False(Active("LoadingOverlay"));
        // The Android Twitter share reports when the game comes back.
        game.Run("press Post ShareTwitter");
        game.Run("wait 0.1");
        Assert.True(Active("LoadingOverlay"));
        // Pausing and resuming send the game away and bring it back, after which the notify board
        // shows and the overlay is gone.
        game.Run("pause");
        game.Run("resume");
        game.Run("wait 1");
        Assert.True(PostScripts.staticScripts.BoardNotify.activeSelf);
        Assert.False(Active("LoadingOverlay"));
        Assert.Empty(Engine.errors);
    }
}
