// Stand-in for iOS Native's IOSSocialManager: the post-result events, raised by UM_ShareUtility.
using System;

/// <summary>
/// Post-result events; the internal Raise methods invoke any subscribers.
/// </summary>
public static class IOSSocialManager {
    public static event Action<ISN_Result> OnFacebookPostResult;
    public static event Action<ISN_Result> OnTwitterPostResult;

    internal static void RaiseFacebookPostResult(ISN_Result result) {
        if (OnFacebookPostResult != null) {
            OnFacebookPostResult(result);
        }
    }

    internal static void RaiseTwitterPostResult(ISN_Result result) {
        if (OnTwitterPostResult != null) {
            OnTwitterPostResult(result);
        }
    }
}
