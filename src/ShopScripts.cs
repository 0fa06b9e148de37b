/*
 * Fills shop item views from parallel inspector lists and runs in-app purchases through
 * UM_InAppPurchaseManager. Start initialises each ItemShop from the list entries at the same index
 * and subscribes to billing events. BuyItem starts a purchase only after billing has connected and
 * while no other purchase is pending. The purchase-finished handler credits rubies and reports the
 * sale to Tapjoy before it allows the next purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopScripts : MonoBehaviour {
    public static ShopScripts instance;
    public TapjoyScripts tapjoyObject;
    public ChangeImgButton BtOfferWall;
    public GameObject ItemOfferWall;

    private bool _connect;
    /// <summary>
    /// These lists are parallel by index. The init loop runs over lstItemShop.Count, so each of the
    /// other lists needs at least that many entries.
    /// </summary>
    public List<string> lstId = new List<string>();
    public List<int> lstValueGet = new List<int>();
    public List<ItemShop> lstItemShop = new List<ItemShop>();
    public List<float> lstCost = new List<float>();
    public List<int> lstBonus = new List<int>();
    public List<Sprite> lstIcon = new List<Sprite>();
    private bool _complete = true;
    void Start() {
        instance = this;
        _connect = false;

        for (int i = 0; i < lstItemShop.Count; i++) {
            lstItemShop[i].Init(lstCost[i].ToString(), lstValueGet[i], lstBonus[i], lstId[i], lstIcon[i]);
        }

        // Billing handlers are subscribed only when this call performs the first initialisation of
        // the manager.
        if (!SA_Singleton<UM_InAppPurchaseManager>.instance.IsInited) {
            SA_Singleton<UM_InAppPurchaseManager>.instance.Init();

            //Subscribing for billing response events
            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += HandleOnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
        }

        TapjoyUnity.TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
        TapjoyUnity.TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
        ItemOfferWall.SetActive(true);
    }
    public void HandlePlacementRequestSuccess(TapjoyUnity.TJPlacement placement) {
    }
    public void HandlePlacementContentDismiss(TapjoyUnity.TJPlacement placement) {
    }

    public void ShowOfferWall() {
        tapjoyObject.ShowOfferWall();
    }
    private void HandleOnPurchaseFlowFinishedAction(UM_PurchaseResult obj) {
        if (obj.isSuccess) {
            // Matches the product id against lstId. Each matching index shows an alert, tracks the
            // price and credits lstValueGet at that index.
            for (int i = 0; i < lstId.Count; i++) {
                if (obj.product.id == lstId[i]) {
                    GameManager.staticScripts.ShowAlert("buy success, you get " + lstValueGet[i] + " ruby");
                    tapjoyObject.TrackPurchase(obj.product.id, lstCost[i]);
                    ScoreManager.staticScripts.UpdateRuby(lstValueGet[i]);
                }
            }
        } else {
            GameManager.staticScripts.ShowAlert("buy fail " + obj.Google_PurchaseInfo);
        }
        // The pending flag is cleared on both success and failure, which re-enables BuyItem.
        _complete = true;
    }
    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
        // Unsubscribes after the first connection result and marks billing as connected whatever
        // that result was.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
        _complete = true;
        _connect = true;
    }
    #region
    public void BuyItem(string id, Animation ani) {
        // Starts a purchase only when connected and none is in flight. Clearing _complete blocks
        // further buys until the purchase handler runs.
        if (_connect && _complete) {
            ani.Play();
            SoundScripts.Sound.PlayChange();
            _complete = false;
            SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(id);
        }

    }
    #endregion
}
