/*
 * Shows a number of up to four digits by giving each character's Image the sprite indexed by that
 * digit and hiding the unused Images.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageTextScripts : MonoBehaviour
{

    public List<Image> lst;
    public List<Sprite> lstSprite;
    void Start()
    {
       
    }
    /// <summary>
    /// txt must hold only digits, with no more characters than lst has. "12" fills lst[0] and
    /// lst[1] and hides lst[2] and lst[3].
    /// </summary>
    public void SetText(string txt)
    {
        float DeltaX = 0;
        for (int i = 0; i < txt.Length; i++)
        {
            lst[i].gameObject.SetActive(true);
            lst[i].sprite = lstSprite[int.Parse(txt[i].ToString())];
            
        }
        if (txt.Length < 4)
        {
            for (int i = txt.Length; i < 4; i++)
            {
                lst[i].gameObject.SetActive(false);
            }
        }
    }

}
