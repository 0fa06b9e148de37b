// Stand-in for the Fyber SDK (FyberPlugin.Settings): returned by Fyber.Start; holds nothing.
namespace FyberPlugin {
    public class Settings {
    }
}
