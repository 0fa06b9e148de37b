/*
 * Drives one breakable block on the board. InitBlock sets its HP, its coin and iron rewards and
 * its sprites from the stage and type. AttackBlock lowers HP and swaps in the hit-flash and crack
 * sprites. SetDisable hides the block and spawns pooled effects, coins or iron. Whichever of
 * Start, InitBlock or SetLayer1 runs first fetches the two SpriteRenderers, guarded by
 * _isgetcomponent. Sprite choice flows through shared fields: InitBlock sets stage1 and
 * _typeBlock, SetSprite picks the per-colour lists, and spriteNormal/spriteAttack then serve
 * AttackBlock and Update. Movement is separate: a caller sets NewPos, calls MoveToNewPos, and
 * FixedUpdate glides there.
 */
using UnityEngine;
using System.Collections.Generic;
public class BlockScripts : MonoBehaviour
{
    public List<Sprite> lstSpriteDestroy1;
    public List<Sprite> lstSpriteDestroy2;
    public List<Sprite> lstSpriteDestroy3;
    public List<Sprite> lstSpriteDestroy4;
    public List<Sprite> lstSpriteDestroy5;
    /// <summary>
    /// Crack overlay sprites for the current block. SetSprite chooses them, or InitBlock sets them
    /// to lstDestroyBoss for bosses. AttackBlock reads entries 0 to 2.
    /// </summary>
    private List<Sprite> lstSpriteDestroy;
    public List<Sprite> lstBlock1 = new List<Sprite>();
    public List<Sprite> lstBlock2 = new List<Sprite>();
    public List<Sprite> lstBlock3 = new List<Sprite>();
    public List<Sprite> lstBlock4 = new List<Sprite>();
    public List<Sprite> lstBlock5 = new List<Sprite>();
    public List<Sprite> lstBlockBoss = new List<Sprite>();
    public List<Sprite> lstDestroyBoss = new List<Sprite>();
    /// <summary>
    /// Sprite set for the current colour group. SetSprite and setspriteore index it up to 21, so
    /// each lstBlockN needs at least 22 entries.
    /// </summary>
    private List<Sprite> lstBlock = new List<Sprite>();
    public TextMesh txt;
    private Sprite spriteNormal;
    private Sprite spriteAttack;
    private int _stage;
    public double Hp;
    /// <summary>
    /// Full HP as stored by InitBlock, after the boss and treasure adjustments. It is the
    /// denominator of the damage ratio in AttackBlock and SetTarget.
    /// </summary>
    private double hp1;
    public double CoinValue;
    public float IronValue;
    private int _typeBlock;
    public Vector3 NewPos;
    private bool _startMove;
    private bool _isActive;
    public GameObject GoDestroy;
    public GameObject GoBlock;
    private float _currentTimeBack;
    public float TimeShowAttack;
    private bool _isAttack;
    private SpriteRenderer blockSpriteRenderer;
    private SpriteRenderer destroySpriteRenderer;
    private int coinNumber;
    public SpineGauge spineHp;
    private bool _isgetcomponent;//Đã lấy SpriteRender hay chưa.
    private int stage1;//Dùng để xét màu
    public string stage123;
    /// <summary>
    /// Sorting order recorded by SetLayer or SetLayer1. Effects spawned in SetDisable use one less
    /// than this, so they draw behind the block.
    /// </summary>
    private int orderlayer;
    // Use this for initialization
    #region Getter - Setter
    void Start()
    {
        _startMove = false;
        // The guard lets InitBlock or SetLayer1 fetch the renderers first if they are called
        // before Start runs. It also keeps later calls from fetching them again.
        if (!_isgetcomponent)
        {
            _isgetcomponent = true;
            blockSpriteRenderer = GoBlock.GetComponent<SpriteRenderer>();
            destroySpriteRenderer = GoDestroy.GetComponent<SpriteRenderer>();
        }

    }
    public int GetStageBlock
    {
        get { return _stage; }
    }
    public bool IsActive
    {
        get { return _isActive; }
    }
    /// <summary>
    /// Xét ID của Block thành stage để set màu, để nhỏ hơn 5.
    /// </summary>
    /// <param name="stage">Stage.</param>
    private void CalcularStage1(int stage)
    {
        // Computes ceil(stage / 3) wrapped into 1..5, so three consecutive stages share a colour
        // group and the groups repeat every 15. Example: 7 gives 2 + 1 = 3. 15 gives 5, and 5 % 5
        // = 0 becomes 5. 16 gives 6 % 5 = 1.
        int remainder = stage % 3;
        int group = stage / 3;
        if (remainder != 0)
            group += 1;
        group = group % 5;
        if (group <= 0)
            group = 5;
        stage1 = group;
    }
    /// <summary>
    /// Picks the boss sprite and reward multiplier from stage % 50. Remainders 10, 20, 30 and 40
    /// give lstBlockBoss[0..3] with 2, 4, 6 and 7. Every other remainder, including multiples of
    /// 50, gives lstBlockBoss[4] and 10. Example: 60 % 50 = 10, so sprite 0 and doubled HP and
    /// coins. The same sprite serves as both the normal and the attack image.
    /// </summary>
    private int CalcularBoss(int stage)
    {
        switch (stage % 50)
        {
            case 10:
                spriteNormal = lstBlockBoss[0];
                spriteAttack = lstBlockBoss[0];
                return 2;
            case 20:
                spriteNormal = lstBlockBoss[1];
                spriteAttack = lstBlockBoss[1];
                return 4;
            case 30:
                spriteNormal = lstBlockBoss[2];
                spriteAttack = lstBlockBoss[2];
                return 6;
            case 40:
                spriteNormal = lstBlockBoss[3];
                spriteAttack = lstBlockBoss[3];
                return 7;
            default:
                spriteNormal = lstBlockBoss[4];
                spriteAttack = lstBlockBoss[4];
                return 10;
        }
    }
    public int GetTypeBlock
    {
        get { return _typeBlock; }
    }
    /// <summary>
    /// Số tần, giảm 1 tị
    /// </summary>
    public int SortingLayerBlock
    {
        get { return orderlayer; }
    }
    /// <summary>
    /// Init the block with parameters.
    /// </summary>
    /// <param name="hp">value Hp.</param>
    /// <param name="coinvalue">Coinvalue.</param>
    /// <param name="stage">Stage.</param>
    /// <param name="typeBlock">Type block.</param>
    public void InitBlock(double hp, double coinvalue, int stage, int typeBlock, bool isBoss)
    {
        stage123 = stage + string.Empty;
        // The HP bar stays hidden until the first hit or a SetTarget call.
        spineHp.gameObject.SetActive(false);
        if (!_isgetcomponent)
        {
            _isgetcomponent = true;
            blockSpriteRenderer = GoBlock.GetComponent<SpriteRenderer>();
            destroySpriteRenderer = GoDestroy.GetComponent<SpriteRenderer>();
        }
        // Colour groups and the boss table are counted from stage + 1, while _stage keeps the raw
        // value passed in.
        CalcularStage1(stage + 1);
        _isActive = true;
        _isAttack = false;
        _startMove = false;
        _stage = stage;
        _typeBlock = typeBlock;
        _isboss = isBoss;
        if (isBoss)
        {
            // Boss HP and coin value are scaled before being stored. The boss sprite is set here
            // because SetSprite is skipped for bosses below.
            int multiplier = CalcularBoss(stage + 1);
            blockSpriteRenderer.sprite = spriteNormal;
            hp *= multiplier;
            coinvalue *= multiplier;
        }
        Hp = hp;
        hp1 = Hp;
        CoinValue = coinvalue;
        // IronValue starts at 1. Only the treasure case keeps it; every other type clears it to 0.
        IronValue = 1f;
        destroySpriteRenderer.sprite = null;
        switch (_typeBlock)
        {
            // Type 6 is the treasure block. It always takes a single hit and gives no coins,
            // whatever hp and coinvalue were passed, boss or not.
            case 6:
                Hp = 1;
                hp1 = Hp;
                CoinValue = 0;
                break;
            default:
                IronValue = 0;
                CoinValue = coinvalue;
            break;
        }

        // NewPos starts at the current position, so FixedUpdate has nowhere to go until a caller
        // changes it.
        NewPos = transform.position;
        // Adds the UpCoinValue skill bonus as a fraction, then floors: 10 coins with a bonus of
        // 0.25 become 12.5, then 12. Treasure blocks stay at 0.
        CoinValue = CoinValue + CoinValue * GameManager.staticScripts.GetValueSkill(SkillType.UpCoinValue);
        CoinValue = System.Math.Floor(CoinValue);
        if (isBoss)
        {
            lstSpriteDestroy = lstDestroyBoss;
        }
        else
            SetSprite(_typeBlock);
        // A negative type marks an empty slot: the block is left inactive with every visual
        // hidden. SetSprite's ore branch assigned nothing for it.
        if (_typeBlock < 0)
        {
            _isActive = false;
            spineHp.gameObject.SetActive(false);
            GoBlock.SetActive(false);
            GoDestroy.SetActive(false);
        }
        else
            GoBlock.SetActive(true);
    }
    /// <summary>
    /// Dựa vào typeBlock để set sprite
    /// typeBlock = 0: Normal.
    /// typeBlock = 1: ...
    /// </summary>
    /// <param name="type">Type.</param>
    public void SetSprite(int type)
    {
        // stage1 must already be set, as InitBlock does through CalcularStage1. Any value outside
        // 1 to 4 falls to set 5.
        switch (stage1)
        {
            case 1:
                lstSpriteDestroy = lstSpriteDestroy1;
                lstBlock = lstBlock1;
                break;
            case 2:
                lstSpriteDestroy = lstSpriteDestroy2;
                lstBlock = lstBlock2;
                break;
            case 3:
                lstSpriteDestroy = lstSpriteDestroy3;
                lstBlock = lstBlock3;
                break;
            case 4:
                lstSpriteDestroy = lstSpriteDestroy4;
                lstBlock = lstBlock4;
                break;
            default:
                lstSpriteDestroy = lstSpriteDestroy5;
                lstBlock = lstBlock5;
                break;
        }
        switch (type)
        {
            case 0://Normal
                // Normal blocks pick one of five looks, 0 to 4, because the maximum is exclusive.
                // The hit image is the sprite ten places later, so index 3 pairs with 13.
                int index = Common.RandomInt(0, 5);
                spriteNormal = lstBlock[index];
                spriteAttack = lstBlock[index + 10];
                blockSpriteRenderer.sprite = spriteNormal;
                break;
            case 6://Treasure
                // Treasure uses the fixed entries 20 and 21 of the colour set.
                spriteNormal = lstBlock[20];
                spriteAttack = lstBlock[21];
                blockSpriteRenderer.sprite = spriteNormal;
                break;
            default://Ore
                setspriteore();
                break;
        }
    }
    /// <summary>
    /// Reads _typeBlock rather than SetSprite's argument. Ore type n uses normal sprite n + 4 and
    /// attack sprite n + 14, so type 2 gives 6 and 16. Any other value leaves the sprites and the
    /// renderer unchanged.
    /// </summary>
    private void setspriteore()
    {
        switch (_typeBlock)
        {
            case 1:
                spriteNormal = lstBlock[5];
                spriteAttack = lstBlock[15];
                blockSpriteRenderer.sprite = spriteNormal;
                break;
            case 2:
                spriteNormal = lstBlock[6];
                spriteAttack = lstBlock[16];
                blockSpriteRenderer.sprite = spriteNormal;
                break;
            case 3:
                spriteNormal = lstBlock[7];
                spriteAttack = lstBlock[17];
                blockSpriteRenderer.sprite = spriteNormal;
                break;
            case 4:
                spriteNormal = lstBlock[8];
                spriteAttack = lstBlock[18];
                blockSpriteRenderer.sprite = spriteNormal;
                break;
            case 5:
                spriteNormal = lstBlock[9];
                spriteAttack = lstBlock[19];
                blockSpriteRenderer.sprite = spriteNormal;
                break;
            default:
                break;
        }
    }
    public bool IsMove
    {
        get { return _startMove; }
    }
    public void MoveToNewPos()
    {
        // NewPos must be set before this call. FixedUpdate clears the flag on arrival.
        _startMove = true;
    }
    #endregion
    #region Frame
    // Update is called once per frame
    void Update()
    {
        // Ends the hit flash: once TimeShowAttack seconds have passed since AttackBlock reset the
        // timer, the normal sprite returns. Inactive blocks keep whatever sprite they had.
        if (_isAttack && _isActive)
        {
            _currentTimeBack += Time.deltaTime;
            if (_currentTimeBack >= TimeShowAttack)
            {
                blockSpriteRenderer.sprite = spriteNormal;
                _isAttack = false;
            }
        }
    }
    /// <summary>
    /// Run move block
    /// </summary>
    void FixedUpdate()
    {
        if (_startMove)
        {
            // Moves at 2 units per second. MoveTowards lands exactly on the target on the last
            // step, so the Vector3 equality check below ends the move.
            gameObject.transform.position = Vector3.MoveTowards(transform.position, NewPos, 2 * Time.fixedDeltaTime);
            if (transform.position == NewPos)
            {
                _startMove = false;
            }
        }
    }
    /// <summary>
    /// Hides the block and hands out its reward: treasure blocks go through ShowTreasure, all
    /// others spawn coins. Spawned effects sit 0.3 below the block and one sorting order beneath
    /// it.
    /// </summary>
    public void SetDisable()
    {
        _isActive = false;
        spineHp.gameObject.SetActive(false);
        GoBlock.SetActive(false);
        GoDestroy.SetActive(false);
        if (_typeBlock == 6)
        {
            ShowTreasure();
            GameObject obj = PoolEffectTap.staticScripts.GetEffectDust();
            obj.GetComponent<EffectDestroyBlock>().SetOrderLayer(orderlayer - 1);
            obj.transform.position = transform.position - new Vector3(0, 0.3f);
            obj.SetActive(true);
        }
        else
        {
            // GetCoinNumber returns 15 for every boss, so the boss division below always has a
            // nonzero divisor.
            int Coinnumber = GetCoinNumber();

            if (_isboss)
            {
                GameObject obb = PoolEffectTap.staticScripts.GetEffectDestroyBoss();
                obb.GetComponent<EffectDestroyBlock>().SetOrderLayer(orderlayer - 1);
                obb.transform.position = transform.position - new Vector3(0, 0.3f);
                obb.SetActive(true);
                // A boss's value is shared out across its coins: each coin carries floor(CoinValue
                // / 15), so 100 becomes 15 coins of 6.
                _coinget = CoinValue / Coinnumber;
                _coinget = System.Math.Floor(_coinget);

            }
            else
            {
                GameObject obj = PoolEffectTap.staticScripts.GetEffectDust();
                obj.GetComponent<EffectDestroyBlock>().SetOrderLayer(orderlayer - 1);
                obj.transform.position = transform.position - new Vector3(0, 0.3f);
                obj.SetActive(true);
                // Ordinary blocks give every spawned coin the full CoinValue. The total paid is
                // therefore CoinValue times the coin count.
                _coinget = CoinValue;
            }
            // A count of 0 spawns no coins, only the dust effect.
            if (Coinnumber > 0)
                for (int i = 0; i < Coinnumber; i++)
                {
                    GameObject go = PoolCoin.staticScripts.GetCoin();
                    go.GetComponent<CoinScripts>().coin = _coinget;
                    go.transform.position = transform.position;
                    go.SetActive(true);
                }
        }
    }
    /// <summary>
    /// Artifact that ArtifactManager returned for this stage in ShowTreasure. Null means none was
    /// given.
    /// </summary>
    JSONObject treasure;
    /// <summary>
    /// Value each spawned coin carries, computed in SetDisable.
    /// </summary>
    double _coinget;
    /// <summary>
    /// Finds the artifacts
    /// </summary>
    private void ShowTreasure()
    {
        // When a treasure exists for this stage, it is shown and no iron drops. Otherwise an iron
        // amount is computed and dropped.
        treasure = ArtifactManager.staticScripts.GetTreasure(_stage);
        if (treasure == null)
        {
            // Past stage 75 the iron amount is floor(max(1, ((stage - 75) / 15)^1.7 / 4)).
            // Example: stage 165 gives 6^1.7 ≈ 21.03, divided by 4 ≈ 5.26, so 5. Stage 75 or below
            // gives 1.
            if (_stage > 75)
            {
                float t = Mathf.Pow((_stage - 75) / 15f, 1.7f) / 4f;
                if (t < 1)
                    t = 1;
                IronValue = Mathf.Floor(t);     
            }
            else
            {
                IronValue = 1f;
            }
            if (IronValue <= 0)
            {
                IronValue = 1;
            }
        }
        else
            IronValue = 0;
        if (treasure != null)
        {
            ArtifactManager.staticScripts.ShowTreasure(treasure);
        }
        else
        {
            int pieceCount = 1;
            // Below 15 iron, that many pieces drop, each worth 1. At 15 or more, 15 pieces drop,
            // each worth floor(IronValue / 15). Example: 40 gives 15 pieces of 2.
            if (IronValue < 15)
            {
                pieceCount = (int)IronValue;
                IronValue = 1;
            }
            else
            {
                IronValue = IronValue / 15f;
                IronValue = Mathf.Floor(IronValue);
                pieceCount = 15;
            }
            for (int i = 0; i < pieceCount; i++)
            {
                GameObject go = PoolCoin.staticScripts.GetIron();
                go.GetComponent<RubyScripts>().coin = IronValue;
                go.transform.position = transform.position;
                go.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Set by InitBlock. It switches the crack sprites, coin count and coin split to the boss
    /// rules.
    /// </summary>
    private bool _isboss;

    /// <summary>
    /// Applies damage and updates the visuals. isMember triggers the hit flash, which Update later
    /// reverts.
    /// </summary>
    public void AttackBlock(bool isMember, double dmg)
    {
        Hp -= dmg;
        // Hp is kept whole and clamped at 0, so the ratio stays between 0 and 1.
        Hp = System.Math.Floor(Hp);
        if (Hp < 0)
            Hp = 0;
        double ratio = Hp / hp1;
        txt.text = ConvertToDisplay.ConvertDisplay(Hp);
        if (_typeBlock != 6)
        {
            if (isMember)
            {
                blockSpriteRenderer.sprite = spriteAttack;
                _currentTimeBack = 0;
                _isAttack = true;
            }
            // The thresholds are checked in turn, so the lowest one reached wins: a ratio of 0.3
            // sets crack 0, then crack 1. The overlay first appears at 75% HP and needs three
            // entries in lstSpriteDestroy.
            if (ratio <= 0.75)
            {
                GoDestroy.SetActive(true);
                destroySpriteRenderer.sprite = lstSpriteDestroy[0];
            }
            if (ratio <= 0.5)
            {
                destroySpriteRenderer.sprite = lstSpriteDestroy[1];
            }
            if (ratio <= 0.25)
            {
                destroySpriteRenderer.sprite = lstSpriteDestroy[2];
            }
            // The HP bar appears once any damage has been taken.
            if (ratio < 1)
            {
                spineHp.gameObject.SetActive(true);
                spineHp.fill = (float)ratio;
            }

        }
        else
        {
            // Treasure blocks skip the cracks and the bar. They switch to the attack sprite
            // without setting _isAttack, so Update does not switch them back.
            blockSpriteRenderer.sprite = spriteAttack;
        }
    }
    /// <summary>
    /// Đặt mục tiêu
    /// </summary>
    public void SetTarget()
    {
        // Shows the bar and the number for the current HP without changing it; 30 of 120 fills
        // 0.25.
        spineHp.gameObject.SetActive(true);
        spineHp.fill = (float)(Hp / hp1);
        txt.text = ConvertToDisplay.ConvertDisplay(Hp);
    }
    /// <summary>
    /// Lấy số coin dựa trên id
    /// </summary>
    /// <returns>The coin number.</returns>
    public int GetCoinNumber()
    {
        // Bosses always drop 15 coins. Plain blocks drop 1 to 3, since the maximum 4 is exclusive.
        // Ore types 1 to 5 drop 5, 7, 9, 12 and 15. Every other type, treasure included, drops 0.
        if (_isboss)
        {
            return 15;
        }
        switch (_typeBlock)
        {
            case 0:
                return Common.RandomInt(1, 4);
            case 1:
                return 5;
            case 2:
                return 7;
            case 3:
                return 9;
            case 4:
                return 12;
            case 5:
                return 15;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Set thứ tự đè
    /// </summary>
    /// <param name="d">The sorting order.</param>
    public void SetLayer(int d)
    {
        // Only records the order used for effects. Unlike SetLayer1, it leaves the renderers'
        // sortingOrder as it is.
        orderlayer = d;
    }
    /// <summary>
    /// Set thứ tự đè
    /// </summary>
    /// <param name="d">The sorting order.</param>
    public void SetLayer1(int d)
    {       
        if (!_isgetcomponent)
        {
            _isgetcomponent = true;
            blockSpriteRenderer = GoBlock.GetComponent<SpriteRenderer>();
            destroySpriteRenderer = GoDestroy.GetComponent<SpriteRenderer>();
        }
        // The crack overlay sits one order above the block so it draws on top: d = 10 gives block
        // 10, cracks 11 and effects 9.
        blockSpriteRenderer.sortingOrder = d;
        destroySpriteRenderer.sortingOrder = d + 1;
        orderlayer = d;
    }
    #endregion
}
