/*
 * At start, sets goScale's AspectRatioFitter to the camera aspect times 1.875; an aspect of 0.5625
 * gives about 1.055.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangScaleCanvas1 : MonoBehaviour
{
    public GameObject goScale;

    // Use this for initialization
    void Start()
    {
        float t = Camera.main.aspect * 1.25f / 0.6666667f;
        goScale.GetComponent<AspectRatioFitter>().aspectRatio = t;
    }

}
