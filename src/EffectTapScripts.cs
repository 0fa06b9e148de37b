/*
 * Auto-hiding tap effect: each time it is enabled, it starts a timer and deactivates itself after
 * TimeLife seconds, so activating it again replays it.
 */
using UnityEngine;
using System.Collections;

public class EffectTapScripts : MonoBehaviour {

    public float TimeLife = 0.5f;

    void Start () {
    }

    void OnEnable()
    {
        StartCoroutine(OffEffect());
    }

    IEnumerator OffEffect()
    {
        yield return new WaitForSeconds(TimeLife);
        this.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        StopCoroutine(OffEffect());
        this.gameObject.SetActive(false);
    }
}
