/*
 * Holds the current language as a static index and serves localized strings from two JSON row
 * tables passed to Init. Awake restores the stored choice, or picks one from the system language
 * and saves it. ChangeLanguage stores a new choice and raises OnChangeLanguage, so listeners such
 * as ChangeLogo and ChangeText refresh. The index doubles as a column number: GetText reads that
 * column directly, while GetCommon reads two columns to its left.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class ChangeLang : MonoBehaviour
{
    public delegate void OnChangeLang(int id);
    public static event OnChangeLang OnChangeLanguage;
    private static int idlanguage;

    private static List<JSONObject> lstLanguage = new List<JSONObject>();
    private static List<JSONObject> lstLanguage1 = new List<JSONObject>();
    void Awake()
    {
        if (PlayerPrefs.HasKey(Common.KeyStoreLanguage))
        {
            idlanguage = PlayerPrefs.GetInt(Common.KeyStoreLanguage);
        }
        else
        {
            // Without a saved choice the default is 4, replaced for the six mapped system
            // languages. The result is saved, so later launches skip this step.
            idlanguage = 4;
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Japanese:
                    idlanguage = 3;
                    break;
                case SystemLanguage.Vietnamese:
                    idlanguage = 5;
                    break;
                case SystemLanguage.Korean:
                    idlanguage = 6;
                    break;
                case SystemLanguage.ChineseSimplified:
                    idlanguage = 7;
                    break;
                case SystemLanguage.ChineseTraditional:
                    idlanguage = 8;
                    break;
                case SystemLanguage.Spanish:
                    idlanguage = 9;
                    break;
            }
            PlayerPrefs.SetInt(Common.KeyStoreLanguage, idlanguage);
        }
    }
    /// <summary>
    /// Must run before GetText or GetCommon. Until then the lists are empty and lookups return
    /// their not-found results.
    /// </summary>
    public static void Init(List<JSONObject> lst, List<JSONObject> lst1)
    {
        lstLanguage = lst;
        lstLanguage1 = lst1;
    }

    public void ChangeLanguage(int id)
    {
        // When no listener is subscribed, nothing changes, not even the saved value.
        if (OnChangeLanguage != null)
        {
            SoundScripts.Sound.PlayChange();
            idlanguage = id;
            PlayerPrefs.SetInt(Common.KeyStoreLanguage, idlanguage);
            OnChangeLanguage(id);
        }
    }
    public static string GetText(string column, string id)
    {
        foreach (var v in lstLanguage)
        {
            // A row matches when its column 2 number, as text, equals id and its column 1 string
            // equals column. Literal backslash-n and backslash-quote sequences become a newline
            // and a quote.
            if (id == v.list[2].n.ToString() && column == v.list[1].str)
            {
                string text = v.list[idlanguage].str;
                text = text.Replace("\\n", "\n");
                text = text.Replace("\\\"", "\"");
                return text;
            }    
        }

        return string.Empty;
    }
    public static string GetCommon(string id)
    {
        // Rows here are keyed by column 0, and the language column is shifted by 2, so language 4
        // reads column 2. A missing id returns the id with " not found" appended.
        int idlang1 = idlanguage - 2;
        foreach (var v in lstLanguage1)
        {
            if (id == v.list[0].n.ToString())
            {
                string text = v.list[idlang1].str;
                text = text.Replace("\\n", "\n");
                text = text.Replace("\\\"", "\"");
                return text;
            }    
        
    
        }
        return id + " not found";
    }
    public static int GetIdLanguage()
    {
        return idlanguage;
    }
    /// <summary>
    /// Title of the game.
    /// </summary>
    /// <returns>The title.</returns>

    public static string GetTitle()
    {
        // Only language 3 gets the alternate title; every other id uses the default.
        if (idlanguage == 3)
        {
            return "進め！ユグドラ探検隊";
        }
        return "Terra Caravan";
    }
}
