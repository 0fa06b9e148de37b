// gamePlay, core: camera, events, language, sound, background, the block field (CreateBox and its
// Block prefab), the hero, the coin / ruby / iron pools and the effect pools, the score.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Host
{
    public partial class GamePlayScene
    {
        /// <summary>
        /// Kept as fields because later builders read them: Menu needs gameManager, Character needs
        /// hero and gameManager, and the feature areas use hero and field. Core therefore has to
        /// run before those.
        /// </summary>
        GameManager gameManager;
        HeroScripts hero;
        ScoreManager score;
        CreateBox field;

        void Core()
        {
            var cam = Kit.New<Camera>("Main Camera", world);
            cam.tag = "MainCamera";
            cam.orthographic = true;
            cam.orthographicSize = 5f;  // 10 units high, 5.6 wide: the 5.2-wide field fits
            // At z -10 the camera sits in front of anything placed at z 0, such as the field at
            // (0, 1, 0).
            cam.transform.position = new Vector3(0, 0, -10);

            Kit.New<EventManager>(managers);
            Kit.New<ChangeLang>(managers);
            var sound = Kit.New<SoundScripts>(managers);
            sound.gameObject.Add<AudioSource>();
            // Each list holds clips named by prefix and index. For example, the four skill clips
            // are skill0 to skill3.
            sound.lstDig = Clips("dig", 1); sound.lstSkill = Clips("skill", 4); sound.lstMemberDig = Clips("memberDig", 1);
            Kit.New<BgMusic>(managers).gameObject.Add<AudioSource>();

            var bg = Kit.New<ScrollBackground>("Background", world);
            bg.bg1 = Kit.New<SpriteRenderer>("bg1", bg.transform).gameObject;
            bg.bg2 = Kit.Obj("bg2", bg.transform).At(0, -12);
            bg.bg2.Add<SpriteRenderer>();
            bg.lstSprite = Kit.Sprites("bg_", 3);

            gameManager = Kit.New<GameManager>(managers);
            // GameLeft and GameRight at x -2.5 and 2.5 bracket the five 1-unit columns (ColNum 5).
            // posTop and posBot at y 4.5 and -4.5 sit half a unit inside the camera's edges.
            gameManager.GameLeft = Kit.Obj("GameLeft", world).At(-2.5f, 0).transform;
            gameManager.GameRight = Kit.Obj("GameRight", world).At(2.5f, 0).transform;
            gameManager.posTop = Kit.Obj("posTop", world).At(0, 4.5f).transform;
            gameManager.posBot = Kit.Obj("posBot", world).At(0, -4.5f).transform;

            score = Kit.New<ScoreManager>(canvas);
            score.bIron = Kit.Obj("bIron", score.transform); score.bIron.Add<Animator>();
            score.bRuby = Kit.Obj("bRuby", score.transform); score.bRuby.Add<Animator>();
            // Each icon is a child of its Animator holder (bIron, bRuby) and sits near the top of
            // the view, at y 4.6 and 4.2.
            score.IconIron = Kit.Obj("IconIron", score.bIron).At(2, 4.6f);
            score.IconRuby = Kit.Obj("IconRuby", score.bRuby).At(2, 4.2f);
            score.TimeShow = 3f;

            // The field: LayerNum rows of ColNum blocks below CreateBox, one boss block for every tenth stage.
            field = Kit.New<CreateBox>("CreateBox", world);
            // The field sits one unit above the camera's centre. Its 6 rows of 5 columns give 30
            // normal blocks.
            field.transform.position = new Vector3(0, 1, 0);
            field.ColNum = 5;
            field.LayerNum = 6;
            field.startStageReturn = 100;
            field.Block = Prefab("Block");
            // Block sets up the prefab in place, so its return value is dropped here: field.Block
            // already refers to the same GameObject.
            Block(field.Block, false);
            // The boss block is built on a plain object in the world rather than on a Prefab, and
            // it gets the wide collider.
            field.blockBoss = Block(Kit.Obj("BlockBoss", world), true);

            // Hero sets field.Player and gameManager.hero, so it must follow their creation above.
            Hero();
            Pools();
        }

        /// <summary>
        /// Makes n clips named name plus index; n of 0 gives an empty list.
        /// </summary>
        static System.Collections.Generic.List<AudioClip> Clips(string name, int n)
        {
            return Enumerable.Range(0, n).Select(i => new AudioClip { name = name + i }).ToList();
        }

        /// <summary>A block: its sprite (with the "Block"-tagged collider coins land on), crack sprite, hp text and gauge.</summary>
        BlockScripts Block(GameObject go, bool boss)
        {
            // Every part is a child of go: GoBlock with the tagged collider, GoDestroy for the
            // crack sprite, the hp TextMesh and the Spine gauge.
            var b = go.Add<BlockScripts>();
            b.GoBlock = Kit.Obj("GoBlock", go);
            b.GoBlock.Add<SpriteRenderer>();
            b.GoBlock.tag = "Block";
            // A boss collider is 5.2 wide, the whole field, while a normal one is 1 wide, one
            // column. Both are 0.96 high.
            b.GoBlock.Add<BoxCollider2D>().size = new Vector2(boss ? 5.2f : 1f, 0.96f);
            b.GoDestroy = Kit.Obj("GoDestroy", go);
            b.GoDestroy.Add<SpriteRenderer>();
            b.txt = Kit.Obj("hp", go).Add<TextMesh>();
            b.spineHp = Kit.New<SpineGauge>("spineHp", go.transform);
            b.spineHp.fillAnimationName = "fill";
            b.TimeShowAttack = 0.1f;
            // The five block styles get 22 sprites each and five crack sets of 3 sprites each. The
            // boss gets 5 block sprites and 3 crack sprites.
            b.lstBlock1 = Kit.Sprites("block1_", 22); b.lstBlock2 = Kit.Sprites("block2_", 22); b.lstBlock3 = Kit.Sprites("block3_", 22);
            b.lstBlock4 = Kit.Sprites("block4_", 22); b.lstBlock5 = Kit.Sprites("block5_", 22);
            b.lstSpriteDestroy1 = Kit.Sprites("crack1_", 3); b.lstSpriteDestroy2 = Kit.Sprites("crack2_", 3); b.lstSpriteDestroy3 = Kit.Sprites("crack3_", 3);
            b.lstSpriteDestroy4 = Kit.Sprites("crack4_", 3); b.lstSpriteDestroy5 = Kit.Sprites("crack5_", 3);
            b.lstBlockBoss = Kit.Sprites("boss_", 5); b.lstDestroyBoss = Kit.Sprites("bossCrack_", 3);
            return b;
        }

        void Hero()
        {
            hero = Kit.New<HeroScripts>("Hero", world);
            hero.gameObject.Add<SkillHeroManager>();
            hero.MemberId = "1";
            hero.posEffect = Kit.Obj("posEffect", hero.transform).transform;
            hero.ParentPath = Kit.Obj("ParentPath", hero.transform);
            hero.path = Kit.New<iTweenPath>("path", hero.transform);
            // The five nodes step by (0.3, 0.4), a distance of 0.5 each: (0, 0), (0.3, 0.4), up to
            // (1.2, 1.6).
            hero.path.nodes = Enumerable.Range(0, 5).Select(i => new Vector3(0.3f * i, 0.4f * i, 0)).ToList();
            // Five empty transforms, textPath0 to textPath4, under the hero fill the path1 array.
            hero.path1 = Enumerable.Range(0, 5).Select(i => Kit.Obj("textPath" + i, hero.transform).transform).ToArray();
            var sharon = Kit.New<SharonControl>("Sharon", world);
            sharon.gameObject.Add<SkeletonAnimation>();
            sharon.wait = "wait"; sharon.tap = "tap"; sharon.jumpup = "jumpup"; sharon.jumpdown = "jumpdown";
            sharon.timescale = 1f;
            hero.SharonTest = sharon;
            // The field and the game manager share this one hero instance.
            field.Player = hero;
            gameManager.hero = hero;
        }

        void Pools()
        {
            var pool = Kit.New<PoolCoin>(managers);
            pool.coin = Drop("coin", "Coin", typeof(CoinScripts), false);
            pool.Ruby = Drop("ruby", "Ruby", typeof(RubyScripts), true);
            // Iron reuses RubyScripts and the "Ruby" tap tag, so only IsRuby false tells it apart
            // from the ruby.
            pool.Iron = Drop("iron", "Ruby", typeof(RubyScripts), false);
            // The collect prefabs pair with the drops: a Spine coin with Coin1Scripts, and two
            // RubyScripts1 told apart by IsRuby, as with the drops.
            pool.coin1 = Prefab("coinCollect");
            pool.coin1.Add<SkeletonAnimation>();
            pool.coin1.Add<Coin1Scripts>().TimeLife = 0.5f;
            pool.Ruby1 = Prefab("rubyCollect");
            pool.Ruby1.Add<RubyScripts1>().IsRuby = true;
            pool.Iron1 = Prefab("ironCollect");
            pool.Iron1.Add<RubyScripts1>().IsRuby = false;

            var fx = Kit.New<PoolEffectTap>(managers);
            fx.effectTap = Effect("effectTap");
            fx.effectHeroDig = Effect("effectHeroDig");
            fx.effectLvUp = Effect("effectLvUp");
            fx.effectDust = Dust("effectDust");
            fx.effectDestroyBoss = Dust("effectDestroyBoss");
            fx.text = Prefab("damageText");
            var txt = fx.text.Add<MyTextScripts>();
            txt.speed = 2f;
            txt.txt = Kit.New<TextMeshProUGUI>("damage", fx.text.transform);
            fx.Canvas = canvas.gameObject;
            fx.ParentLvUp = Kit.Obj("ParentLvUp", canvas);
        }

        /// <summary>A falling pickup: a body (no collider of its own, so pickups don't rest on each
        /// other) and a tap area (trigger, tagged as HeroScripts.TouchToCoin looks for).</summary>
        GameObject Drop(string name, string tapTag, System.Type script, bool ruby)
        {
            var go = Prefab(name);
            go.Add<Rigidbody2D>().mass = 6f;  // launch forces 500 up, +-150 sideways: 1.7 and 0.5 units/s, so drops land on the field
            // The script is added by its Type. Only a RubyScripts gets IsRuby set, so a
            // CoinScripts keeps its defaults.
            var s = Kit.Add(go, script);
            if (s is RubyScripts r) r.IsRuby = ruby;
            // The tap area is a separate child object, so its trigger collider reports touches
            // without blocking the body.
            var tap = Kit.Obj(name + "Tap", go);
            tap.tag = tapTag;
            var box = tap.Add<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.6f, 0.6f);
            return go;
        }
        /// <summary>
        /// Tap effects get a TimeLife of 0.5, as the dust effects do.
        /// </summary>
        GameObject Effect(string name)
        {
            var go = Prefab(name);
            go.Add<EffectTapScripts>().TimeLife = 0.5f;
            return go;
        }
        GameObject Dust(string name)
        {
            var go = Prefab(name);
            // Dust effects draw two Spine layers, back and front, each with its own MeshRenderer.
            var e = go.Add<EffectDestroyBlock>();
            e.back = Kit.New<SkeletonAnimation>("back", go.transform);
            e.front = Kit.New<SkeletonAnimation>("front", go.transform);
            e.meshBack = e.back.gameObject.Add<MeshRenderer>();
            e.meshFront = e.front.gameObject.Add<MeshRenderer>();
            e.TimeLife = 0.5f;
            return go;
        }
    }
}
