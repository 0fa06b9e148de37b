// Stand-in for the Fyber SDK (FyberPlugin.RewardedVideoRequester): every request answers "no ad"
// (FyberCallback.AdNotAvailable), with no network call.
namespace FyberPlugin {
    public class RewardedVideoRequester {
        private RewardedVideoRequester() {
        }

        public static RewardedVideoRequester Create() {
            return new RewardedVideoRequester();
        }

        public void Request() {
            FyberCallback.RaiseAdNotAvailable(AdFormat.REWARDED_VIDEO);
        }
    }
}
