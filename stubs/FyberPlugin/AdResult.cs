// Stand-in for the Fyber SDK (FyberPlugin.AdResult): the result of a finished ad; none is ever made here.
namespace FyberPlugin {
    public class AdResult {
        public AdFormat AdFormat { get; private set; }
        public string Status { get; private set; }
        public string Message { get; private set; }

        private AdResult() {
        }
    }
}
