// Stand-in for the Tapjoy SDK (TapjoyUnity.TJActionRequest): never issued here; Completed does nothing.
namespace TapjoyUnity {
    public class TJActionRequest {
        public void Completed() {
        }
    }
}
