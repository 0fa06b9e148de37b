/*
 * Wraps the Tapjoy SDK. It connects at start, requests and shows a video placement ("Post") and an
 * offer-wall placement ("Shop"), and tracks purchases and user level. It also turns increases in
 * the currency balance into rubies. After a successful connect, and whenever the app resumes, a
 * coroutine waits 3.5 seconds and asks for the balance. The response is compared with the last
 * balance stored under "TotalCoinGet" and the difference is credited. Request results set
 * _isHaveVideo and _isHaveOfferWall for callers to check.
 */
using UnityEngine;
using System.Collections;
using TapjoyUnity;

public class TapjoyScripts : MonoBehaviour {
    private TJPlacement _placementShop;
    private TJPlacement _placement;
    private string _placementName = "Post";
    private int cointAds;
   
    private int totalCoinEarn;

    private int totalCoinGet;
    private bool isConnected;
    public bool _isHaveVideo;
    public bool _isHaveOfferWall;
    private bool _completeVideoPost;
    void Start() {
        Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        Tapjoy.OnConnectFailure += HandleConnectFailure;

        Tapjoy.OnOffersResponse += HandleShowOffers;
        
         TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
         TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;

         TJPlacement.OnContentReady += HandlePlacementContentReady;
         TJPlacement.OnContentShow += HandlePlacementContentShow;
         TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;

        TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
        TJPlacement.OnRewardRequest += HandleOnRewardRequest;

        Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
        Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;

        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
        if (PlayerPrefs.HasKey("TotalCoinGet")) {
            totalCoinGet = PlayerPrefs.GetInt("TotalCoinGet");
        }
        TapjoyConnect();
    }

    public void TapjoyConnect() {
        // Stays false until the connect-success handler runs; every request and tracking call
        // checks it.
        isConnected = false;
        Tapjoy.Connect("YOUR_TAPJOY_SDK_KEY");
    }

    public void HandleConnectSuccess() {
        isConnected = true;
        StartCoroutine(RequestCurrency());
    }
    public void HandleConnectFailure() {
        isConnected = false;
    }

    public void RequestVideo() {
        // Cleared up front; only a successful request with content available sets it again.
        _isHaveVideo = false;
        if (isConnected) {
            _placement = TJPlacement.CreatePlacement(_placementName);
            if (_placement != null) {
                _placement.RequestContent();
            }
        }
    }

    #region Placement

    public void HandlePlacementRequestSuccess(TJPlacement placement) {
        // These handlers are shared by all placements, so the placement name decides which flag
        // changes.
        if (placement.IsContentAvailable() && placement.GetName() == _placementName) {
                _isHaveVideo = true;
        }
        if (placement.IsContentAvailable() && placement.GetName() == "Shop") {
            _isHaveOfferWall = true;
        }
    }

    public void HandlePlacementRequestFailure(TJPlacement placement, string error) {
        if (placement.GetName() == _placementName)
            _isHaveVideo = false;
    }

    public void HandlePlacementContentReady(TJPlacement placement) {
    }

    public void HandlePlacementContentShow(TJPlacement placement) {
    }

    public void HandlePlacementContentDismiss(TJPlacement placement) {
    }


    IEnumerator RequestCurrency() {
        // While true, resuming the app will not start another balance request. It is cleared only
        // by the balance response, and it starts true, so resumes before the first response add
        // nothing.
        isrequesting = true;
        yield return new WaitForSeconds(3.5f);
        Tapjoy.GetCurrencyBalance();
    }
    private bool isrequesting = true;
    #region PURCHASE_AND_REWARD
    void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
    {
        //Send a response back to Tapjoy
        request.Completed();
    }
    void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
    {
        // Send a response back to Tapjoy.
        request.Completed();
    }
    #endregion
    #endregion
    #region
    public void ShowTapJoy() {
        // Shows the last placement created by RequestVideo.
        _placement.ShowContent();
    }
    #endregion

    public  void TrackPurchase(string id , float price) {
        if (isConnected) {
            // Only reported while connected; the price is sent in USD.
            Tapjoy.TrackPurchase(id,
                        "USD",
                        price);
        }
    }

    public void SetLevel(int x) {
        if (isConnected) {
            Tapjoy.SetUserLevel(x);
        }
    }

    public void RequestShopOfferWall() {
        _isHaveOfferWall = false;
        if (isConnected) {
            _placementShop = TJPlacement.CreatePlacement("Shop");
            if (_placementShop != null) {
                _placementShop.RequestContent();
            }
        }
    }

    public void ShowOfferWall() {
        Tapjoy.ShowOffers();
    }

    public void HandleEarnedCurrency(string currencyName, int amount) {
    }

    public void HandleGetCurrencyBalanceResponse(string currencyName, int balance) {
        isrequesting = false;
        // The first response records a baseline without crediting anything. After that, a positive
        // change is credited: stored 120 and balance 150 gives 30 rubies and stores 150. A lower
        // balance only lowers the stored baseline.
        if (!PlayerPrefs.HasKey("TotalCoinGet")) {
            totalCoinGet = balance;
            PlayerPrefs.SetInt("TotalCoinGet", totalCoinGet);
        } else {
            int temp = balance - totalCoinGet;
            totalCoinGet = balance;
            if (temp > 0) {
                ScoreManager.staticScripts.UpdateRuby(temp);
                GameManager.staticScripts.ShowAlert("you get " + temp + " Ruby");
            }
            PlayerPrefs.SetInt("TotalCoinGet", totalCoinGet);
        }
    }

    public void HandleAwardCurrencyResponse(string currencyName, int balance) {
    }




    public    void HandleShowOffers() {
    }


    private void OnApplicationPause(bool pause) {
        // On resume, checks the balance again unless a request is already in progress.
        if (!pause) {
            if (!isrequesting) {
                StartCoroutine(RequestCurrency());
            }
        }

    }
}
