// Stand-in for the ad service (UnityEngine.Advertisements): no ads are fetched or shown. It is
// supported, ready once initialised, records each placement shown (Engine.adsShown), and reports a view
// with options as watched to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool initialized;
        public static bool isSupported => true;
        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId) => Engine.adsShown.Add(placementId);
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Show(placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
