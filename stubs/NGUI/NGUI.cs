// Stand-in for NGUI, the game's user interface library: the widgets, controls, NGUITools, EventDelegate
// and Localization that the game's scripts call. Widgets keep their state; nothing is drawn. The host
// prints active widgets as the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 40;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }

    /// <summary>
    /// This does nothing in this stub, whereas NGUI's widget rounds its position to whole pixels
    /// and resets its scale.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UIFont : MonoBehaviour { }

public class UILabel : UIWidget
{
    [SerializeField] string mText = string.Empty;
    public UIFont bitmapFont;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        // Only the width follows the texture here; NGUI's texture also takes the texture's height.
        width = mainTexture.width;
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1;

    /// <summary>A change of value is reported to onChange, as NGUI does.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            var v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            var before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIScrollView : MonoBehaviour
{
    /// <summary>Brings the view back to its start: a UICenterOnChild on it centres on its first child.</summary>
    public void ResetPosition()
    {
        var center = GetComponent<UICenterOnChild>();
        if (center != null) center.CenterOn(transform.Cast<Transform>().FirstOrDefault());
    }
}

/// <summary>Lays out its active children in name order, a row of maxPerLine at a time.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200, cellHeight = 200;
    public int maxPerLine;

    public void Reposition()
    {
        int i = 0;
        foreach (var child in transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name, StringComparer.Ordinal))
        {
            int x = maxPerLine > 0 ? i % maxPerLine : 0;
            int y = maxPerLine > 0 ? i / maxPerLine : i;
            child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0);
            i++;
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target) { centeredObject = target == null ? null : target.gameObject; }
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    /// <summary>What the keyboard's Done does: the typed value goes to onSubmit.</summary>
    public void Submit(string text)
    {
        // NGUI's Submit takes no text and sets UIInput.current around the call, while this stub
        // stores the typed text as value and has no current input.
        value = text;
        EventDelegate.Execute(onSubmit);
    }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white, hover = Color.white, pressed = Color.white;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            var before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        var t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static void AddWidgetCollider(GameObject go)
    {
        // This only adds a BoxCollider with no size set; NGUI also fits the collider to the
        // widget's bounds.
        if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
    }
}

/// <summary>A method of a target component by name, with the arguments the scene wired, or a callback.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string text;
    }

    public MonoBehaviour target;
    public string methodName;
    public Parameter[] parameters = new Parameter[0];
    Callback callback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName, params Parameter[] parameters)
    {
        this.target = target;
        this.methodName = methodName;
        this.parameters = parameters;
    }

    public void Execute()
    {
        if (callback != null) { callback(); return; }
        if (target == null) return;
        var args = parameters.Select(p => p.obj != null ? (object)p.obj : p.text).ToArray();
        EngineHost.Call(target, methodName, args.Length == 0 ? null : args);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToList()) d.Execute();
    }

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
}

/// <summary>Reads the languages from the game's Localization data (its first row names them).</summary>
public static class Localization
{
    static string[] languages;
    static string current;

    public static string[] knownLanguages
    {
        get
        {
            if (languages == null)
            {
                var data = Resources.Load<TextAsset>("Localization");
                languages = data == null ? null : data.text.Split('\n')[0].Trim().Split(',').Skip(1).ToArray();
            }
            return languages;
        }
    }

    public static string language
    {
        get
        {
            if (current == null && knownLanguages != null)
                current = PlayerPrefs.GetString("Language", knownLanguages[0]);
            return current;
        }
        set
        {
            if (knownLanguages == null || !knownLanguages.Contains(value)) return;
            current = value;
            PlayerPrefs.SetString("Language", value);
        }
    }
}
