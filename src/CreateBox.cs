/*
 * Builds and runs a vertical shaft of block rows that the hero digs through one block at a time,
 * along a snake path that reverses direction on each row. lstBlock holds LayerNum rows of ColNum
 * blocks in row-major order, with row 0 on top; index, IsLeft and countDisable track the hero's
 * current block, and deep counts cleared stages. StartCreateBox or the RETURN_GAME event builds
 * the grid, and AttackBlock damages the current target. When the target dies, a delayed
 * DestroyBlock1 or DestroyBlockBoss clears it, recycles the top row to the bottom, moves the hero
 * and saves the layout to PlayerPrefs. The one boss block appears between rows at every stage
 * whose number ends in 9.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class CreateBox : MonoBehaviour, IListener
{
    public static CreateBox staticScripts;
    public GameObject Block;
    public HeroScripts Player;
    public ImageTextScripts txtDeep1;
    public int ColNum;
    public int LayerNum;
    public int startStageReturn;
    public bool IsDelay;
    public GameObject pRateGame;
    public GameObject BtReturnGame;
    public BlockScripts blockBoss;
    /// <summary>
    /// Offsets from a block's position to where the hero stands: dis1 is used while IsLeft is true,
    /// dis2 otherwise.
    /// </summary>
    Vector3 dis1 = new Vector3(.35f, 1.19f, 0);
    Vector3 dis2 = new Vector3(-.32f, 1.19f, 0);
    bool IsLeft;
    List<BlockScripts> lstBlock;
    private int deep;
    /// <summary>
    /// A boss is placed for every stage where stage + 1 is a multiple of this value, for example
    /// stages 9, 19 and 29.
    /// </summary>
    private int stageBoss = 10;
    private int d;

    private float hpBase;
    private float hpRate;
    private float hpRate2;
    private float coinBase;
    private float coinRate;
    private float coinRate2;
    private float normalRate;
    private float oreRate;
    private float treasureRate;

    /// <summary>
    /// Relative weights of ore types 1 to 5; they sum to 30, and GetTypeBlock draws against their
    /// running totals.
    /// </summary>
    private int[] oreRate1 = new int[] { 10, 8, 6, 4, 2 };

    /// <summary>
    /// Saved marker for a block that is already cleared; every saved entry, this one included, ends
    /// in the separator.
    /// </summary>
    string emptyBlock = "-1,";
    string separator = ",";

    /// <summary>
    /// Row width used for all index arithmetic; InitValue sets it to ColNum.
    /// </summary>
    int nBlockPerDeep;
    bool _isNewStage = false;
    bool _isload;


    /// <summary>
    /// Blocks cleared so far in the current top row; reaching ColNum means the row is finished.
    /// </summary>
    private int countDisable;
    /// <summary>
    /// Position in lstBlock of the block the hero is currently digging.
    /// </summary>
    int index;

    bool _isreturn;
    /// <summary>
    /// Stage number the next generated row or boss receives; it is capped at 9999.
    /// </summary>
    int _stage;
    /// <summary>
    /// Number of blocks one non-member hit reaches, set by SetMultiple; 0 or 1 hits only the
    /// current block.
    /// </summary>
    int valueMultiple;
    bool _isattackBoss;

    void Start()
    {
        staticScripts = this;
        EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
    }

    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.RETURN_GAME:
                ReturnGame();
                break;
        }
    }

    public int StageNumber
    {
        get
        {
            return deep;
        }
    }

    /// <summary>
    /// Resets progress to stage 0: it saves deep as 0, deletes both saved layout keys and destroys
    /// every block object before rebuilding. InitValue must run before CreateNew, because it
    /// replaces lstBlock and resets direction and counters. SetPos comes last and, with "stage1"
    /// gone, puts the hero on index 4.
    /// </summary>
    public void ReturnGame()
    {
        deep = 0;
        PlayerPrefs.SetInt("deep", deep);
        PlayerPrefs.DeleteKey("stage");
        PlayerPrefs.DeleteKey("stage1");
        foreach (BlockScripts go in lstBlock)
        {
            Destroy(go.gameObject);
        }
        lstBlock.Clear();
        InitValue();
        CreateNew();
        SetPos();
        EventManager.Instance.PostNotification(EVENT_TYPE.GAME_PAUSE, this, false);
        _isreturn = false;
    }

    void UpdateDeep()
    {
        txtDeep1.SetText(deep.ToString());
        // The return button appears only once deep reaches startStageReturn.
        if (deep >= startStageReturn)
        {
            BtReturnGame.SetActive(true);
        }
        else
        {
            BtReturnGame.SetActive(false);
        }
    }

    /// <summary>
    /// True while any block is still sliding toward its target position.
    /// </summary>
    public bool IsMoveBlock()
    {
        for (int i = 0; i < lstBlock.Count; i++)
        {
            if (lstBlock[i].IsMove)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Grows geometrically with coinRate up to stage 160, then continues from the stage-160 value
    /// with coinRate2, and the result is floored. For example, stage 163 gives coinBase ×
    /// coinRate^160 × coinRate2^3.
    /// </summary>
    public double CalCoinValue(int stage)
    {
        double coin = 0;
        if (stage <= 160)
        {
            coin = coinBase * Math.Pow(coinRate, stage);
        }
        else
        {
            coin = coinBase * Math.Pow(coinRate, 160) * Math.Pow(coinRate2, stage - 160);
        }
        coin = Math.Floor(coin);
        return coin;
    }

    /// <summary>
    /// Same two-part curve as CalCoinValue, using the hp base and rates.
    /// </summary>
    public double CalHpValue(int stage)
    {
        double hp = 0;
        if (stage <= 160)
        {
            hp = hpBase * Math.Pow(hpRate, stage);
        }
        else
        {
            hp = hpBase * Math.Pow(hpRate, 160) * Math.Pow(hpRate2, stage - 160);
        }

        hp = Math.Floor(hp);
        return hp;
    }

    /// <summary>
    /// Runs only once per instance because of _isload. It reads the first entry of the masterstage
    /// JSON resource as nine numbers in fixed order: hp base, rate and rate2, coin base, rate and
    /// rate2, then normal, treasure and ore rates, with treasure before ore. InvariantCulture makes
    /// a '.' decimal point parse the same under every device locale. deep is restored from
    /// PlayerPrefs and defaults to 0.
    /// </summary>
    void LoadData()
    {
        if (!_isload)
        {
            _isload = true;
            TextAsset textAsset = Resources.Load("masterstage") as TextAsset;
            JSONObject message = new JSONObject(textAsset.text);
            JSONObject item = message.list[0];
            hpBase = float.Parse(item.list[0].ToString(), CultureInfo.InvariantCulture);
            hpRate = float.Parse(item.list[1].ToString(), CultureInfo.InvariantCulture);
            hpRate2 = float.Parse(item.list[2].ToString(), CultureInfo.InvariantCulture);
            coinBase = float.Parse(item.list[3].ToString(), CultureInfo.InvariantCulture);
            coinRate = float.Parse(item.list[4].ToString(), CultureInfo.InvariantCulture);
            coinRate2 = float.Parse(item.list[5].ToString(), CultureInfo.InvariantCulture);
            normalRate = float.Parse(item.list[6].ToString(), CultureInfo.InvariantCulture);
            treasureRate = float.Parse(item.list[7].ToString(), CultureInfo.InvariantCulture);
            oreRate = float.Parse(item.list[8].ToString(), CultureInfo.InvariantCulture);
            if (PlayerPrefs.HasKey("deep"))
            {
                deep = PlayerPrefs.GetInt("deep");
            }
            else
            {
                deep = 0;
            }
        }
    }


    /// <summary>
    /// Resets per-run state without touching deep; UpdateDeep reads deep here, so LoadData must
    /// already have run. The fresh list stops tracking older blocks, which is why ReturnGame
    /// destroys them first.
    /// </summary>
    void InitValue()
    {
        IsDelay = true;
        UpdateDeep();
        lstBlock = new List<BlockScripts>();
        IsLeft = true;

        countDisable = 0;
        nBlockPerDeep = ColNum;
    }

    /// <summary>
    /// The order matters: data and deep first, then empty state, then either the saved layout or a
    /// fresh one, and finally SetPos, which needs lstBlock filled.
    /// </summary>
    public void StartCreateBox()
    {
        LoadData();
        InitValue();
        if (PlayerPrefs.HasKey("stage"))
        {
            string s = PlayerPrefs.GetString("stage");
            LoadSaveStage(s);
        }
        else
        {
            CreateNew();
        }
        SetPos();
    }

    /// <summary>
    /// Rebuilds the same grid as CreateNew, but takes each block's type from the saved comma list
    /// at position i × ColNum + j, so cleared blocks come back with the saved type -1. The trailing
    /// separator leaves one extra empty element after the split, and that element is never read.
    /// </summary>
    void LoadSaveStage(string s)
    {
        blockBoss.gameObject.SetActive(false);
        // half centers the row on the transform: with ColNum 5, half is 2, so columns sit at -2 to
        // +2 times distanceX.
        int half = (int)Mathf.Floor(ColNum / 2);
        string[] blockTypes = new string[] { string.Empty };
        blockTypes = s.Split(',');
        _stage = deep;
        bool _stageB = false;
        for (int i = 0; i < LayerNum; i++)
        {
            float yy = transform.position.y - i * Common.distanceLayer;
            if ((_stage + 1) % stageBoss == 0)
            {
                blockBoss.transform.position = new Vector3(0, yy, 0);
                blockBoss.InitBlock(CalHpValue(_stage), CalCoinValue(_stage), _stage, 0, true);
                blockBoss.gameObject.SetActive(true);
                _stage++;
                if (_stage > 9999)
                {
                    _stage = 9999;
                }
                _stageB = true;
            }

            // Once a boss has been placed, every later row is pushed down one layer to make room
            // for it.
            if (_stageB)
            {
                yy = transform.position.y - (i + 1) * Common.distanceLayer;
            }

            for (int j = 0; j < ColNum; j++)
            {
                float xx = transform.position.x + (j - half) * Common.distanceX;
                GameObject go = Instantiate(Block, new Vector3(xx, yy, 0), Quaternion.identity);
                go.transform.parent = transform;
                BlockScripts bs = go.GetComponent<BlockScripts>();

                int t = int.Parse(blockTypes[i * ColNum + j]);
                bs.InitBlock(CalHpValue(_stage), CalCoinValue(_stage), _stage, t, false);
                lstBlock.Add(bs);
            }
            _stage++;
            if (_stage > 9999)
            {
                _stage = 9999;
            }
        }
        SetLayerBlock();
    }

    /// <summary>
    /// Builds LayerNum rows from stage deep downward, with random types from GetTypeBlock and hp
    /// and coin scaled by each row's stage. The boss uses the one shared blockBoss object.
    /// </summary>
    void CreateNew()
    {
        blockBoss.gameObject.SetActive(false);
        int half = (int)Mathf.Floor(ColNum / 2);
        _stage = deep;
        bool _stageB = false;
        for (int i = 0; i < LayerNum; i++)
        {
            float yy = transform.position.y - i * Common.distanceLayer;
            // Trace with deep 8: row 0 gets stage 8. At i = 1, _stage is 9, so the boss takes
            // layer 1 with stage 9, and row 1 and every later row shift one layer down with stages
            // 10, 11 and so on.
            if ((_stage + 1) % stageBoss == 0)
            {
                blockBoss.transform.position = new Vector3(0, yy, 0);
                blockBoss.InitBlock(CalHpValue(_stage), CalCoinValue(_stage), _stage, 0, true);
                blockBoss.gameObject.SetActive(true);
                _stage++;
                _stageB = true;
            }

            if (_stageB)
            {
                yy = transform.position.y - (i + 1) * Common.distanceLayer;
            }

            for (int j = 0; j < ColNum; j++)
            {
                float xx = transform.position.x + (j - half) * Common.distanceX;
                GameObject go = Instantiate(Block, new Vector3(xx, yy, 0), Quaternion.identity);
                go.transform.parent = transform;
                BlockScripts bs = go.GetComponent<BlockScripts>();
                int t = GetTypeBlock(_stage);
                bs.InitBlock(CalHpValue(_stage), CalCoinValue(_stage), _stage, t, false);
                lstBlock.Add(bs);
            }
            _stage++;
            if (_stage > 9999)
            {
                _stage = 9999;
            }
        }
        SetLayerBlock();
    }

    /// <summary>
    /// Places the hero without animation. A saved "stage1" entry restores index, direction and
    /// countDisable; bool.ToString writes "True" or "False", hence the lowercase comparison. If the
    /// boss is active and sits above row 0, the hero was waiting on the boss, so it starts there
    /// with countDisable reset. Without a save, the hero starts at index 4.
    /// </summary>
    void SetPos()
    {
        Vector3 posTar = Vector3.zero;

        _isattackBoss = false;
        if (PlayerPrefs.HasKey("stage1"))
        {
            string[] savedPos = PlayerPrefs.GetString("stage1").Split(',');
            index = int.Parse(savedPos[0]);
            if (savedPos[1].ToLower() == "true")
            {
                IsLeft = true;
            }
            else
            {
                IsLeft = false;
            }
            countDisable = int.Parse(savedPos[2]);
            if (blockBoss.IsActive)
            {
                if (blockBoss.transform.position.y > lstBlock[0].transform.position.y)
                {
                    _isattackBoss = true;
                    posTar = blockBoss.transform.position;
                    countDisable = 0;
                }
            }
        }
        else
        {
            index = 4;
        }

        // Facing is a y rotation of 0 degrees while IsLeft and 180 otherwise; MoveHero does the
        // same.
        if (IsLeft)
        {
            Player.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            Player.transform.eulerAngles = new Vector3(0, 180, 0);
        }

        if (!_isattackBoss)
        {
            posTar = lstBlock[index].NewPos;
        }


        if (IsLeft)
        {
            posTar += dis1;
        }
        else
        {
            posTar += dis2;
        }

        Player.SetPos(posTar, IsLeft);
    }

    /// <summary>
    /// Picks a block type by weights scaled by 1000: 0 for normal, 1 to 5 for ore, and 6 otherwise.
    /// The ore weight grows with the UpGoldRate skill value; for example, oreRate 0.1 with skill
    /// 0.5 gives 150. The treasure weight is added only once the KeyTutorial7 key exists, which
    /// CreateNewBlock sets when it forces the tutorial treasure.
    /// </summary>
    int GetTypeBlock(int stage)
    {
        int type = 0;

        float normal = normalRate * 1000;
        float ore = oreRate + oreRate * GameManager.staticScripts.GetValueSkill(SkillType.UpGoldRate);
        ore *= 1000;
        float treasure = treasureRate * 1000;
        float total = normal;

        if (!PlayerPrefs.HasKey(Common.KeyTutorial7))
        {
            total += ore;
        }
        else
        {
            total += ore + treasure;
        }

        int g = Common.RandomInt(0, Int32.Parse(Math.Floor(total).ToString()));
        if (g < normal)
        {
            return type;
        }
        else if (g < normal + ore)
        {
            // A draw below 10 gives type 1, below 18 type 2, below 24 type 3, below 28 type 4 and
            // below 30 type 5; a draw past every running sum falls through to 6.
            int oreDraw = Common.RandomInt(0, 30);
            int weightSum = 0;
            for (int i = 0; i < 5; i++)
            {
                weightSum += oreRate1[i];
                if (oreDraw < weightSum)
                {
                    type = i + 1;
                    return type;
                }
            }
        }
        return 6;
    }

    /// <summary>
    /// Writes deep, then one type per block in lstBlock order, with "-1" for cleared blocks. It
    /// also writes "index,IsLeft,countDisable" under "stage1", which SetPos later parses in that
    /// order.
    /// </summary>
    void SaveData()
    {
        PlayerPrefs.SetInt("deep", deep);
        string blockTypes = string.Empty;
        for (int i = 0; i < lstBlock.Count; i++)
        {
            if (lstBlock[i].IsActive)
            {
                blockTypes += lstBlock[i].GetTypeBlock + separator;
            }
            else
            {
                blockTypes += emptyBlock;
            }
        }
        PlayerPrefs.SetString("stage", blockTypes);
        PlayerPrefs.SetString("stage1", index.ToString() + separator + IsLeft.ToString() + separator + countDisable.ToString());
    }

    public void SetMultiple(float value)
    {
        valueMultiple = (int)value;
    }

    /// <summary>
    /// Damages either the current block or, while _isattackBoss is set, the boss. A non-member hit
    /// with valueMultiple above 0 also damages valueMultiple - 1 further blocks along the snake
    /// path, and it stops at the boss if it reaches the row right after it. Destruction waits 0.1 s
    /// through Invoke, with IsDelay set in the meantime.
    /// </summary>
    public void AttackBlock(double dmg, bool isMember)
    {
        if (!_isattackBoss)
        {
            lstBlock[index].AttackBlock(isMember, dmg);
            if (valueMultiple > 0 && !isMember)
            {
                int c1 = countDisable;
                int ii = index;
                bool l = IsLeft;
                // Trace with width 5: starting at index 1 with IsLeft, countDisable 3 and
                // valueMultiple 4, the extra hits land on 0. The row then wraps (c1 resets,
                // direction flips, ii += 5), so the next hits land on 5 and then 6.
                for (int i = 0; i < valueMultiple - 1; i++)
                {
                    c1++;
                    if (c1 != nBlockPerDeep)
                    {
                        if (l)
                        {
                            ii--;
                        }
                        else
                        {
                            ii++;
                        }
                    }
                    else if (c1 == nBlockPerDeep)
                    {
                        c1 = 0;
                        l = !l;
                        ii = ii + nBlockPerDeep;
                    }
                    int s = lstBlock[ii].GetStageBlock;
                    // A row whose stage is a nonzero multiple of stageBoss lies directly after a
                    // boss, so while the boss is alive the hit goes to the boss instead and the
                    // chain ends.
                    if ((s % stageBoss) == 0 && s != 0 && blockBoss.IsActive)
                    {
                        blockBoss.AttackBlock(isMember, dmg);
                        break;
                    }
                    lstBlock[ii].AttackBlock(isMember, dmg);
                }
            }

            if (lstBlock[index].Hp <= 0)
            {
                IsDelay = true;
                // DestroyBlock1 reads this snapshot, so a SetMultiple call during the delay does
                // not change how many blocks it clears.
                valueMultiple1 = valueMultiple;
                Invoke("DestroyBlock1", 0.1f);
            }
        }
        else
        {
            blockBoss.AttackBlock(isMember, dmg);
            if (blockBoss.Hp <= 0)
            {
                IsDelay = true;
                Invoke("DestroyBlockBoss", 0.1f);
            }
        }
    }

    /// <summary>
    /// Runs after a boss dies. DestroyBoss advances deep and queues every row to move up one layer,
    /// then the direction flips and index goes to the matching end of row 0: 4 when moving left, 0
    /// when moving right. StartMoveBlock must follow DestroyBoss so the updated NewPos values are
    /// used. The hero then jumps to the new current block, and the state is saved.
    /// </summary>
    void DestroyBlockBoss()
    {
        DestroyBoss();
        IsLeft = !IsLeft;
        if (IsLeft)
        {
            index = 4;
        }
        else
        {
            index = 0;
        }
        _isattackBoss = false;
        StartMoveBlock();
        ScrollBackground.staticScripts.MoveBackground();
        _isNewStage = false;
        CheckStage();
        MoveHero(1, false);
        lstBlock[index].SetTarget();
        SaveData();
    }

    int valueMultiple1;

    /// <summary>
    /// Clears the dead current block, then keeps clearing while the next block along the path is
    /// also dead, up to valueMultiple1 - 1 more, matching the blocks AttackBlock hit. A boss killed
    /// by the chain is cleared as well. step is the distance between the old and new index, folded
    /// back below the row width, and is passed on to the hero's jump.
    /// </summary>
    void DestroyBlock1()
    {
        _isTreasure = false;
        int indexDis = index;
        DestroyBlock();
        if (valueMultiple1 > 0)
        {
            for (int i = 0; i < valueMultiple1 - 1; i++)
            {
                if (lstBlock[index].Hp <= 0)
                {
                    DestroyBlock();
                }
                else
                {
                    break;
                }
            }
        }
        valueMultiple1 = 0;
        if (blockBoss.Hp <= 0 && blockBoss.IsActive)
        {
            DestroyBoss();
        }
        int step = Mathf.Abs(index - indexDis);
        if (step >= nBlockPerDeep)
        {
            step = step - nBlockPerDeep;
        }
        // When a row or the boss was finished, the stage checks run and the blocks slide to the
        // NewPos values that MoveBlock or MoveBlockBoss set.
        if (_isNewStage)
        {
            _isNewStage = false;
            CheckStage();
            StartMoveBlock();
            ScrollBackground.staticScripts.MoveBackground();
        }
        // If the stage just reached is a boss stage, meaning deep + 1 is a multiple of stageBoss,
        // the hero targets the boss instead of the next block.
        if (((deep + 1) % stageBoss) == 0)
        {
            _isattackBoss = true;
            blockBoss.SetTarget();
            MoveHero(step, true);
        }
        else
        {
            _isattackBoss = false;
            MoveHero(step, false);
            lstBlock[index].SetTarget();
        }
        SaveData();
    }

    /// <summary>
    /// Disables the current block and advances one column in the travel direction. On the ColNum-th
    /// clear the row is done: deep rises, the direction flips and the rows rotate. index is left
    /// unchanged, because after the rotation the same index points at the block directly below, in
    /// the new top row.
    /// </summary>
    public void DestroyBlock()
    {
        AchivementManager.staticScripts.UpdateValueAchive(AchiveType.DestroyBlocks, 1, true);
        lstBlock[index].SetDisable();
        countDisable++;
        if (countDisable != (ColNum))
        {
            if (IsLeft)
            {
                index--;
            }
            else
            {
                index++;
            }
        }
        else
        {
            _isNewStage = true;
            deep++;
            RankingScripts.staticScript.UpdateScore(deep);
            UpdateDeep();
            countDisable = 0;
            IsLeft = !IsLeft;
            MoveBlock();
        }
        SoundScripts.Sound.PlayDestroyBlock();
    }

    /// <summary>
    /// The boss counts as its own stage, so deep rises by one, and every row then moves up one
    /// layer to fill its layer. _isNewStage tells DestroyBlock1 to run the stage checks and start
    /// the move.
    /// </summary>
    void DestroyBoss()
    {
        blockBoss.SetDisable();
        deep++;
        RankingScripts.staticScript.UpdateScore(deep);
        UpdateDeep();
        MoveBlockBoss();
        SoundScripts.Sound.PlayDestroyBlock();
        _isNewStage = true;
    }

    float posmax;

    /// <summary>
    /// Raises the target position of every row below the top by one layer, then rotates the list so
    /// the cleared top row becomes the last row: each pass swaps row i with row i + 1, carrying it
    /// to the end. posmax records the bottom row's y before anything moves, and CreateNewBlock
    /// places the recycled row there.
    /// </summary>
    void MoveBlock()
    {
        posmax = lstBlock[lstBlock.Count - 1].transform.position.y;
        for (int i = nBlockPerDeep; i < (lstBlock.Count); i++)
        {
            lstBlock[i].NewPos += new Vector3(0, Common.distanceLayer, 0);
        }
        int t = 0;
        for (int i = 0; i < LayerNum - 1; i++)
        {
            for (int j = 0; j < nBlockPerDeep; j++)
            {
                t = i * nBlockPerDeep + j;

                BlockScripts temp = lstBlock[t];
                lstBlock[t] = lstBlock[t + nBlockPerDeep];
                lstBlock[t + nBlockPerDeep] = temp;
            }
        }

        if (blockBoss.IsActive)
        {
            blockBoss.NewPos += new Vector3(0, Common.distanceLayer, 0);
        }


        CreateNewBlock();
    }

    private bool _isTreasure;

    /// <summary>
    /// Reuses the last row's objects as a new bottom row with stage _stage. If that stage is a boss
    /// stage, the boss takes the posmax layer and the row goes one layer lower. At stage 8, and
    /// only the first time, one random block of the row is forced to type 6 and KeyTutorial7 is
    /// saved, which also enables treasure in GetTypeBlock.
    /// </summary>
    void CreateNewBlock()
    {
        bool _stageB = false;
        if ((_stage + 1) % stageBoss == 0)
        {
            blockBoss.transform.position = new Vector3(0, posmax, 0);
            blockBoss.InitBlock(CalHpValue(_stage), CalCoinValue(_stage), _stage, 0, true);
            blockBoss.gameObject.SetActive(true);
            _stageB = true;
            _stage++;
            if (_stage > 9999)
            {
                _stage = 9999;
            }
            posmax -= Common.distanceLayer;
        }

        int treasureIndex = -1;

        if (_stage == 8 && !PlayerPrefs.HasKey(Common.KeyTutorial7))
        {
            PlayerPrefs.SetInt(Common.KeyTutorial7, 1);
            treasureIndex = Common.RandomInt(lstBlock.Count - nBlockPerDeep, lstBlock.Count);
        }

        for (int i = (lstBlock.Count - nBlockPerDeep); i < lstBlock.Count; i++)
        {
            int t = GetTypeBlock(_stage);
            
            if (treasureIndex != -1 && treasureIndex == i)
            {
                t = 6;
            }

            lstBlock[i].transform.position = new Vector3(lstBlock[i].transform.position.x, posmax, 0);
            lstBlock[i].InitBlock(CalHpValue(_stage), CalCoinValue(_stage), _stage, t, false);
        }
        _stage++;
        if (_stage > 9999)
        {
            _stage = 9999;
        }
        SetLayerBlock();
    }

    /// <summary>
    /// Hands out sorting values from 500 downward in steps of 10, row by row from the top and right
    /// to left within a row, so higher rows get higher values. The boss gets its value just before
    /// the first row whose stage is a nonzero multiple of stageBoss. For example, with width 5, row
    /// 0 gets 500 to 460; if row 1 follows the boss, the boss gets 450 and row 1 gets 440 to 400.
    /// </summary>
    void SetLayerBlock()
    {
        d = 500;
        bool _isSet = false;

        int t = lstBlock[0].GetStageBlock;
        for (int i = 0; i < LayerNum; i++)
        {
            t = lstBlock[i * nBlockPerDeep].GetStageBlock;
            if ((t % stageBoss) == 0 && !_isSet && t != 0)
            {
                _isSet = true;
                blockBoss.SetLayer1(d);
                d -= 10;
            }
            for (int j = (ColNum - 1); j >= 0; j--)
            {
                lstBlock[i * nBlockPerDeep + j].SetLayer1(d);
                d -= 10;
            }
        }
    }

    /// <summary>
    /// Every threshold call below repeats on each later check, not only when the threshold is first
    /// crossed. At 9999, the stage cap, the return confirmation is opened.
    /// </summary>
    void CheckStage()
    {
        if (deep >= 9999)
        {
            ReturnGameScripts.staticScripts.ConfirmReturn();
        }
        if (deep >= 60)
        {
            TutorialScripts.staticScript.Tutorial8();
        }
        if (deep >= 10)
        {
            TutorialScripts.staticScript.Tutorial4();
        }
        if (deep >= 20)
        {
            TutorialScripts.staticScript.Tutorial5();
        }
        if (deep >= 70)
        {
            TutorialScripts.staticScript.Tutorial82();
        }
        if (deep >= 100)
        {
            TutorialScripts.staticScript.Tutorial9();
        }
        AchivementManager.staticScripts.UpdateValueAchive(AchiveType.ReachStage, deep, false);
    }

    /// <summary>
    /// Turns the hero toward the travel direction and jumps it to the boss or the current block,
    /// plus the side offset; y is passed to Jump unchanged.
    /// </summary>
    void MoveHero(int y, bool moveToBoss)
    {
        if (IsLeft)
        {
            Player.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            Player.transform.eulerAngles = new Vector3(0, 180, 0);
        }

        if (moveToBoss)
        {
            Vector3 posBoss = blockBoss.NewPos;
            if (IsLeft)
            {
                posBoss += dis1;
            }
            else
            {
                posBoss += dis2;
            }
            Player.Jump(posBoss, IsLeft, y);
        }
        else
        {
            Vector3 posTar = lstBlock[index].NewPos;
            if (IsLeft)
            {
                posTar += dis1;
            }
            else
            {
                posTar += dis2;
            }
            Player.Jump(posTar, IsLeft, y);
        }
    }

    /// <summary>
    /// Only target positions change here; the blocks move when StartMoveBlock runs.
    /// </summary>
    void MoveBlockBoss()
    {
        for (int i = 0; i < lstBlock.Count; i++)
        {
            lstBlock[i].NewPos += new Vector3(0, Common.distanceLayer, 0);
        }
    }

    /// <summary>
    /// Starts every block, and the boss if it is active, moving to its stored NewPos.
    /// </summary>
    void StartMoveBlock()
    {
        for (int i = 0; i < lstBlock.Count; i++)
        {
            lstBlock[i].MoveToNewPos();
        }
        if (blockBoss.IsActive)
        {
            blockBoss.MoveToNewPos();
        }
    }
}
