// Stand-in for the Tapjoy SDK (TapjoyUnity.TJPlacement): a content request succeeds with no content
// available; ShowContent shows nothing.
using System;

#pragma warning disable 0067 // events this stand-in never raises

namespace TapjoyUnity {
    public class TJPlacement {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;
        public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
        public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

        private readonly string placementName;

        private TJPlacement(string name) {
            placementName = name;
        }

        public static TJPlacement CreatePlacement(string name) {
            return new TJPlacement(name);
        }

        public string GetName() {
            return placementName;
        }

        public bool IsContentAvailable() {
            return false;
        }

        public void RequestContent() {
            // OnRequestSuccess runs before RequestContent returns rather than after a network
            // reply, and OnContentReady never follows.
            if (OnRequestSuccess != null) {
                OnRequestSuccess(this);
            }
        }

        public void ShowContent() {
            Console.WriteLine("Tapjoy: placement " + placementName + " has no content");
        }
    }
}
