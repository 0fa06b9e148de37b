/*
 * Copies the screen area between two world points into a new sprite shown in img2, once Start1
 * starts the capture coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class testscreenshot1 : MonoBehaviour {

    public Transform pos;
    public Transform pos2;

    public Camera YourCamera;
    public Image img;
    public Image img2;

    public Rect LassoRect;
    // Use this for initialization
    void Start () {
    }

    public void Start1()
    {
        StartCoroutine(CaptureScreen());
    }

    public IEnumerator CaptureScreen()
    {
        // Wait till the last possible moment before screen rendering
        yield return new WaitForEndOfFrame();
        float wi = img.rectTransform.rect.width;
        float he = img.rectTransform.rect.height;
        // pos must map to the lower-left and pos2 to the upper-right corner on screen, since width
        // and height are their differences: points at (100,50) and (300,250) give a 200 by 200
        // texture read from (100,50).
        Vector3 pos1 = Camera.main.WorldToScreenPoint(pos.position);
        Vector3 pos22 = Camera.main.WorldToScreenPoint(pos2.position);
        int w = (int)(pos22.x - pos1.x);
        int h = (int)(pos22.y - pos1.y);
        Debug.Log(pos22.x - pos1.x);
        Texture2D tex = new Texture2D(w, h, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(pos1.x, pos1.y, w, h), 0, 0);
        // Apply uploads the read pixels before the texture is wrapped in a sprite pivoted at its
        // center.
        tex.Apply();
        img2.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    void test()
    {
        
    }
}
