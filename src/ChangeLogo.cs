/*
 * Shows titleJp when the language index is 3 and titleEn otherwise, on an Image if isUI is set or
 * on a SpriteRenderer if not. It applies once in Start and again on every OnChangeLanguage event.
 * The handler is removed in OnDestroy, so a destroyed logo is no longer called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLogo : MonoBehaviour
{
    public Sprite titleJp;
    public Sprite titleEn;
    public bool isUI= true;
    // Use this for initialization
    void Start()
    {
        OnChangeLanguage();
        ChangeLang.OnChangeLanguage += HandleOnChangeLanguage;
    }
    void OnDestroy()
    {
        ChangeLang.OnChangeLanguage -= HandleOnChangeLanguage;
    }

    void HandleOnChangeLanguage(int id)
    {
        OnChangeLanguage();
    }
    public void OnChangeLanguage()
    {
        int id = ChangeLang.GetIdLanguage();
        if (id == 3)
        {
            if(isUI)
            gameObject.GetComponent<Image>().sprite = titleJp;
            else
            gameObject.GetComponent<SpriteRenderer>().sprite = titleJp;
        }
        else
        {
            if(isUI)
            gameObject.GetComponent<Image>().sprite = titleEn;
            else
            gameObject.GetComponent<SpriteRenderer>().sprite = titleEn;
        }
    }
}
