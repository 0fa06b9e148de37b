// Stand-in for the Fyber SDK (FyberPlugin.Fyber): With(appId).Start() starts nothing and makes no network call.
namespace FyberPlugin {
    public class Fyber {
        private Fyber() {
        }

        public static Fyber With(string appId) {
            return new Fyber();
        }

        public Settings Start() {
            return new Settings();
        }
    }
}
