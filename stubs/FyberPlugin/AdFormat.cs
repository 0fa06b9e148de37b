// Stand-in for the Fyber SDK (FyberPlugin.AdFormat): the ad formats the game asks for.
namespace FyberPlugin {
    public enum AdFormat {
        REWARDED_VIDEO
    }
}
