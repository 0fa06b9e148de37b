/*
 * Physics coin spawned from a block. Each enable launches it with a random force. The first
 * contact with a Block plays a sound and adds a small bounce, and any Block contact starts a
 * five-second timer. When the timer ends, or GetCoin is called after a Block contact, a pooled
 * Coin1Scripts object carrying the same value takes its place and this coin deactivates.
 * staticScripts points at whichever coin ran Start last.
 */
using UnityEngine;
using System.Collections;

public class CoinScripts : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    public double coin;
    public static CoinScripts staticScripts;
    private bool _start;
    private bool _col1;
    public bool Col1
    {
        get { return _col1; }
    }
    private int x;
    private int y;
    private bool _isControl;
    // Use this for initialization
    void Awake()
    {
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        staticScripts = this;
    }
    void OnEnable()
    {
        _col1 = false;
        // Upward force is 500 to 549 and sideways force -150 to 150, since Unity's int maximum is
        // exclusive. After AddForce1, the next enable takes x from the second range once, then
        // clears the flag.
        y = Common.RandomInt(500, 550);
        if (!_isControl)
            x = Common.RandomInt(-150, 151);
        else
        {
            _isControl = false;
            x = Common.RandomInt(-10, -151);
        }
        rigidbody2D.AddForce(new Vector2(x, y));
    }
    public void AddForce1(bool left)
    {
        // Only sets the flag that the next OnEnable consumes.
        _isControl = true;
    }
    IEnumerator WaitMove()
    {
        yield return new WaitForSeconds(5f);
        GameObject go = PoolCoin.staticScripts.GetCoin1();
        go.transform.position = transform.position;
        go.GetComponent<Coin1Scripts>().StartMove(coin);
        gameObject.SetActive(false);
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Block"))
        {
            StartCoroutine(WaitMove());
            if (!_col1)
            {
                SoundScripts.Sound.PlayGetCoin();
                _col1 = true;
                // The bounce pushes 60 sideways in the launch direction and 80 up.
                int bounceX = 60;
                if (x < 0)
                    bounceX = -60;
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(bounceX, 80));
            }
        }
    }
    public void GetCoin()
    {
        if (Col1)
        {
            _col1 = false;
            StopCoroutine(WaitMove());
            GameObject go = PoolCoin.staticScripts.GetCoin1();
            go.transform.position = transform.position;
            go.GetComponent<Coin1Scripts>().StartMove(coin);
            gameObject.SetActive(false);
        }
    }
}
