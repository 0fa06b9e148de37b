/*
 * Keeps one menu title visible: ShowTopMenu hides all five title objects, then activates the one
 * matching the given TopMenuType.
 */
using UnityEngine;

public class TopMenuScripts : MonoBehaviour {
	public GameObject titleCharacter;
	public GameObject titleDev;
	public GameObject titleShop;
	public GameObject titleAchiv;
	public GameObject titleConfig;
	// Use this for initialization
	void Start () {
	}
	public void ShowTopMenu(TopMenuType top){
		titleConfig.SetActive (false);
		titleAchiv.SetActive (false);
		titleShop.SetActive (false);
		titleDev.SetActive (false);
		titleCharacter.SetActive (false);
		switch (top) {
		case TopMenuType.Character:
			titleCharacter.SetActive (true);
			break;
		case TopMenuType.Dev:
			titleDev.SetActive (true);
			break;
		case TopMenuType.Shop:
			titleShop.SetActive (true);
			break;
		case TopMenuType.Achivement:
			titleAchiv.SetActive (true);
			break;
		// Any value without its own case, Config included, shows the config title.
		default:
			titleConfig.SetActive (true);
			break;
		}
	}
}
