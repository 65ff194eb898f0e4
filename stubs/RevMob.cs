// Stand-in for the RevMob SDK. No advert is fetched: a session started with its app ids counts
// the fullscreen adverts it was asked to show.
using System.Collections.Generic;

public class RevMob
{
    /// <summary>host-only: sessions started and fullscreen adverts shown.</summary>
    public static int sessions, fullscreensShown;
    readonly Dictionary<string, string> appIds;

    RevMob(Dictionary<string, string> appIds) { this.appIds = appIds; }

    public static RevMob Start(Dictionary<string, string> appIds)
    {
        sessions++;
        return new RevMob(appIds);
    }

    public void ShowFullscreen() { if (appIds.Count > 0) fullscreensShown++; }
}
