// Stand-in for the ActPackage cross-promotion SDK: its panel is a plain object of the scene, shown when
// ads are on and it has not been shown in this run yet.
using UnityEngine;

public class ActPackage : MonoBehaviour
{
    public GameObject panel;
    static bool viewed;

    public bool ViewStat { get { return viewed; } }

    public bool EnableDisplay() { return PlayerPrefs.GetString("adEnable") == "adon"; }

    public void Display()
    {
        viewed = true;
        panel.SetActive(true);
    }

    public void Close() { panel.SetActive(false); }

    /// <summary>A new start of the program: the panel may show again.</summary>
    public static void Reset() { viewed = false; }
}
