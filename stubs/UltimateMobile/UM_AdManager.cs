// Stand-in for Ultimate Mobile's UM_AdManager: no interstitial ever loads, so the events are never
// raised; nothing is shown and no network call is made.
using System;

#pragma warning disable 0067 // events this stand-in never raises

public class UM_AdManager : SA_Singleton<UM_AdManager> {
    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialClosed;

    public void Init() {
    }

    public void LoadInterstitialAd() {
    }

    public void ShowInterstitialAd() {
        Console.WriteLine("UM_AdManager: no interstitial to show");
    }
}
