// Stand-in for the Swarm sign-in and achievements service: signed out unless a test's own call
// signs the player in; it records the achievements unlocked while signed in.
using System.Collections.Generic;

public static class Swarm
{
    static bool signedIn;
    public static bool isLoggedIn() => signedIn;

    /// <summary>host-only: a test signs the player in or out; nothing else does.</summary>
    public static void SignInForTest(bool value) => signedIn = value;
}

public static class SwarmAchievement
{
    /// <summary>host-only: the ids unlocked, in order.</summary>
    public static readonly List<int> unlocked = new List<int>();

    public static void unlockAchievement(int id) { if (Swarm.isLoggedIn()) unlocked.Add(id); }
}
