// Stand-in for the GrowthPush push SDK: no device registers anywhere; it records the registration and
// the events asked for.
using System.Collections.Generic;

public static class GrowthPush
{
    public enum Environment { Unknown, Development, Production }

    public static bool Initialized { get; private set; }
    public static readonly List<string> Events = new List<string>();

    public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId)
    {
        Initialized = true;
    }

    public static void TrackEvent(string name) { Events.Add(name); }
    public static void SetDeviceTags() { Events.Add("tags"); }
    public static void ClearBadge() { }
}
