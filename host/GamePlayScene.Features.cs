// gamePlay, features around the dig loop: hero skills, artifacts (list, draw, result, detail),
// achievements, ranking, gift posts, return, shop and ads, settings and rating, offline harvest,
// the evolve effect, and the tutorial. Each area keeps to its own method.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Host
{
    public partial class GamePlayScene
    {
        /// <summary>
        /// Kept across the area methods: later areas read post, video, ntp, rateGame and
        /// returnGame, and tutorial and tutorialPopup are handed to state.
        /// </summary>
        TutorialScripts tutorial;
        TutorialPopUpScript tutorialPopup;
        ReturnGameScripts returnGame;
        GameObject rateGame;
        PostScripts post;
        GetTimeNTP ntp;
        VideoAdManager video;

        /// <summary>
        /// The order is required. Return makes the Tapjoy object Shop reuses and the return button
        /// Misc labels. Post must precede Shop, which sets post.videoAds, and Shop makes the video
        /// manager Misc reads. Config and Misc make rateGame and ntp for Tutorial. Every area also
        /// needs Core's hero and field and Menu's ui and rows.
        /// </summary>
        void Features()
        {
            Skills();
            Artifacts();
            Achievements();
            Ranking();
            Post();
            Return();
            Shop();
            Config();
            Misc();
            Tutorial();
            Remaining();
        }

        void Skills()
        {
            // Core's Hero added SkillHeroManager to the hero, so this lookup succeeds only after
            // Core has run.
            var skills = hero.GetComponent<SkillHeroManager>();
            var bar = Kit.Obj("SkillBar", canvas);
            string[] names = { "Auto Dig", "Power Up", "Critical", "Multiple Dig" };
            // Values: taps per second, damage factor, extra critical chance, blocks per tap; MinValue is the "off" value.
            float[] min = { 0, 1, 0, 0 }, post = { 4, 2, 0.1f, 2 };
            // Ids 1 to 4 index the arrays at id - 1. For example, id 2 (Power Up) starts at
            // SkillValue 1 with ValueDefault 2, and id 3 (Critical) starts at 0 with 0.1.
            skills.lstSkill = Enumerable.Range(1, 4).Select(id =>
            {
                var s = Kit.New<SkillAutoDig>("Skill" + id, bar.transform);
                s.SkillId = id.ToString();
                s.SkillName = names[id - 1];
                // Each skill starts at its off value.
                s.MinValue = s.SkillValue = min[id - 1];
                s.ValueDefault = post[id - 1];
                s.EffectTime = 30;
                s.CooldownTime = 300;
                s.txtTime = Kit.New<TextMeshProUGUI>("txtTime" + id, s.transform);
                return s;
            }).ToList();
            skills.SkillPos = Kit.Obj("SkillPost", canvas, false);
            skills.txtSkillPost = Kit.New<TextMeshProUGUI>("txtSkillPost", skills.SkillPos.transform);
            skills.IconSkill = Kit.New<Image>("IconSkill", skills.SkillPos.transform);
            skills.EffectSkill = Kit.Obj("EffectSkill", world, false);
            skills.EffectSkill.Add<SkillHeroControl>().TimeShow = 2f;
        }

        void Artifacts()
        {
            var am = Kit.New<ArtifactManager>(managers);
            am.costDevSpecial = 50;
            // The manager and the list both hang off the menu's artifact panel, so Menu must have
            // run first.
            am.parentArtifact = ui.panelArtiface;
            // The list's rows are clones named ArtifactItem0 (the draw button: press ArtifactManager DevArtifact), ArtifactItem1, ...
            var list = Kit.New<ItemControllerLimited>("ArtifactList", ui.panelArtiface.transform);
            list.content = Kit.Obj("content", list.transform).transform;
            // Named prefixes the prefab's text objects with its name, so every clone inherits the
            // prefixed names.
            list.itemPrefab = Named(Prefab("ArtifactItem").Add<ArtifactItem>());
            am.itemController = list;
            am.pResult = Popup("ResultGaCha");
            var result = am.pResult.Add<ResultGaCha>();
            result.rankinfo = Kit.Obj("rankinfo", result.transform);  // a duplicate's ranks and rates, hidden for a new artifact
            result.rank1 = Kit.New<TextMeshProUGUI>("rank1", result.rankinfo.transform); result.rank2 = Kit.New<TextMeshProUGUI>("rank2", result.rankinfo.transform);
            result.rate1 = Kit.New<TextMeshProUGUI>("rate1", result.rankinfo.transform); result.rate2 = Kit.New<TextMeshProUGUI>("rate2", result.rankinfo.transform);
            // Named runs after the rank and rate texts are added. It reaches them even while
            // rankinfo is inactive, because it searches inactive children too.
            Named(result);
            am.detailArtiface = Popup("DetailArtifact");
            var detail = Named(am.detailArtiface.Add<DetailArtifact>());
            // The stars are added after Named, but they are plain objects rather than texts, so
            // naming would skip them anyway.
            detail.star = Enumerable.Range(1, 3).Select(i => Kit.Obj("star" + i, detail.transform)).ToArray();
            var dev = Popup("DevArtifact");
            am.devArtifact = dev.Add<DevScripts>();
            // The Spine animation sits on the same popup object as DevScripts. The four names pick
            // its tap and crack animations for a normal or a paid draw.
            am.devArtifact.devAnimation = dev.Add<SkeletonAnimation>();
            am.devArtifact.normalTap = "normal-tap"; am.devArtifact.paidTap = "paid-tap";
            am.devArtifact.normalCrack = "normal-crack"; am.devArtifact.paidCrack = "paid-crack";
        }

        void Achievements()
        {
            var am = Kit.New<AchivementManager>(managers);
            // In AchiveType order: item k holds achievement id k+1.
            am.lstAchivement = Enumerable.Range(1, 9).Select(id =>
            {
                var a = Kit.New<ItemAchivement>("Achivement" + id, ui.panelAchivement.transform);
                a.Id = id.ToString();
                // Stars gives each item its five-star stage display.
                a.stage = Stars(a.transform);
                a.BtGet = Kit.New<ChangeImgButton>("BtGet", a.transform).gameObject;
                // Naming each item keeps the nine items' same-named texts distinct. For example, a
                // text txtName in item 3 becomes Achivement3.txtName.
                return Named(a);
            }).ToList();
        }

        /// <summary>A row or popup whose texts show as "Owner.text" (several hold texts of the same names).</summary>
        static T Named<T>(T owner) where T : Component
        {
            // Only Text and TMP_Text present after Kit.Fill are renamed, inactive ones included;
            // Images and other Graphics keep their names. Calling this twice on one owner would
            // add the prefix again, giving names like Row.Row.txt.
            Kit.Fill(owner);
            foreach (var t in owner.GetComponentsInChildren<Graphic>(true))
                if (t is Text || t is TMP_Text) t.gameObject.name = owner.name + "." + t.gameObject.name;
            return owner;
        }

        void Ranking()
        {
            var r = Kit.New<RankingScripts>(canvas);
            r.pRanking = Popup("Ranking");
            r.pChangeName = Popup("ChangeName");
            r.txtName = Kit.New<InputField>("txtName", r.pChangeName.transform);
            r.pExplain = Popup("RankingExplain");
            r.scrollCurrent = Kit.Obj("scrollCurrent", r.pRanking);
            r.btGet = Kit.New<ChangeImgButton>("btGet", r.pRanking.transform).gameObject;
            // Ten rows are made under the current-ranking scroll.
            r.lstItem = Kit.Many<ItemRanking>("RankItem", r.scrollCurrent.transform, 10);
            // A row shows as "RankItemN.txtName: ..."; the player's row is marked by its img.
            foreach (var row in r.lstItem)
            {
                row.img = Kit.Label("img", row.transform, "(you)").gameObject;
                // Unlike Named, this loop renames only UI Text, not TMP_Text.
                foreach (var t in row.GetComponentsInChildren<Text>(true)) t.gameObject.name = row.name + "." + t.gameObject.name;
            }
            r.lbUpdating = Kit.Label("lbUpdating", r.pRanking.transform, "Updating...").gameObject;
            r.lbRankUp = Kit.Label("lbRankUp", r.pRanking.transform, "RANK UP").gameObject;
            // The league's texts sit in the panel; only the button that opens it is on the main screen.
            Kit.Fill(r);
            // Every direct child of the ranking object except BtRanking moves under pRanking.
            // Because worldPositionStays is false, each keeps its local position and scale.
            foreach (Transform t in r.transform) if (t.gameObject != r.BtRanking) t.SetParent(r.pRanking.transform, false);
        }

        void Post()
        {
            // Kept as a field: Shop gives it the video ads, and Tutorial points at its button and
            // board.
            var p = post = Kit.New<PostScripts>("Post", canvas);
            p.BtPost = Kit.Obj("BtPost", canvas, false);
            p.BoardNotify = Popup("BoardPost");
            p.txtNotify = Kit.Label("txtNotify", p.BoardNotify.transform);
            p.txtValue = Kit.New<TextMeshProUGUI>("txtValue", p.BoardNotify.transform);
            // Four post sprites, one per skill.
            p.lstSpriteSkill = Kit.Sprites("postSkill", 4);
        }

        void Return()
        {
            returnGame = Kit.New<ReturnGameScripts>(canvas);
            returnGame.bConfirmReturn = Popup("ConfirmReturn");
            returnGame.bShareReturn = Popup("ShareReturn");
            returnGame.txtBonusReturn = Kit.New<TextMeshProUGUI>("txtBonusReturn", returnGame.bConfirmReturn.transform);
            // The summary board: its texts, the icons' row, the background whose corners (pos, pos2) bound the capture.
            var board = returnGame.bShareReturn.transform;
            returnGame.txtStage = Kit.New<TextMeshProUGUI>("txtStage", board); returnGame.txtMaxstage = Kit.New<TextMeshProUGUI>("txtMaxstage", board);
            returnGame.txtDamge = Kit.New<TextMeshProUGUI>("txtDamge", board); returnGame.txtDPS = Kit.New<TextMeshProUGUI>("txtDPS", board);
            returnGame.item = Kit.Obj("item", board).transform;
            // img is built on a new RectTransform object and parented with worldPositionStays
            // false, so it keeps local coordinates inside the board.
            returnGame.img = new GameObject("img", typeof(RectTransform)).Add<Image>();
            returnGame.img.transform.SetParent(board, false);
            // pos at (-2, -2) and pos2 at (2, 2) mark a 4 by 4 square between them.
            returnGame.pos = Kit.Obj("pos", board).At(-2, -2).transform;
            returnGame.pos2 = Kit.Obj("pos2", board).At(2, 2).transform;
            returnGame.btOk = Kit.Obj("btOk", board); returnGame.btClose = Kit.Obj("btClose", board);
            returnGame.BtFb = Kit.Obj("BtFb", board); returnGame.BtTw = Kit.Obj("BtTw", board);
            returnGame.itemShare = Prefab("ItemShare");
            returnGame.itemShare.Add<Image>();
            returnGame.returnEffect = Kit.New<SkeletonAnimation>("returnEffect", world);
            // The Tapjoy object is created once here and reused by the shop.
            returnGame.tapjoyObject = Kit.New<TapjoyScripts>(managers);
            // The return button is stored on the field rather than on returnGame, and Misc labels
            // it later.
            field.BtReturnGame = Kit.Obj("BtReturnGame", canvas);
            state.pReturn1 = returnGame.bConfirmReturn;
            state.pReturn2 = returnGame.bShareReturn;
        }

        void Shop()
        {
            var s = Kit.New<ShopScripts>(ui.panelShop.transform);
            s.tapjoyObject = returnGame.tapjoyObject;
            // The four lists line up by index. For example, ruby_2 gives 550 for 4.99 with bonus
            // 10, and ruby_4 gives 2600 for 19.99 with bonus 30.
            s.lstId = new List<string> { "ruby_1", "ruby_2", "ruby_3", "ruby_4" };
            s.lstValueGet = new List<int> { 100, 550, 1200, 2600 };
            s.lstCost = new List<float> { 0.99f, 4.99f, 9.99f, 19.99f };
            s.lstBonus = new List<int> { 0, 10, 20, 30 };
            s.lstIcon = Kit.Sprites("shopIcon", 4);
            // One shop row is made per product id.
            s.lstItemShop = Kit.Many<ItemShop>("ItemShop", s.transform, 4);
            Kit.New<AdmobManager>(managers);
            video = Kit.New<VideoAdManager>(managers);
            // Post gets the same video ad manager that Misc later gives the harvest.
            post.videoAds = video;
            Kit.New<ShareControl>(managers);
        }

        void Config()
        {
            var c = Kit.New<ConfigScripts>(ui.panelConfig.transform);
            rateGame = Popup("RateGame");
            var rate = rateGame.Add<RateGameScripts>();
            rate.BtRate = Kit.Obj("BtRate", rateGame);
            rate.BtRate.Add<Button>();
            rate.txtSendEmail = Kit.New<InputField>("txtSendEmail", rateGame.transform);
            // Stars returns the GameObject, so the StarScripts component is fetched back for the
            // rate popup.
            rate.star = Stars(rateGame.transform).GetComponent<StarScripts>();
            c.pRateGame = rateGame;
            // The config panel and the field share one rate popup, which Tutorial also reads.
            field.pRateGame = rateGame;
            c.pAuthor = Popup("Author");
            c.pAuthor.Add<AuthorScripts>();
            Text(Kit.Label("txtAuthor", c.pAuthor.transform), 2020);
            Kit.New<Image>("Logo", c.pAuthor.transform).gameObject.Add<ChangeLogo>();  // the title by language
            c.pLanguage = Popup("Language");
            Text(Kit.Label("txtLanguage", c.pLanguage.transform), 2018);
            // ChangeLang.ChangeLanguage(int) is the language buttons' call: press Language ChangeLanguage 4
            c.pLanguage.Add<ChangeLang>();
        }

        void Misc()
        {
            ntp = Kit.New<GetTimeNTP>(managers);
            ntp.BtHarvest = Kit.Obj("BtHarvest", canvas, false);
            // Harvest uses the video ad manager made in Shop.
            ntp.videoads = video;
            var evolve = Kit.New<EffectEvolveMember>("EffectEvolveMember", world);
            evolve.gameObject.Add<SkeletonAnimation>();
            evolve.gameObject.Add<TimeLifeSpine>().TimeLife = 2f;  // the evolve / hire effect hides itself
            Text(Kit.Label("txtHarvest", ntp.BtHarvest.transform), 2009);
            // This label goes on the return button made in Return.
            Text(Kit.Label("txtReturn", field.BtReturnGame.transform), 2008);
        }

        void Tutorial()
        {
            var popup = Kit.Obj("Tutorial", canvas, false);
            tutorialPopup = popup.Add<TutorialPopUpScript>();
            tutorialPopup.uiManager = ui;
            tutorialPopup.pMenu = ui.panel;
            tutorialPopup.pRateGame = rateGame;
            tutorialPopup.pTutorial1 = Kit.Obj("pTutorial1", popup);
            tutorialPopup.txt = Kit.Label("txtTutorial", tutorialPopup.pTutorial1.transform);
            tutorialPopup.tapIcon = Kit.Obj("TapIcon", canvas, false);
            // Each tuple is (text id, tap icon). The text ids run from 1001 to 1011 across the
            // steps.
            tutorialPopup.tutorial1 = Steps((1001, true));
            tutorialPopup.tutorial2 = Steps((1002, true), (1003, true));
            tutorialPopup.tutorial3 = Steps((1004, true), (1005, true));
            tutorialPopup.tutorial4 = Steps((1006, true), (0, true));  // the post button, then the opened board
            tutorialPopup.tutorial5 = Steps((1007, true));
            // The false steps (1008, 1009, 1011) show over a popup background without the tap
            // icon.
            tutorialPopup.tutorial7 = Steps((1008, false));
            tutorialPopup.tutorial82 = Steps((1009, false));
            tutorialPopup.tutorial9 = Steps((1010, true));
            tutorialPopup.tutorial92 = Steps((1011, false));

            tutorial = Kit.New<TutorialScripts>(managers);
            tutorial.pTutorial = popup;
            tutorial.PopUpTutorial = tutorialPopup;
            tutorial.uimanager = ui;
            tutorial.TapIcon = tutorialPopup.tapIcon;
            tutorial.BtMenu = ui.BtMenu;
            tutorial.Menu = ui.panel;
            // These rows come from Character. memberRows[0] is MemberItem2, the first member, so
            // its level-up button doubles as the hire button.
            tutorial.BtLvUp = heroRow.BtLvUp.gameObject;
            tutorial.BtHire = memberRows[0].BtLvUp.gameObject;
            tutorial.member2 = memberRows[0];
            tutorial.ScrollMain = heroRow.transform.parent.gameObject;
            tutorial.BtPost = post.BtPost;
            tutorial.pPost = post.BoardNotify;
            tutorial.BtHarvest = ntp.BtHarvest;
            tutorial.BtReturn = field.BtReturnGame;
            // The back-key state gets the tutorial popup and its script.
            state.pTutorial = popup;
            state.tutorial = tutorialPopup;
        }

        /// <summary>The FPS counter, and the character list's scroll (on while the panel shows) with its rows.</summary>
        void Remaining()
        {
            var fps = Kit.New<FpsCount>("Fps", canvas);
            fps.txt = Kit.Label("txtFps", fps.transform);
            // This is ScrollMain, the parent Character gave the rows.
            var scroll = heroRow.transform.parent.gameObject;
            scroll.Add<ScrollRect>();
            scroll.Add<ScrollControl>();
            // Prepend puts the hero row first, so all seven rows get ItemScrollControl.
            foreach (var row in memberRows.Prepend(heroRow)) row.gameObject.Add<ItemScrollControl>();
        }

        /// <summary>Five stars (StarScripts) shown as a rating or an achievement stage.</summary>
        static GameObject Stars(Transform parent)
        {
            var star = Kit.New<StarScripts>("stars", parent);
            // The images star1 to star5 are listed in order.
            star.lstStar = Enumerable.Range(1, 5).Select(i => Kit.New<Image>("star" + i, star.transform)).ToList();
            return star.gameObject;
        }

        static StepTutorial[] Steps(params (int id, bool tapIcon)[] steps)
        {
            // tapIcon true sets ShowTapIcon and BgButton; false sets only BgPopup. For example,
            // (1008, false) gives IdText 1008 with no tap icon and BgPopup true.
            return steps.Select(s => new StepTutorial { IdText = s.id, ShowTapIcon = s.tapIcon, BgButton = s.tapIcon, BgPopup = !s.tapIcon }).ToArray();
        }

        /// <summary>References across areas, set once every area is built.</summary>
        void Wire()
        {
            // The hero gets every popup collected while the areas were built.
            hero.lstPopup = popups.ToList();
            // The popups that pause the game until their own buttons close them keep the back key.
            var paused = popups.Where(p => new[] { "ResultGaCha", "DevArtifact", "RateGame", "BoardPost" }.Contains(p.name)).ToList();
            state.lst1 = paused;
            // Every other popup, plus the menu panel, goes in lst, so no popup is in both lists.
            state.lst = popups.Except(paused).Concat(new[] { ui.panel }).ToList();
        }
    }
}
