// Stand-in for the AdMob Unity plug-in. No advert is fetched: it keeps the banner it was asked to
// create, request, show and hide, so the game's advert logic can be seen.
public static class AdMobPlugin
{
    public enum AdSize { SmartBanner }

    /// <summary>host-only: the banner's unit id (null until created), whether it was requested and whether it shows.</summary>
    public static string bannerUnitId;
    public static bool bannerRequested, bannerVisible;

    public static void CreateBannerView(string adUnitId, AdSize size, bool positionAtTop)
    {
        bannerUnitId = adUnitId;
        bannerVisible = true;
    }

    public static void RequestBannerAd(bool isTesting) => bannerRequested = bannerUnitId != null;
    public static void ShowBannerView() => bannerVisible = bannerUnitId != null;
    public static void HideBannerView() => bannerVisible = false;

    /// <summary>host-only: no banner.</summary>
    public static void Reset()
    {
        bannerUnitId = null;
        bannerRequested = bannerVisible = false;
    }
}
