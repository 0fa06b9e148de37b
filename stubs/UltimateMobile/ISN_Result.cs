// Stand-in for iOS Native's ISN_Result: whether an operation succeeded.
public class ISN_Result {
    public bool IsSucceeded { get; private set; }

    public ISN_Result(bool success) {
        IsSucceeded = success;
    }
}
