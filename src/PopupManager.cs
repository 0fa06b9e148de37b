using UnityEngine;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour
{
    private static PopupManager instance = null;
    public static PopupManager Instance
    {
        get
        {
            return instance;
        }
        set { }
    }
    List<GameObject> lstShow = new List<GameObject>();
    /// <summary>
    /// Keeps one instance across scene loads. A second copy destroys only this component and leaves
    /// its GameObject in place.
    /// </summary>
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this);
        }
    }
    /// <summary>
    /// A popup shown twice is listed twice, and HidePopup removes only one entry per call.
    /// </summary>
    public void ShowPopup(GameObject go)
    {
        go.SetActive(true);
        lstShow.Add(go);
    }
    public void HidePopup(GameObject go)
    {
        go.SetActive(false);
        int index = lstShow.IndexOf(go);
        if (index >= 0)
        {
            lstShow.RemoveAt(index);
        }
    }
}
