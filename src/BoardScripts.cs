/*
 * Closes a panel: plays the change sound, then deactivates its own GameObject.
 */
using UnityEngine;

public class BoardScripts : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void Hide()
    {
        SoundScripts.Sound.PlayChange();
        gameObject.SetActive(false);
    }
}
