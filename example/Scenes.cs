/*
 * Builds the scenes in code: Register ties the four scene names to builder methods, and the
 * builders create objects, add the game's scripts and pass them their serialized fields as name
 * and value pairs. Title, Opening and Ending each start with a camera tagged MainCamera and a
 * FadeManager, then build their own screen under one root object. Each manager is added before the
 * buttons that call it are made.
 */
using System.Linq;
using UIInfo;
using UnityEngine;
using static Build;

/// <summary>
/// The four scenes, built in code with the fields the scripts read wired, as the editor held them.
/// Placeholder text and blank pictures stand where the editor held content.
/// </summary>
public static partial class Scenes
{
    /// <summary>The server stand-in's address, for the scenes' address settings.</summary>
    public static string Server = "http://127.0.0.1";

    /// <summary>AdManager's debug overlay, an inspector setting: the start turns it on with AD_DEBUG=1.</summary>
    public static bool AdDebug;

    /// <summary>
    /// These names must match the ones Program.Main accepts, since Main refuses any other scene
    /// name before the host loads one.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Title", Title);
        EngineHost.RegisterScene("Opening", Opening);
        EngineHost.RegisterScene("Play", Play);
        EngineHost.RegisterScene("Ending", Ending);
        Prefabs();
    }

    static Camera MainCamera()
    {
        var cam = Add<Camera>(Obj("Main Camera"));
        // Unity's Camera.main finds the camera by this tag, so any script that uses Camera.main
        // needs the tag set.
        cam.gameObject.tag = "MainCamera";
        return cam;
    }

    static FadeManager Fade()
    {
        var fade = Obj("FadeManager");
        return Add<FadeManager>(fade,
            "fadesprite", Sprite("Fade", fade.transform, "黒"),
            "nowloading_label", Label("NowLoading", fade.transform, "Now Loading...", false));
    }

    static BaseTextSend TextWindow(string name, Transform parent, bool active = false)
    {
        var window = Obj(name, parent, active);
        // The BaseTextSend is made with new rather than added as a component, so it lives only as
        // the value of the field it is filled into.
        return Fill(new BaseTextSend(), "textwindow", window, "text_label", Label("Text", window.transform));
    }

    static Metaps Services()
    {
        Add<GPush>(Obj("GPush"));
        return Add<Metaps>(Obj("Metaps"), "applicationId", "YOUR_METAPS_ID");
    }

    static void Title()
    {
        MainCamera();
        Add<LoadXml>(Obj("LoadXml"), "xmlurl", Server + "/fighter/env_a.php");
        Ads(false);
        Services();
        Fade();

        var root = Obj("Title").transform;
        var title = Add<TitleManager>(root.gameObject);
        Button("Start", root, title, "OnStart");

        var input = Obj("InputScreen", root, false).transform;
        var entry = Obj("Entry", input);
        Label("Prompt", entry.transform, "名前を入力してください");
        var field = Add<UIInput>(Obj("NameInput", entry.transform));
        // When UIInput.Submit runs the onSubmit list, this delegate calls
        // TitleManager.OnUserNameEnter with the input field as its argument.
        field.onSubmit.Add(Call(title, "OnUserNameEnter", field));
        var confirm = Obj("Confirm", input, false);
        Label("Question", confirm.transform, "この名前でよろしいですか？");
        var name = Label("UserName", confirm.transform);
        // Both answers call OnYesNo, and the extra text argument is what tells Yes from No.
        Button("Yes", confirm.transform, title, "OnYesNo", "Yes");
        Button("No", confirm.transform, title, "OnYesNo", "No");

        var act = Add<ActPackage>(Obj("ActPackage", root));
        var panel = Obj("ActPackagePanel", act.transform, false);
        Label("Text", panel.transform, "おすすめアプリ");
        Button("ActPackageClose", panel.transform, title, "OnActPackageClose");
        // panel is a plain public field, set directly; ActPackage.Display shows it and Close hides
        // it.
        act.panel = panel;

        var popup = Obj("Language", root);
        Add<UIPopupList>(popup);
        Add<LanguageSelection>(popup);

        Fill(title, "actpackage_view", true, "inputscreen", input.gameObject, "username_label", name,
            "screen", new[] { entry, confirm }, "actpackage", act);
    }

    static void Opening()
    {
        MainCamera();
        Fade();
        var root = Obj("Opening").transform;
        var op = Add<OpeningManager>(root.gameObject);
        string[] pages =
        {
            "ユーザー名は普通の学生だった。",
            "周りはリア充ばかりだった。",
            "ユーザー名は決めた。",
            "リア充に天誅を下すと！",
            "ユーザー名の戦いが始まる。",
        };
        // Each page becomes a nested entry whose picture is named from its index plus one, so the
        // first page (i = 0) gets オープニング1 and the fifth gets オープニング5.
        Fill(op,
            "opening", pages.Select((text, i) => Nested("texture", new Sprite("オープニング" + (i + 1)), "text", text)).ToArray(),
            "sprite", Add<UI2DSprite>(Obj("Picture", root)),
            "font", Add<UIFont>(Obj("Font", root)),
            "textwindow", TextWindow("TextWindow", root, true),
            "skipbutton", Button("Skip", root, op, "OnOpeningSkip").gameObject);
        // The skip button is found by its child name and hidden after Fill, so the skipbutton
        // field holds an object that starts inactive.
        op.transform.Find("Skip").gameObject.SetActive(false);
        Button("Tap", root, op, "NextText");
    }

    static void Ending()
    {
        MainCamera();
        Fade();
        var root = Obj("Ending");
        var ending = Add<EndingManager>(root);
        var scroll = Add<Animation>(root, "clipName", "スクロール");
        // The clip name passed to Clips matches the Animation's clipName set on the line above.
        Clips(scroll, "スクロール", Clip(6f, false, 6f, "ScrollCompleted"));
        var credits = Obj("Credits", root.transform).transform;
        Label("Staff", credits, "スタッフ");
        Label("Thanks", credits, "Special Thanks: You");
        var buttons = Obj("Buttons", root.transform, false);
        Button("Reset", buttons.transform, ending, "OnResetStart");
        Button("Continue", buttons.transform, ending, "OnContinue");
        Fill(ending,
            "textwindow", TextWindow("TextWindow", root.transform),
            "scroll", scroll,
            "titlelogo", Add<UITexture>(Obj("TitleLogo", root.transform), "mainTexture", new Texture2D(1, 1) { name = "タイトルロゴ" }),
            "buttons", buttons,
            "username", Label("UserName", root.transform));
    }
}
