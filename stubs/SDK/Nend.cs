// Stand-in for the nend ad SDK (NendAdIcon, NendAdBanner): shows nothing real and never pays; it keeps
// whether the ad was asked to show.
using UnityEngine;

public class NendAdIcon : MonoBehaviour
{
    public bool Visible { get; private set; } = true;
    public void Show() { Visible = true; }
    public void Hide() { Visible = false; }
}

public class NendAdBanner : MonoBehaviour
{
    public bool Visible { get; private set; } = true;
    public void Show() { Visible = true; }
    public void Hide() { Visible = false; }
}
