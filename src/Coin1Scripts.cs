/*
 * Short-lived collected-coin animation. StartMove stores the amount and restarts the Spine
 * skeleton. After TimeLife seconds, it adds the amount to the score and deactivates for reuse.
 */
using UnityEngine;
using System.Collections;

public class Coin1Scripts : MonoBehaviour
{
    private double coin;
    private SkeletonAnimation skeleton;
    public float TimeLife=0.5f;
    // Use this for initialization
    void Awake()
    {
        skeleton = gameObject.GetComponent<SkeletonAnimation>();
    }
    public void StartMove(double coin1)
    {
        coin = coin1;
        gameObject.SetActive(true);
        skeleton.Reset();
        StartCoroutine(OffEffect());
    }
    IEnumerator OffEffect()
    {
        // The score is credited only when the wait ends; deactivating the object earlier stops the
        // coroutine, so nothing is added.
        yield return new WaitForSeconds(TimeLife);
        ScoreManager.staticScripts.UpdateCoin(coin);
        gameObject.SetActive(false);
    }
}
