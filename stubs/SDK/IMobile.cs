// Stand-in for the i-mobile ad SDK (IMobileSdkAdsUnityPlugin, IMobileIconParams): shows nothing real
// and never pays; it keeps each view that a spot shows, where it stands and whether it is visible.
using System.Collections.Generic;

public class IMobileIconParams
{
    public int iconNumber;
    public bool iconTitleEnable;
    public int iconViewLayoutWidth;
    public int iconSize;
}

public static class IMobileSdkAdsUnityPlugin
{
    public enum AdType { BANNER, BANNER_INFEED, BANNER_INFEED_RECT, ICON_SMARTPHONE }
    public enum AdAlignPosition { LEFT, CENTER, RIGHT }
    public enum AdValignPosition { TOP, CENTER, BOTTOM }

    public class View
    {
        public int id;
        public string spot, place;
        public bool visible;
        public override string ToString() { return "imobile view " + id + " spot " + spot + " " + place + (visible ? " shown" : " hidden"); }
    }

    public static readonly List<View> Views = new List<View>();

    public static void registerInline(string publisherid, string mediaid, string spotid) { }
    public static void registerFullScreen(string publisherid, string mediaid, string spotid) { }
    public static void start(string spotid) { }

    public static void show(string spotid) { Add(spotid, "full screen"); }

    public static int show(string spotid, AdType type, AdAlignPosition align, AdValignPosition valign)
    {
        return Add(spotid, type + " " + align + "/" + valign);
    }

    public static int show(string spotid, AdType type, int left, int top, IMobileIconParams param)
    {
        return Add(spotid, type + " at " + left + "," + top + " size " + param.iconSize);
    }

    static int Add(string spot, string place)
    {
        var v = new View { id = Views.Count + 1, spot = spot, place = place, visible = true };
        Views.Add(v);
        return v.id;
    }

    public static void setVisibility(int adViewId, bool visible)
    {
        var v = Views.Find(x => x.id == adViewId);
        if (v != null) v.visible = visible;
    }

    /// <summary>
    /// Empty here: no ad event is ever sent to the named observer object.
    /// </summary>
    public static void addObserver(string name) { }
    public static void removeObserver(string name) { }
}
