// Stand-in for Ultimate Mobile's UM_PurchaseResult (with its UM_InAppProduct): the outcome of a purchase.
public class UM_PurchaseResult {
    public class UM_InAppProduct {
        public string id;
    }

    public bool isSuccess;
    public UM_InAppProduct product;
    public string Google_PurchaseInfo = "";

    public UM_PurchaseResult(string productId, bool success) {
        product = new UM_InAppProduct { id = productId };
        isSuccess = success;
    }
}
