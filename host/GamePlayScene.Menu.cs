// gamePlay, menu: the UI manager with the menu panel, its five tabs and their panels, the back key
// (GameState), the alert, the character panel rows (MemberItem) of the hero and the six members,
// the members (PartyMember) and the hero / member detail popups.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public partial class GamePlayScene
    {
        UIManager ui;
        GameState state;

        /// <summary>
        /// Menu needs Core's gameManager for the alert. It builds ui and state, which Character and
        /// every feature area read, so it runs between them.
        /// </summary>
        void Menu()
        {
            ui = Kit.New<UIManager>(canvas);
            ui.BtMenu = Kit.Obj("BtMenu", canvas);
            ui.BtMenu.Add<Animator>();
            ui.panel = Kit.Obj("Menu", canvas);
            ui.topMenu = Kit.New<TopMenuScripts>("TopMenu", ui.panel.transform);
            // Titles and tabs share the ids 2001 to 2005, so each tab's label matches its title.
            ui.topMenu.titleCharacter = Title(2001); ui.topMenu.titleDev = Title(2002); ui.topMenu.titleShop = Title(2003);
            ui.topMenu.titleAchiv = Title(2004); ui.topMenu.titleConfig = Title(2005);
            // The five panels are children of the menu panel, in TopMenuType order.
            ui.panelCharacter = Kit.Obj("PanelCharacter", ui.panel);
            ui.panelArtiface = Kit.Obj("PanelArtifact", ui.panel);
            ui.panelShop = Kit.Obj("PanelShop", ui.panel);
            ui.panelAchivement = Kit.Obj("PanelAchivement", ui.panel);
            ui.panelConfig = Kit.Obj("PanelConfig", ui.panel);
            ui.BtCharacter = Tab("BtCharacter", 2001);
            ui.BtDev = Tab("BtDev", 2002);
            ui.BtShop = Tab("BtShop", 2003);
            ui.BtAchivement = Tab("BtAchivement", 2004);
            ui.BtOption = Tab("BtOption", 2005);

            // GameState gets the whole canvas as pMain, a PopUps holder and the menu. Features
            // adds the return popups, the tutorial and the popup lists later.
            state = Kit.New<GameState>(managers);
            state.pMain = canvas.gameObject;
            state.pPopUp = Kit.Obj("PopUps", canvas);
            state.Loading = Kit.Obj("LoadingOverlay", canvas, false);
            state.PMenu = ui.panel;

            var alert = Popup("Alert");
            alert.Add<AlertScripts>().txt = Kit.Label("txtAlert", alert.transform);
            gameManager.Alert = alert;
        }

        /// <summary>A top title of the menu: the tab's name from commonText.</summary>
        GameObject Title(int textId) { return Text(Kit.Label("title", ui.topMenu.transform), textId).gameObject; }
        GameObject Tab(string name, int textId)
        {
            // Each tab is a child of the menu panel with a localized label named after it. For
            // example, BtShop gets BtShopLabel with id 2003.
            var bt = Kit.Obj(name, ui.panel);
            bt.Add<ChangeImageBt>();
            Text(Kit.Label(name + "Label", bt.transform), textId);
            return bt;
        }
        /// <summary>A label whose text comes from commonText by id (ChangeText), as the scene's labels do.</summary>
        static Text Text(Text label, int id)
        {
            // The id is stored as text, so 2001 becomes "2001".
            label.gameObject.Add<ChangeText>().ID = id.ToString();
            return label;
        }

        MemberItem heroRow;
        List<MemberItem> memberRows;

        void Character()
        {
            // ScrollMain under the character panel holds the hero row and the six member rows.
            var scroll = Kit.Obj("ScrollMain", ui.panelCharacter);
            heroRow = Row("HeroItem", scroll.transform);
            hero.memberItem = heroRow;
            // Range(2, 6) gives ids 2 to 7, making rows MemberItem2 to MemberItem7.
            memberRows = Enumerable.Range(2, 6).Select(id => Row("MemberItem" + id, scroll.transform)).ToList();

            var members = Kit.Obj("Members", world);
            gameManager.lstMember = new List<PartyMember>();
            for (int i = 0; i < 6; i++)
            {
                // Member i + 2 is paired with row i, so Member2 uses MemberItem2.
                var m = Kit.New<PartyMember>("Member" + (i + 2), members.transform, false);
                // Members stand in a line at y 3.5, 0.8 apart: i 0 is at x -2 and i 5 at x 2.
                m.gameObject.At(-2f + 0.8f * i, 3.5f);
                m.MemberId = (i + 2).ToString();
                m.memberItem = memberRows[i];
                m.gameObject.Add<SpriteRenderer>();
                var ani = m.gameObject.Add<AniPartyMember>();
                ani.lstSprite = Kit.Sprites("member" + m.MemberId + "_", 4);
                ani.timePlayAni = 1f;
                ani.timeFrame = 0.1f;
                // Sprites are named by id, giving detail_3, lock_3 and icon_3 for Member3.
                m.IconDetail = new Sprite { name = "detail_" + m.MemberId };
                m.IconLock = new Sprite { name = "lock_" + m.MemberId };
                m.IconOfMember = new Sprite { name = "icon_" + m.MemberId };
                gameManager.lstMember.Add(m);
            }
            // lstItemMember holds the rows' objects in the same order as lstMember.
            gameManager.lstItemMember = memberRows.Select(r => r.gameObject).ToList();

            var detailHero = Popup("DetailHero").Add<DetailHero>();
            // There are four gray and four colored skill sprites, with four icons and four effect
            // texts, one set per skill.
            detailHero.spriteGray = Kit.Sprites("skillGray", 4).ToArray();
            detailHero.spriteSkill = Kit.Sprites("skill", 4).ToArray();
            detailHero.iconSkill = Enumerable.Range(1, 4).Select(i => Kit.New<Image>("iconSkill" + i, detailHero.transform)).ToArray();
            detailHero.txtEffect = Enumerable.Range(1, 4).Select(i => Kit.Label("txtEffect" + i, detailHero.transform)).ToArray();
            hero.detailHero = detailHero;
            gameManager.detailMember = Popup("DetailMember");
            gameManager.detailMember.Add<DetailMember>();
        }

        /// <summary>A row of the character panel: icon, name, level, damage, skill, and the level-up
        /// button (its label and cost) that calls the owner's LevelUp; the icon shows the detail.</summary>
        MemberItem Row(string name, Transform parent)
        {
            var row = Kit.New<MemberItem>(name, parent);
            row.ImgIcon = Kit.New<Image>("ImgIcon", row.transform).gameObject;
            row.BtLvUp = Kit.New<ChangeImgButton>("BtLvUp", row.transform);
            row.txtButton = Kit.New<TMPro.TextMeshProUGUI>("txtButton", row.BtLvUp.transform);
            row.txtCost = Kit.New<TMPro.TextMeshProUGUI>("txtCost", row.BtLvUp.transform);
            // The txDps1 field holds the text object named txtDpsUp.
            row.txDps1 = Kit.New<TMPro.TextMeshProUGUI>("txtDpsUp", row.BtLvUp.transform);
            row.coin = Kit.Obj("coin", row.BtLvUp.transform);
            return row;
        }
    }
}
