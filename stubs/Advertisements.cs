// Stand-in for the ads service (UnityEngine.Advertisements): showing a placement prints
// "ad: PLACEMENT" and reports it finished to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public static class Advertisement
    {
        public static void Show(string placementId, Action<ShowResult> onResult = null)
        {
            Console.WriteLine("ad: " + placementId);
            if (onResult != null) onResult(ShowResult.Finished);
        }
    }
}
