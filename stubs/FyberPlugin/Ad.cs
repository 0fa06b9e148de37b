// Stand-in for the Fyber SDK (FyberPlugin.Ad): an available ad; none is ever made here.
namespace FyberPlugin {
    public class Ad {
        public AdFormat AdFormat { get; private set; }
        public string PlacementId { get; private set; }

        private Ad() {
        }

        public void Start() {
        }
    }
}
