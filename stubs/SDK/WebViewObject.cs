// Stand-in for the web view plug-in (WebViewObject): no page is loaded or shown; it keeps the address,
// margins and visibility that were asked for, for the host to print.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> callback;

    public string Url { get; private set; }
    public bool Visible { get; private set; }
    public int[] Margins { get; private set; }

    public void Init(Action<string> cb) { callback = cb; }
    public void LoadURL(string url) { Url = url; }
    public void LoadURLWithData(string url) { Url = url; }
    public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }
    public void SetVisibility(bool v) { Visible = v; }

    public override string ToString()
    {
        return name + (Visible ? " shown" : " hidden") + " " + Url + (Margins == null ? "" : " margins " + string.Join(",", Margins));
    }
}
