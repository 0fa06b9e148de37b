// Stand-in for Ultimate Mobile's UM_ShareUtility: nothing is posted; the post-result event
// (IOSSocialManager) is raised with an unsuccessful result.
using System;
using UnityEngine;

public static class UM_ShareUtility {
    public static void FacebookShare(string text, Texture2D image) {
        Console.WriteLine("Share (Facebook, not posted): " + text);
        IOSSocialManager.RaiseFacebookPostResult(new ISN_Result(false));
    }

    public static void TwitterShare(string text, Texture2D image) {
        Console.WriteLine("Share (Twitter, not posted): " + text);
        IOSSocialManager.RaiseTwitterPostResult(new ISN_Result(false));
    }
}
