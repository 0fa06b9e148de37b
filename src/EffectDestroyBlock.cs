/*
 * Shows a block-break effect for TimeLife seconds: SetOrderLayer activates it, sets the front
 * mesh's sorting order, and starts a timer that resets both animations and hides the object again.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class EffectDestroyBlock : MonoBehaviour {

    public SkeletonAnimation back, front;
    public MeshRenderer meshBack, meshFront;
    public float TimeLife = 0.5f;

    private void Awake()
    {
        
    }

    void Start () {
    }

    void OnEnable()
    {
    }

    IEnumerator OffEffect()
    {
        yield return new WaitForSeconds(TimeLife);
        back.Reset();
        front.Reset();
        this.gameObject.SetActive(false);
    }

    public void SetOrderLayer(int d)
    {
        // The object must be active before StartCoroutine, because Unity cannot start a coroutine
        // on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(OffEffect());
        meshFront.sortingOrder = d;
    }
}
