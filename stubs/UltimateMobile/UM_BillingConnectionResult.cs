// Stand-in for Ultimate Mobile's UM_BillingConnectionResult: the outcome of connecting to billing.
public class UM_BillingConnectionResult {
    public bool isSuccess;

    public UM_BillingConnectionResult(bool success) {
        isSuccess = success;
    }
}
