/*
 * Builds scene objects in code the way the editor would. Obj creates and places a GameObject, Add
 * attaches a component, and Fill assigns the component's serialized fields from a flat list of
 * alternating field names and values. Fill finds each field through Serializer.Field and passes
 * its value through Convert, which adapts GameObjects and components to each other, builds typed
 * arrays, turns nested pair lists into new instances, and converts numbers to float or enums.
 * Label, Sprite, Call, Button, Clip and Clips are shortcuts on top of these for widgets, click
 * delegates and animation clips.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the editor does for a scene: makes objects, adds components and fills their serialized
/// fields by name.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        // The position is set after parenting, so x and y are local offsets from the parent, or
        // world coordinates when there is no parent.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go, params object[] pairs) where T : Component
    {
        return Fill(go.AddComponent<T>(), pairs);
    }

    /// <summary>Sets fields from name, value pairs; a value for a [Serializable] class field is its own pairs.</summary>
    public static T Fill<T>(T target, params object[] pairs)
    {
        // Pairs are read two at a time: an even index holds a field name and the next index holds
        // its value, so the list must have an even length.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            var name = (string)pairs[i];
            // An unknown field name throws an ArgumentException that names the type and the field.
            var f = Serializer.Field(target.GetType(), name) ?? throw new ArgumentException(target.GetType().Name + " has no field " + name);
            f.SetValue(target, Convert(pairs[i + 1], f.FieldType));
        }
        return target;
    }

    /// <summary>
    /// Nested only gives a group of pairs the object[] type, which Convert turns into a new
    /// instance. Nested() with no arguments gives an empty array, so the instance keeps every field
    /// at its default.
    /// </summary>
    public static object[] Nested(params object[] pairs) { return pairs; }

    /// <summary>
    /// The checks run in order, so a value that already fits the field is returned unchanged. For
    /// example, a GameObject given for a UILabel field becomes that object's UILabel through
    /// GetComponent.
    /// </summary>
    static object Convert(object value, Type type)
    {
        if (value == null) return null;
        if (type.IsInstanceOfType(value)) return value;
        if (value is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
        if (value is Component c && type == typeof(GameObject)) return c.gameObject;
        // Each element is converted on its own into a new array of the field's element type. For
        // example, a Transform[] given for a GameObject[] field becomes the transforms'
        // GameObjects.
        if (type.IsArray && value is IEnumerable items)
        {
            var et = type.GetElementType();
            var list = items.Cast<object>().Select(v => Convert(v, et)).ToList();
            var arr = Array.CreateInstance(et, list.Count);
            for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
            return arr;
        }
        // An object[] that does not itself fit the field is read as nested pairs. The instance is
        // created with non-public constructors allowed and is then filled recursively.
        if (value is object[] pairs) return Fill(Activator.CreateInstance(type, true), pairs);
        // A number given for a float field is converted here, so 3 or 120f both work. An int given
        // for an enum field, such as 1, becomes the enum value with that number.
        if (type == typeof(float)) return System.Convert.ToSingle(value);
        if (type.IsEnum) return Enum.ToObject(type, value);
        return value;
    }

    public static UILabel Label(string name, Transform parent, string text = "", bool active = true)
    {
        return Add<UILabel>(Obj(name, parent, active), "mText", text);
    }

    public static UISprite Sprite(string name, Transform parent, string spriteName = null, bool active = true)
    {
        return Add<UISprite>(Obj(name, parent, active), "spriteName", spriteName);
    }

    /// <summary>A method of a target with the arguments wired in the scene: a string or a component.</summary>
    public static EventDelegate Call(MonoBehaviour target, string method, params object[] args)
    {
        // Each argument becomes one Parameter. An engine object goes into obj, and any other
        // argument is cast to string and goes into text, so any other type throws
        // InvalidCastException.
        return new EventDelegate(target, method, args.Select(a => a is UnityEngine.Object o
            ? new EventDelegate.Parameter { obj = o }
            : new EventDelegate.Parameter { text = (string)a }).ToArray());
    }

    public static UIButton Button(string name, Transform parent, params EventDelegate[] onClick)
    {
        var b = Add<UIButton>(Obj(name, parent));
        // The delegates are appended to the button's existing onClick list in the order given.
        b.onClick.AddRange(onClick);
        return b;
    }

    public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, params object[] args)
    {
        return Button(name, parent, Call(target, method, args));
    }

    /// <summary>A clip of a length, with events given as time, method name and, where it is not the clip's own object, the receiver.</summary>
    public static AnimationClip Clip(float length, bool loop, params object[] events)
    {
        var clip = new AnimationClip { length = length, loop = loop };
        // Each event is read as a time and then a function name. If a GameObject follows, it
        // becomes the receiver and is consumed too, so the index moves on by two or three per
        // event. For example, (0.5f, "SoundOn", 1.5f, "CutinCompleted", emObj) gives two events,
        // and only the second has a receiver.
        for (int i = 0; i < events.Length;)
        {
            var evt = new AnimationEvent { time = System.Convert.ToSingle(events[i]), functionName = (string)events[i + 1] };
            i += 2;
            if (i < events.Length && events[i] is GameObject receiver) { evt.receiver = receiver; i++; }
            clip.AddEvent(evt);
        }
        return clip;
    }

    public static T Clips<T>(T player, params object[] namedClips) where T : ClipPlayer
    {
        // namedClips alternates a name and a clip, while AddClip takes the clip first and the name
        // second.
        for (int i = 0; i < namedClips.Length; i += 2) player.AddClip((AnimationClip)namedClips[i + 1], (string)namedClips[i]);
        return player;
    }
}
