/*
 * Shared static constants and helpers: layout spacing, store addresses, storage key names and JSON
 * column names. It also holds random-number wrappers, placeholder text formatting and JSONObject
 * conversions.
 */
using UnityEngine;
using System;

/// <summary>
/// Tất cả định dạng
/// </summary>
public class Common : MonoBehaviour
{
    /// <summary>
    /// Khoảng cách để block sát nhau
    /// </summary>
    public static string AppVersion= "1.1.3";
	public static float distanceX=1.035f;
    public static float distanceY;
    public static float distanceLayer = 0.96f;
    public static float distaneZ ;
    public static string UrlRateIos = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
	public static string UrlRateAndroid = "market://details?id=YOUR_PACKAGE_ID";
    public static string UrlIos = "https://store.example/ios";
	public static string UrlAndroid = "https://store.example/android";
    public static string UrlStore = "http://store.example/";
    /// <summary>
    /// Name of the PlayerPrefs entry ChangeLang reads and writes for the chosen language.
    /// </summary>
    public static string KeyStoreLanguage= "Language";
    public static string KeyStorePointReturn="PointRankingReturn";
    public static string KeyStoreStageRank="StageStartRanking";
    public static string KeyStoreNameUser="NameUser";
    public static string KeyStoreRank="RankPlayer";
    public static string KeyStoreGroupId="GroupId";
    public static string KeyTutorial1= "Tutorial1";
    public static string KeyTutorial2= "Tutorial2";
    public static string KeyTutorial3= "Tutorial3";
    public static string KeyTutorial4= "Tutorial4";
    public static string KeyTutorial5= "Tutorial5";
    public static string KeyTutorial6= "Tutorial6";
    public static string KeyTutorial7= "Tutorial7";
    public static string KeyTutorial8= "Tutorial8";
    public static string KeyTutorial82= "Tutorial82";
    public static string KeyTutorial9= "Tutorial9";
    public static string KeyTutorial92= "Tutorial92";
    public static string Member_Id = "member_id";
    public static string HeroSkill_Id="hero_skill_id";
    public static string HeroSkill_Effect="hero_skill_effect";
    public static string Member_Skill_Id="skill_member";
    public static string HeroSkill_Id_Des = "hero_skill_id";
    public static string Effect_Type_Id="ettect_type_id";
    public static string Achivement_Id="achivement_id";
    public static string Artifact_Id="artifact_id";
	public static string Artifact_Memo="artifact_memo";
	public static string Member_Memo="member_memo";
	public static string KeyReturnStore="ReturnGame";
	public static string KeyCoinStore="coin";
	public static string KeyIronStore="iron";
	public static string KeyRubyStore="ruby";
	public static string KeyBlockStore="block";
    public static string KeyVideoAds="TypeAds";
    public static string KeyNotification="OnNotification";
    /// <summary>
    /// Wraps Unity's integer Random.Range, whose maximum is exclusive: RandomInt(0, 5) yields 0 to
    /// 4.
    /// </summary>
    public static int RandomInt(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }
    /// <summary>
    /// Convert từ Text sang Text hiện thị cho UI.
    /// </summary>
    /// <returns>The text.</returns>
    /// <param name="text">Text.</param>
    /// <param name="value">Value.</param>
    public static string ConvertText(string text, float value)
    {
        float percent;
        // The "[%A]%" token is tested first because any text containing it also contains "[%A]".
        // The value is taken as a fraction: 0.257 becomes floor(25.7) = 25, replacing every
        // occurrence of the token.
        if (text.Contains("[%A]%"))
        {
            percent = value * 100f;
            percent = Mathf.Floor(percent);
            return text.Replace("[%A]%", percent.ToString());
        }
        else if (text.Contains("[%A]"))
        {
            // The plain token gets the floored value, so 3.9 becomes 3. Text with neither token is
            // returned unchanged.
            value = Mathf.Floor(value);
            return text.Replace("[%A]", value + string.Empty);
        }



        return text;
    }
    /// <summary>
    /// Convert từ Text sang Text hiện thị cho UI.
    /// </summary>
    /// <returns>The text.</returns>
    /// <param name="text">Text.</param>
    /// <param name="value">Value.</param>
    public static string ConvertTextOnlyGetValue(string text, float value)
    {
        float percent;
        // Same detection as ConvertText, but returns only the number: 0.257 gives "25%", 3.9 gives
        // "3", and text with no token comes back as it is.
        if (text.Contains("[%A]%"))
        {
            percent = value * 100f;
            percent = Mathf.Floor(percent);
            return percent+"%";
        }
        else if (text.Contains("[%A]"))
        {
            value = Mathf.Floor(value);
            return value.ToString();
        }



        return text;
    }
    public static float RandomFloat(float min, float max)
    {
        // Unity's float Range includes the maximum, unlike the int overload.
        return UnityEngine.Random.Range(min, max);
    }
    public static int JsonObjectToInt(JSONObject obj)
    {
        // Strings go through int.Parse, which throws on non-numeric text. Numbers are formatted
        // and parsed again, so they must be whole. Any other JSON type gives -1.
        switch (obj.type)
        {
            case JSONObject.Type.STRING:
                return int.Parse(obj.str);
            case JSONObject.Type.NUMBER:
                return int.Parse(obj.n.ToString());
            default:
                return -1;
            
        }
    }
    public static float JsonObjectToFloat(JSONObject obj)
    {
        // Strings are parsed with float.Parse, numbers are returned as they are, and other types
        // give 0.
        switch (obj.type)
        {
            case JSONObject.Type.STRING:
                return float.Parse(obj.str);
            case JSONObject.Type.NUMBER:
                return (obj.n);
            default:
                return 0;
            
        }
    }
    public static string JsonObjectToString(JSONObject obj)
    {
        // Strings return their raw text and numbers their JSON text form. Any other type gives the
        // string "-1".
        switch (obj.type)
        {
            case JSONObject.Type.STRING:
                return (obj.str);
            case JSONObject.Type.NUMBER:
                return obj.ToString();
            default:
                return "-1";
        }
    }
}
