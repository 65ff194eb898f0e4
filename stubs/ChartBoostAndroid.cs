// Stand-in for the Chartboost Android plug-in. No advert is fetched: interstitials and more-apps
// pages are cached only after init and shown only from the cache; it counts what it showed.
using System.Collections.Generic;

public static class ChartBoostAndroid
{
    static readonly HashSet<string> cached = new HashSet<string>();
    static bool inited, moreAppsCached;

    /// <summary>host-only: how many interstitials and more-apps pages were shown.</summary>
    public static int interstitialsShown, moreAppsShown, inits;

    public static void init(string appId, string appSignature) { inited = true; inits++; }
    public static void cacheInterstitial(string location) { if (inited) cached.Add(location ?? "Default"); }
    public static void cacheMoreApps() => moreAppsCached = inited;
    public static bool hasCachedInterstitial(string location) => cached.Contains(location ?? "Default");
    public static void showInterstitial(string location) { if (hasCachedInterstitial(location)) interstitialsShown++; }
    public static void showMoreApps() { if (moreAppsCached) moreAppsShown++; }

    /// <summary>host-only: not initialised, nothing cached or shown.</summary>
    public static void Reset()
    {
        cached.Clear();
        inited = moreAppsCached = false;
        interstitialsShown = moreAppsShown = inits = 0;
    }
}
