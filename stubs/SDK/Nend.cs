// Stand-in for the nend ad SDK (NendAdIcon, NendAdBanner): shows nothing real and never pays; it keeps
// whether the ad is shown: from the start when automaticDisplay is set, then as asked.
using UnityEngine;

public class NendAdView : MonoBehaviour
{
    public bool automaticDisplay = true;
    public bool Visible { get; private set; }
    void Awake() { Visible = automaticDisplay; }
    public void Show() { Visible = true; }
    public void Hide() { Visible = false; }
}

public class NendAdIcon : NendAdView { }

public class NendAdBanner : NendAdView { }
