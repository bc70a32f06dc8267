/*
 * Creates a web view on Awake, then in Start loads an ad page, sets margins so the view covers
 * this object's renderer on screen, and shows it if autoVisible is set. The visible property
 * stores the flag and passes it to the view once the view exists.
 */
using UnityEngine;

public class ActWebView : MonoBehaviour {

    WebViewObject w;

    string url;
    public bool autoVisible;
    bool _visible;
    public bool withInfo = true;
    public bool visible {
        get {
            return _visible;
        }
        set {
            _visible = value;
            if(w) {
                w.SetVisibility(_visible);
            }
        }
    }

    void Awake() {

        url = "http://game-ads.example/fighter/adview.php";

        w = gameObject.AddComponent<WebViewObject>();
        w.Init((msg) => {
            Debug.Log(string.Format("CallFromJS[{0}]", msg));
        });
    }

    void Start() {
        // Each query parameter is added only if it is missing, so a URL that already has both is
        // loaded unchanged.
        if(!url.Contains("?os=")) {
            url += "?os=android";
        }
        if(!url.Contains("&version=")) {
            url += "&version=103";
        }
        if(withInfo) {
            w.LoadURLWithData(url);
        } else {
            w.LoadURL(url);
        }
        // Margins are distances from each screen edge: on 1080x1920 with bounds mapping to x
        // 100..980 and y 200..500, l=100, r=100, b=200 and t=1420.
        int l = (int)Camera.main.WorldToScreenPoint(new Vector3(renderer.bounds.min.x, 0, 0)).x;
        int b = (int)Camera.main.WorldToScreenPoint(new Vector3(0, renderer.bounds.min.y, 0)).y;
        int r = Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(renderer.bounds.max.x, 0, 0)).x;
        int t = Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3(0, renderer.bounds.max.y, 0)).y;
        Debug.Log("============ l="+l+"/_top="+t+"/_right="+r+"/bottom="+b);
        w.SetMargins(l, t, r, b);
        if(autoVisible) {
            Show();
        }
    }

    public void Show() {
        visible = true;
    }
}
