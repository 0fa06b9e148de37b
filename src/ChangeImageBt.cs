/*
 * Swaps a button image between its chosen and normal sprites. ChangeImage also makes the image the
 * last sibling, so it draws above the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageBt : MonoBehaviour
{
    public Image imgBt;
    public Sprite spriteChose;
    public Sprite spriteNormal;

    // Use this for initialization
    void Start()
    {

    }

    public void ChangeImage(bool isChose,int x)
    {
        if (isChose)
        {
            imgBt.sprite = spriteChose;
        }
        else
        {
            imgBt.sprite = spriteNormal;
        }
        imgBt.transform.SetAsLastSibling();
    }
}
