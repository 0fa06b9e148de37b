// Stand-in for Ultimate Mobile's UM_InAppPurchaseManager: billing connects (answered on the next frame,
// as a store would), and every purchase answers unpaid, unless a test has called
// TestApproveNextPurchase. No store or network is used.
using System;
using System.Collections;

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager> {
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
    public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;

    private static bool approveNext;

    public bool IsInited { get; private set; }

    // For tests only: the next purchase succeeds.
    public static void TestApproveNextPurchase() {
        approveNext = true;
    }

    public void Init() {
        IsInited = true;
        StartCoroutine(Connect());
    }

    private IEnumerator Connect() {
        yield return null;
        if (OnBillingConnectFinishedAction != null) {
            OnBillingConnectFinishedAction(new UM_BillingConnectionResult(true));
        }
    }

    public void Purchase(string productId) {
        bool paid = approveNext;
        approveNext = false;
        Console.WriteLine("Purchase " + productId + ": " + (paid ? "paid (test)" : "unpaid"));
        if (OnPurchaseFlowFinishedAction != null) {
            OnPurchaseFlowFinishedAction(new UM_PurchaseResult(productId, paid));
        }
    }
}
