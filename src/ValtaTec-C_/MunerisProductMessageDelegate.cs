/*
 * Product message callback whose handler does nothing with the received message.
 */
using Muneris;
using Muneris.VirtualStore;

public class MunerisProductMessageDelegate : IMunerisCallback, IProductMessageCallback {
    public void OnProductMessageReceive(ProductMessage productMessage) {
    }
}
