// Stand-in for the Fyber SDK (FyberPlugin.RequestError): a failed request; none is ever made here.
namespace FyberPlugin {
    public class RequestError {
        public string Description { get; private set; }

        private RequestError() {
        }
    }
}
