// Stand-in for the Tapjoy SDK (TapjoyUnity.Tapjoy): Connect succeeds with no network call, there are
// no offers, and the currency balance is always 0.
using System;

#pragma warning disable 0067 // events this stand-in never raises

namespace TapjoyUnity {
    public static class Tapjoy {
        private const string CurrencyName = "Currency";

        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action OnOffersResponse;
        public static event Action<string, int> OnEarnedCurrency;
        public static event Action<string, int> OnAwardCurrencyResponse;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;

        /// <summary>
        /// sdkKey is ignored, and OnConnectSuccess runs before Connect returns, so a handler added
        /// afterwards never hears of the connection.
        /// </summary>
        public static void Connect(string sdkKey) {
            Console.WriteLine("Tapjoy: connected (stand-in, no network)");
            if (OnConnectSuccess != null) {
                OnConnectSuccess();
            }
        }

        public static void GetCurrencyBalance() {
            if (OnGetCurrencyBalanceResponse != null) {
                OnGetCurrencyBalanceResponse(CurrencyName, 0);
            }
        }

        public static void ShowOffers() {
            Console.WriteLine("Tapjoy: offer wall has no offers");
        }

        public static void TrackPurchase(string productId, string currencyCode, double price) {
            Console.WriteLine("Tapjoy: track purchase " + productId + " " + price + " " + currencyCode);
        }

        /// <summary>
        /// Does nothing with the level.
        /// </summary>
        public static void SetUserLevel(int level) {
        }
    }
}
