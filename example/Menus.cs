/*
 * Builds the menu part of the Play scene under a Menu root. An Info object holds five pages
 * (fighters, picture book, settings, records and tutorial), and each page has a Panel, a logo
 * frame and a BaseUIInfo component filled with the widgets it uses. A share page and a row of menu
 * buttons follow. Buttons call their targets' methods by name through Call, and fields are set by
 * name through Fill, so an unknown field name throws while the scene is built. Menus needs the
 * UIManager, GameManager, Player, FighterManager and Metaps that the caller has already made,
 * because it fills fields with them and wires buttons to them.
 */
using System.Linq;
using UIInfo;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// A paged area is a UIScrollView and a UICenterOnChild on one object. Callers read the scroll
    /// view back with GetComponent and place pages under it with Page.
    /// </summary>
    static UICenterOnChild Scroll(GameObject go)
    {
        Add<UIScrollView>(go);
        return Add<UICenterOnChild>(go);
    }

    /// <summary>The menu pages of the Play scene: each page's component stays active, its panel is what opens.</summary>
    static void Menus(UIManager ui, GameManager gm, Player player, FighterManager fm, Metaps metaps)
    {
        var menu = Obj("Menu").transform;
        var infoObj = Obj("Info", menu);
        var info = Add<InfoObject>(infoObj);

        // Every page follows one layout: the page object under Info, a Panel child given as obj,
        // and a logo frame with an Animation and the logo label. Extra pairs come after obj and
        // logo_label, and Fill applies them in order, so a later pair for the same field overrides
        // an earlier one.
        T PageOf<T>(string name, string logo, out Transform panel, params object[] pairs) where T : BaseUIInfo
        {
            var page = Obj(name, infoObj.transform);
            panel = Obj("Panel", page.transform).transform;
            var frame = Obj(name + "LogoFrame", page.transform);
            Add<Animation>(frame);
            return Add<T>(page, new object[] { "obj", panel.gameObject, "logo_label", Label("Logo", frame.transform, logo) }.Concat(pairs).ToArray());
        }

        // Fighters
        var fighter = PageOf<FighterInfo>("FighterInfo", "仲間", out var fpanel);
        // The grid holds one template row, and the same row is also given as contents_prefab.
        var grid = Add<UIGrid>(Obj("Grid", fpanel), "cellHeight", 120f);
        var row = Row(grid.transform);
        Fill(fighter, "scrollview", Add<UIScrollView>(fpanel.gameObject), "scrollbar", Add<UIScrollBar>(Obj("ScrollBar", fpanel)),
            "contents_prefab", row, "contents_grid", grid, "player", player, "fighter_manager", fm);
        // The row's level-up button passes the row's own FighterContents as its argument.
        row.transform.Find("Button").GetComponent<UIButton>().onClick.Add(Call(fighter, "OnLevelUp", row));

        // Picture book
        var book = PageOf<PictureBookInfo>("PictureBookInfo", "図鑑", out var bpanel);
        var bookCenter = Scroll(Obj("Pages", bpanel));
        // The book pages sit at x 0, 1000 and 2000, and page_obj lists them in the same order.
        var index = Page("Index", bookCenter.transform);
        var fpage = Page("FighterBookPage", bookCenter.transform, 1000);
        var bosspage = Page("BossBookPage", bookCenter.transform, 2000);
        Button("FighterBookButton", index, book, "OnFighterBook");
        Button("BossBookButton", index, book, "OnBossBook");
        Button("BookBack", bpanel, book, "OnBackButton");

        var fbCenter = Scroll(Obj("FighterPages", fpage));
        var icons = Page("Icons", fbCenter.transform);
        var detail = Page("Detail", fbCenter.transform, 1000);
        var fbObj = Obj("FighterBook", fpage);
        var fbook = Add<FighterBook>(fbObj);
        var iconGrid = Obj("FighterIcons", icons);
        Add<UIGrid>(iconGrid, "maxPerLine", 3);
        var entry = Obj("00", iconGrid.transform);
        // icon is a nested value built from pairs. Its button_lock gets the Lock object, taken
        // from the added BoxCollider.
        var contents = Add<FighterBookContents>(entry, "icon", Nested("fighter", Sprite("Icon", entry.transform, "？"),
            "question", Label("Question", entry.transform, "？"), "button_lock", Add<BoxCollider>(Obj("Lock", entry.transform)).gameObject));
        Add<UIButton>(entry).onClick.Add(Call(fbook, "OnFighterIcon", contents));
        // page_obj gets a Transform array. If the field holds another component or GameObject
        // type, Convert maps each element on its own.
        Fill(fbook, "scrollview", fbCenter.GetComponent<UIScrollView>(), "contents", contents, "contents_parent", iconGrid,
            "page_obj", new[] { icons, detail },
            "picture", Nested("fighter", Add<UI2DSprite>(Obj("Picture", detail)), "name_label", Label("Name", detail),
                "status", Label("Status", detail), "description", Label("Description", detail), "change_text", Label("ChangeText", detail, "攻撃")));
        Button("FighterBookBack", detail, fbook, "OnBackPage");
        Button("ChangeTexture", detail, fbook, "OnChangeTexture");

        var bbCenter = Scroll(Obj("BossPages", bosspage));
        var chapters = Page("Chapters", bbCenter.transform);
        var sections = Page("Sections", bbCenter.transform, 1000);
        var picture = Page("BossPicture", bbCenter.transform, 2000);
        var bbook = Add<BossBook>(Obj("BossBook", bosspage));
        var chapterGrid = Add<UIGrid>(Obj("ChapterGrid", chapters));
        var chapterEntry = Obj("1", chapterGrid.transform);
        var chapterContents = Add<ChapterContents>(chapterEntry, "title_label", Label("Title", chapterEntry.transform));
        Add<UIButton>(chapterEntry).onClick.Add(Call(bbook, "OnChapterSelect", chapterContents));
        var sectionGrid = Add<UIGrid>(Obj("SectionGrid", sections));
        var sectionEntry = Obj("0", sectionGrid.transform);
        var sectionContents = Add<SectionContents>(sectionEntry, "title_label", Label("Title", sectionEntry.transform), "number_label", Label("Number", sectionEntry.transform));
        Add<UIButton>(sectionEntry).onClick.Add(Call(bbook, "OnSectionSelect", sectionContents));
        var share = Obj("ShareInfo", menu);
        Fill(bbook, "scrollview", bbCenter.GetComponent<UIScrollView>(), "chapter_obj", chapters, "chapter_contents", chapterEntry,
            "chapter_grid", chapterGrid, "section_obj", sections, "section_contents", sectionEntry, "section_grid", sectionGrid,
            "ui_data", Nested("chapter_title", Label("ChapterTitle", sections), "picture_title", Label("PictureTitle", picture),
                "cutin", Add<UITexture>(Obj("Cutin", picture)), "description", Label("Description", picture), "diffbutton_label", Label("DiffLabel", picture, "間違い")),
            "share", share);
        Button("BossBack", bosspage, bbook, "OnBackButton");
        Button("Difference", picture, bbook, "OnDifferenceButton");
        // The book is filled last because its fighter and boss fields need both sub-books, and the
        // boss book is finished only just above.
        Fill(book, "scrollview", bookCenter.GetComponent<UIScrollView>(), "page_obj", new[] { index, fpage, bosspage }, "fighter", fbook, "boss", bbook);

        // Settings
        var setting = PageOf<SettingInfo>("SettingInfo", "設定", out var spanel);
        // Builds one volume row: a slider that calls OnVolumeChange, a mute button that calls "On"
        // + name + "Mute", and the nested value for the bgm or se field. Type 0 selects BGM, and
        // any other number selects SE.
        object[] Sound(string name, int type)
        {
            var slider = Add<UISlider>(Obj(name + "Slider", spanel));
            slider.onChange.Add(Call(setting, "OnVolumeChange"));
            Button(name + "Switch", spanel, setting, "On" + name + "Mute");
            return Nested("type", type == 0 ? SettingInfo.Sound.Type.BGM : SettingInfo.Sound.Type.SE,
                "switch_button", Sprite(name + "SwitchSprite", spanel), "slider", slider);
        }
        Fill(setting, "bgm", Sound("BGM", 0), "se", Sound("SE", 1));
        Button("SettingClose", spanel, ui, "OnMenuClose");

        // Records
        var other = PageOf<OtherInfo>("OtherInfo", "記録", out var opanel);
        Fill(other, "totaltime", Label("TotalTime", opanel), "tapcount", Label("TapCount", opanel), "totalcoin", Label("TotalCoin", opanel));

        // Tutorial
        var tutorial = PageOf<TutorialInfo>("TutorialInfo", "遊び方", out var tpanel);
        var tCenter = Scroll(Obj("TutorialPages", tpanel));
        string[] texts = { "画面をタップしてリア充を倒そう！", "コインで仲間を呼ぼう。", "仲間はユーザー名と一緒に戦ってくれる。", "ボスは30秒以内に倒そう！" };
        // Tutorial pages sit 1000 apart, from Page1 at 0 to Page4 at 3000. text_label gets one
        // label per page in the same order.
        var pages = texts.Select((t, i) => Page("Page" + (i + 1), tCenter.transform, i * 1000)).ToArray();
        Fill(tutorial, "scrollview", tCenter.GetComponent<UIScrollView>(), "page_obj", pages,
            "text_label", texts.Select((t, i) => Label("Text", pages[i], t)).ToArray(),
            "close_button", Button("TutorialClose", tpanel, ui, "OnMenuClose").gameObject,
            "start_button", Button("TutorialStart", tpanel, Call(tutorial, "OnStartButton"), Call(ui, "OnMenuClose")).gameObject,
            "firstbg", Sprite("FirstBG", tpanel, "黒").gameObject);
        // Next and Back both call OnPage, and the direction is passed as the string parameter.
        Button("Next", tpanel, tutorial, "OnPage", "Next");
        Button("Back", tpanel, tutorial, "OnPage", "Back");

        // Share page
        var sharePanel = Obj("Panel", share.transform, false).transform;
        // shareurl is built from Server when the scene is built, so Server must already be set, as
        // Host does before LoadNow.
        var shareInfo = Add<ShareInfo>(share, "obj", sharePanel.gameObject, "colliderbg", Obj("ColliderBG", sharePanel),
            "screenshot", Add<UITexture>(Obj("ScreenShot", sharePanel)),
            "button", Nested("android", Button("AndroidShare", sharePanel).gameObject, "ios", Button("iOSShare", sharePanel).gameObject),
            "android_label", Add<UIInput>(Obj("ShareText", sharePanel)), "shareurl", Server + "/fighter/twitter/str.php");
        Button("ShareClose", sharePanel, shareInfo, "OnMenuClose");
        sharePanel.Find("AndroidShare").gameObject.SetActive(false);
        sharePanel.Find("iOSShare").gameObject.SetActive(false);

        // infos lists fighter, book, setting, other and tutorial in that order. The menu buttons
        // below pass the same page components to OnMenu.
        Fill(info, "infos", new BaseUIInfo[] { fighter, book, setting, other, tutorial }, "close", Button("InfoClose", menu, ui, "OnMenuClose").gameObject,
            "logo_label", Label("InfoLogo", menu));
        // coin_collider gets a one-element array holding the menu's CoinCollider object.
        Fill(ui, "info", info, "shareinfo", shareInfo, "coin_collider", new[] { Obj("CoinCollider", menu) });

        var buttons = Obj("MenuButtons", menu).transform;
        // Each menu button passes its page component to UIManager.OnMenu as an object parameter.
        Button("FighterButton", buttons, ui, "OnMenu", fighter);
        Button("BookButton", buttons, ui, "OnMenu", book);
        Button("SettingButton", buttons, ui, "OnMenu", setting);
        Button("OtherButton", buttons, ui, "OnMenu", other);
        Button("TutorialButton", buttons, ui, "OnMenu", tutorial);
        Button("Share", buttons, shareInfo, "OnShare");
        Button("ScreenShotShare", buttons, shareInfo, "OnScreenShotShare");
        // The offer wall button calls MetapStart on the Metaps component that the caller passed
        // in.
        Button("OfferWall", buttons, metaps, "MetapStart");
    }
}
