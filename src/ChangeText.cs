/*
 * Fills a UI Text with the GetCommon string for ID plus the Admore suffix, in Start and again
 * after every language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeText : MonoBehaviour
{
    Text txt1;
    public string ID;
    private int _currentId;
    public string Admore = string.Empty;
    // Use this for initialization
    void Start()
    {
        txt1 = gameObject.GetComponent<Text>();
        OnChangeLanguage();
        // Subscribed after the first fill and removed again in OnDestroy.
        ChangeLang.OnChangeLanguage += HandleOnChangeLanguage;
    }
    void OnDestroy()
    {
        ChangeLang.OnChangeLanguage -= HandleOnChangeLanguage;
    }

    void HandleOnChangeLanguage(int id)
    {
        _currentId = id;
        OnChangeLanguage();
    }
    public void OnChangeLanguage()
    {
        txt1.text = ChangeLang.GetCommon(ID) + Admore;
    }
}
