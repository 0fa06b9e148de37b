// Stand-in for the Fyber SDK (FyberPlugin.FyberCallback): the ad events. Only AdNotAvailable is ever
// raised (by a request), since no ad is ever available.
using System;

#pragma warning disable 0067 // events this stand-in never raises

namespace FyberPlugin {
    public static class FyberCallback {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;

        internal static void RaiseAdNotAvailable(AdFormat format) {
            if (AdNotAvailable != null) {
                AdNotAvailable(format);
            }
        }
    }
}
