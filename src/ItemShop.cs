/*
 * Displays one shop offer and forwards its purchase. Init must run before BuyRuby, because it
 * stores the store id that BuyRuby passes, together with this item's animation, to
 * ShopScripts.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemShop : MonoBehaviour
{
	private string idstore;
	public Image icon;
	public TextMeshProUGUI txtCost;
	public ImageTextScripts txtRubyGet;
	public TextMeshProUGUI txtBonus;

	public GameObject iconSale;
	public GameObject iconRuby;
	public GameObject lbSale;
	private string s = "$";
	private string s1 = "%";
	public Animation ani;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void Init (string cost, int ruby, int bonus, string id, Sprite ic)
	{
		icon.sprite = ic;
		txtCost.text = s + cost;
		txtRubyGet.SetText (ruby.ToString ());
		// A positive bonus shows the percent text along with the sale icon, ruby icon and label; a
		// bonus of zero or less hides all four.
		if (bonus > 0) {
			txtBonus.text = bonus + s1;
			txtBonus.gameObject.SetActive (true);
			iconSale.SetActive (true);
			iconRuby.SetActive (true);
			lbSale.SetActive (true);
		} else {
			txtBonus.gameObject.SetActive (false);
			iconSale.SetActive (false);
			iconRuby.SetActive (false);
			lbSale.SetActive (false);
		}
		idstore = id;
	}

	public void BuyRuby ()
	{
		ShopScripts.instance.BuyItem (idstore, ani);
	}
}
