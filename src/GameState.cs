/*
 * Maps the Escape key to closing the topmost open panel, or to quitting when nothing is open.
 * Checks run in a fixed priority order: any active panel in lst1 or the tutorial blocks the key,
 * the two return boards close themselves, and otherwise the first active panel in lst is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState : MonoBehaviour {
    public static GameState staticScripts;

    public GameObject pPopUp;
    public GameObject pMain;
    public GameObject Loading;
    public GameObject pTutorial;
    public TutorialPopUpScript tutorial;
    public GameObject PMenu;
    public GameObject pReturn1, pReturn2;
    public List<GameObject> lst1 = new List<GameObject>();
    public List<GameObject> lst = new List<GameObject>();

    // Use this for initialization
    void Start () {
        staticScripts = this;
    }
    public void ShowLoading() {
        Loading.SetActive(true);
    }
    public void HideLoading() {
        Loading.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            BackKeyPress();
        }
    }

    /// <summary>
    /// The order of checks is the priority, and each branch returns so that only one action happens
    /// per press.
    /// </summary>
    void BackKeyPress() {
        foreach (var val in lst1) {
            if (val.activeInHierarchy) {
                return;
            }
        }
        if (pTutorial.activeInHierarchy) {
            return;
        }
        if (pReturn2.activeInHierarchy) {

            ReturnGameScripts.staticScripts.HideBoardShare();
            return;
        }
        if (pReturn1.activeInHierarchy) {

            ReturnGameScripts.staticScripts.HideBoradConfirmReturn();
            return;
        }
        foreach (var val in lst) {
            if (val.activeInHierarchy) {
                // The menu closes through UIManager; other panels play the change sound and are
                // deactivated.
                if (val == PMenu) {
                    UIManager.instance.Hide();
                } else {
                    SoundScripts.Sound.PlayChange();
                    val.SetActive(false);
                }
                return;
            }
        }
        // Reached only when no listed panel is active.
        Application.Quit();
    }
   
}
