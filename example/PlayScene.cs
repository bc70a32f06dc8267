/*
 * Builds the Play scene in code. Play makes the cameras, the ad objects, the managers, the battle
 * field and the HUD with its boss, stage, chapter, fairy and review objects, fills the managers'
 * fields with them, and finishes with Menus. Prefabs registers the enemy and fighter prefabs with
 * Resources and keeps the coin, attack effect and damage letter prefabs in static fields. Play
 * hands those static fields to the enemy manager, the player and the damage popup, so Prefabs must
 * have run first. Animation clips are made with Clip and carry the events their scripts receive,
 * such as AnimationCompleted at the end of an effect.
 */
using System.Linq;
using UIInfo;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Set by Prefabs and read by Play. They stay null until Prefabs has run.
    /// </summary>
    static GameObject coinPrefab, letterPrefab, attackPrefab;

    /// <summary>
    /// The object's look is a SpriteRenderer with a Sprite of the given name. It is used for
    /// enemies, fighters, the player, the coin and the fairy.
    /// </summary>
    static GameObject Picture(string name, string sprite, Transform parent = null)
    {
        var go = Obj(name, parent);
        Add<SpriteRenderer>(go, "sprite", new Sprite(sprite));
        return go;
    }

    /// <summary>
    /// Builds a one-shot clip with a single AnimationCompleted event at its last moment. For
    /// example, Ends(0.3f) fires at 0.3 seconds on the clip's own object, since no receiver is
    /// given.
    /// </summary>
    static AnimationClip Ends(float length) { return Clip(length, false, length, "AnimationCompleted"); }

    /// <summary>The prefabs: enemies and fighters that the game data names, the coin, the effects and the damage letter.</summary>
    static void Prefabs()
    {
        // Enemy prefabs are named after their sprites, and each lambda keeps its own name from its
        // loop pass.
        foreach (var name in new[] { "ザコ1", "ザコ2", "ザコ3", "ボス1", "ボス2", "ボス3", "ボス4" })
            Resources.RegisterPrefab(EngineHost.BuildPrefab(() => Picture(name, name)));

        // The change effect is built once and shared by both fighter prefabs through their nested
        // effect value.
        var change = EngineHost.BuildPrefab(() =>
        {
            var go = Obj("ChangeEffect");
            Add<ChangeEffect>(go, "anima_name", "チェンジ", "anima", Clips(Add<Animator>(go), "チェンジ", Ends(0.3f)));
            return go;
        });
        attackPrefab = EngineHost.BuildPrefab(() =>
        {
            var go = Obj("AttackEffect");
            // Three 0.25-second start clips play on one Animator, and each ends with
            // AnimationCompleted.
            var anim = Clips(Add<Animator>(go), "タップ_スタート", Ends(0.25f), "ファイター1_スタート", Ends(0.25f), "ファイター2_スタート", Ends(0.25f));
            Add<AttackEffect>(go, "anima", anim);
            return go;
        });
        foreach (var name in new[] { "ファイター1", "ファイター2" })
            Resources.RegisterPrefab(EngineHost.BuildPrefab(() =>
            {
                var go = Picture(name, name);
                Add<BoxCollider2D>(go);
                // texture is the fighter's own SpriteRenderer. attack_texture holds two sprites
                // named after the fighter, and effect is a nested value holding the change and
                // attack prefabs.
                Add<Fighter01>(go, "texture", go.GetComponent<SpriteRenderer>(),
                    "attack_texture", new[] { new Sprite(name + "_構え"), new Sprite(name + "_攻撃") },
                    "effect", Nested("change", change, "attack", attackPrefab));
                return go;
            }));

        var get = EngineHost.BuildPrefab(() =>
        {
            var go = Obj("CoinGetEffect");
            Add<CoinGetEffect>(go, "anima_name", "ゲット", "anima", Clips(Add<Animator>(go), "ゲット", Ends(0.3f)));
            return go;
        });
        coinPrefab = EngineHost.BuildPrefab(() =>
        {
            var go = Picture("Coin", "コイン");
            // The coin's body is a Rigidbody2D, and its effect_prefab is the coin-get effect. A
            // tap reaches OnCoinTap through the UIButton.
            var coin = Add<Coin>(go, "body", Add<Rigidbody2D>(go), "effect_prefab", get);
            Add<UIButton>(go).onClick.Add(Call(coin, "OnCoinTap"));
            return go;
        });
        letterPrefab = EngineHost.BuildPrefab(() =>
        {
            var go = Obj("Letter");
            // The damage letter's label is an engine object, while width is an int. Its only clip
            // plays automatically and calls OnAnimationFinish at 0.2 seconds.
            Add<NumberTextScript>(go, "label", Add<UILabel>(go, "width", 20));
            Clips(Add<Animation>(go, "clipName", "ポップ", "playAutomatically", true), "ポップ", Clip(0.2f, false, 0.2f, "OnAnimationFinish"));
            return go;
        });
    }

    /// <summary>
    /// Creates ad base rectangles and ad components under an Ads root, plus an AdManager. The part
    /// after the play check is built only when play is true.
    /// </summary>
    static void Ads(bool play)
    {
        var ads = Obj("Ads").transform;
        // Each base gets both a SpriteRenderer and a tk2dSprite of the same width and height, with
        // z set to 1. AdiconBase, AdBannerBase and AdBigBannerBase are the names given to
        // AdManager as its TargetIconBaseName, TargetBannerBaseName and TargetBigBannerBaseName.
        GameObject Base(string name, float x, float y, float w, float h)
        {
            var go = Obj(name, ads, true, x, y);
            Add<SpriteRenderer>(go, "size", new Vector3(w, h, 1));
            Add<tk2dSprite>(go, "size", new Vector3(w, h, 1));
            return go;
        }
        Base("AdiconBase", -2.4f, 4.4f, 0.8f, 0.8f);
        Base("AdiconBase2", -1.6f, 4.4f, 0.8f, 0.8f);
        Base("AdBannerBase", 0, -4.7f, 3.2f, 0.5f);
        Base("AdBigBannerBase", 0, 0, 3f, 2.5f);
        var more = Base("MoreApp", 2.4f, 4.4f, 0.8f, 0.8f);
        // The BoxCollider has the base's size, so MoreApp can take a touch through Host's Click.
        Add<BoxCollider>(more, "size", new Vector3(0.8f, 0.8f, 1));

        Add<NendAdIcon>(Obj("AdNendIcon", ads));
        Add<NendAdBanner>(Obj("NendAdBanner", ads));
        Add<NendAdBanner>(Obj("AdNendBigBanner", ads), "automaticDisplay", false);
        // Account builds a nested value with an android section holding the publisher, media and
        // spot ids, and an ios section with every field at its default.
        object[] Account(string spot) { return Nested("android", Nested("publisherid", "YOUR_PUBLISHER_ID", "mediaid", "YOUR_MEDIA_ID", "spotid", spot), "ios", Nested()); }
        Add<imobileBanner>(Obj("imobileBanner", ads), "account", Account("BANNER_SPOT"), "aoutmaticdisplay", true);
        Add<imobileBigBanner>(Obj("imobileBigBanner", ads), "publisherid", "YOUR_PUBLISHER_ID", "mediaid", "YOUR_MEDIA_ID", "spotid", "RECT_SPOT");
        Add<imobileIcon>(Obj("imobileIcon", ads), "account", Account("ICON_SPOT"), "aoutmaticdisplay", true);
        Add<imobileInterstitial>(Obj("imobileInterstitial", ads), "account", Account("INTERSTITIAL_SPOT"));
        Add<imobileWall>(Obj("imobileWall", ads), "account", Account("WALL_SPOT"));
        Add<AdWebViewBanner>(Obj("AdWebViewBanner", ads), "automaticDisplay", true, "displayposition", 1);
        // This banner gets its bannersize and displayposition through Fill after Add, which sets
        // the same fields the pairs would.
        Fill(Add<AdWebViewBanner>(Obj("AdWebViewBigBanner", ads)), "bannersize", 1, "displayposition", 2);
        Add<AdWebViewIcon>(Obj("AdWebViewIcon", ads), "os", 1, "AID", 10133, "automaticDisplay", true, "UrlAdWebViewIcon", "http://game-ads.example/fighter/icon.php");
        Add<AdManager>(Obj("AdManager"), "DebugMode", AdDebug, "IconControll", true, "BannerControll", true, "BigBannerControll", true,
            "TargetIconBaseName", "AdiconBase", "TargetBannerBaseName", "AdBannerBase", "TargetBigBannerBaseName", "AdBigBannerBase");
        // Everything after this return is built only when play is true.
        if (!play) return;
        Base("EscapeIconBase", 2.4f, -4.4f, 0.8f, 0.8f);
        Add<AdEscapeIcon>(Obj("AdEscapeIcon", ads), "AID", 10133, "automaticDisplay", true, "UrlEscapeIcon", "http://promo.example/ap_icon/escape_icon.php");
        Add<AdEscapeBaner>(Base("AdEscapeBaner", 0, 4.7f, 3.2f, 0.5f));
        Add<imobileAd>(Obj("imobileAd", ads));
        var act = Base("ActWebView", 0, 3.6f, 3.2f, 0.6f);
        Add<ActWebView>(act, "autoVisible", true);
    }

    static FighterContents Row(Transform grid)
    {
        // Builds the template row for the fighter list. The row's Button has a Lock child with a
        // BoxCollider, and Host's Click sends a touch on the Button to Lock while Lock is active.
        // The question label starts inactive.
        var row = Obj("Row00", grid).transform;
        var c = Add<FighterContents>(row.gameObject);
        var button = Button("Button", row);
        var lockObj = Obj("Lock", button.transform);
        Add<BoxCollider>(lockObj);
        Fill(c, "obj", row,
            "icons", Nested("newicon_frame", Obj("New", row), "icon", Sprite("Icon", row), "question", Label("Question", row, "？", false)),
            "name_label", Label("Name", row), "level_label", Label("Level", row), "dps_label", Label("DPS", row),
            "requiredcoin_label", Label("Cost", row), "button_label", Label("Label", button.transform), "button_lock", lockObj);
        return c;
    }

    /// <summary>
    /// Places a page origin at local (x, 0) under a paged area. Callers space pages 1000 apart.
    /// </summary>
    static Transform Page(string name, Transform parent, float x = 0)
    {
        return Obj(name, parent, true, x).transform;
    }

    static void Play()
    {
        var cam = MainCamera();
        var bgcam = Add<Camera>(Obj("BG Camera"));
        // The ground level is set before any coin exists.
        Rigidbody2D.groundLevel = -3;
        Ads(true);
        Fade();

        var gmObj = Obj("GameManager");
        var uiObj = Obj("UIManager");
        var ui = Add<UIManager>(uiObj);
        var gm = Add<GameManager>(gmObj);
        var metaps = Services();

        // Battle field
        var field = Obj("Field").transform;
        var enemyParent = Obj("EnemyParent", field).transform;
        // The scene starts with one enemy already placed, drawn with the first enemy sprite.
        // BaseEnemy's texture is that object's SpriteRenderer.
        var enemyObj = Picture("Enemy", "ザコ1", enemyParent);
        Add<BoxCollider2D>(enemyObj);
        var enemy = Add<BaseEnemy>(enemyObj, "texture", enemyObj.GetComponent<SpriteRenderer>());
        var coinParent = Obj("Coins", field, true, 0, -1).transform;
        var coinTarget = Obj("CoinTarget", field, true, 2, 4.5f).transform;
        // TapBG is a field-wide button that calls GameManager.OnScreenTap, and GameManager later
        // gets it as tapbg.
        var tapbg = Button("TapBG", field, gm, "OnScreenTap");

        var player = Add<Player>(Picture("Player", "主人公", field));
        var fm = Add<FighterManager>(Obj("FighterManager", field));
        var positions = Obj("Positions", field).transform;
        var poslist = Obj("PosList", field).transform;
        // Builds two groups of three positions: group 0 at x -2 and group 1 at x 2, each at y -2,
        // -1.2 and -0.4. For example, Pos12 sits at (2, -0.4).
        for (int g = 0; g < 2; g++)
        {
            var group = Obj("Group" + g, poslist).transform;
            Obj("Line", group);
            for (int p = 0; p < 3; p++) Obj("Pos" + g + p, group, true, g == 0 ? -2 : 2, -2 + p * 0.8f);
        }

        // HUD
        var hud = Obj("HUD").transform;
        var coinLabel = Label("CoinLabel", hud, "0");
        var chapterLabel = Label("ChapterLabel", hud);
        var enemyUI = Nested("name_label", Label("EnemyName", hud), "life_label", Label("EnemyLife", hud), "life_bar", Sprite("EnemyLifeBar", hud, "ライフ"));
        var countObj = Obj("EnemyCount", hud);
        var commons = Obj("CommonCount", countObj.transform);
        var count = Add<EnemyCountUI>(countObj, "common_labels", commons, "commoncount_label", Label("Count", commons.transform),
            "retry_button", Button("Retry", countObj.transform, gm, "OnBossRetry").gameObject,
            "away_button", Button("GiveUp", countObj.transform, gm, "OnBossAway").gameObject);
        // Retry and GiveUp are created active by Button and then hidden by name right after.
        count.transform.Find("Retry").gameObject.SetActive(false);
        count.transform.Find("GiveUp").gameObject.SetActive(false);
        // timerObj starts inactive. BossTimerUI sits on a separate active object and holds
        // timerObj as obj, so the timer can be shown and hidden.
        var timerObj = Obj("BossTimer", hud, false);
        var timer = Add<BossTimerUI>(Obj("BossTimerUI", hud), "obj", timerObj,
            "timre_bar", Add<UIProgressBar>(Obj("Bar", timerObj.transform)), "timer_label", Label("Time", timerObj.transform));
        var dpsLabel = Label("TapDPS", hud, "0");
        var fighterDps = Label("FighterDPS", hud, "0");

        // Enemy manager and its effects
        var emObj = Obj("EnemyManager");
        var em = Add<EnemyManager>(emObj);
        var warning = Obj("Warning", hud, false);
        Label("Text", warning.transform, "WARNING!! リア充接近中");
        // The warning's 2-second clip sends BossAppearance at its end to the EnemyManager object,
        // not to the warning itself.
        Clips(Add<Animation>(warning, "clipName", "警告", "playAutomatically", true), "警告", Clip(2f, false, 2f, "BossAppearance", emObj));

        var windows = Obj("TextWindow", hud).transform;
        // TextSend is a plain instance made with new and filled directly, and each window it
        // points to starts inactive.
        TextSend Send(string name)
        {
            var w = Obj(name, windows, false);
            return Fill(new TextSend(), "textwindow", w, "text_label", Label("Text", w.transform), "name_label", Label("Name", w.transform));
        }
        var textwindow = Add<TextWindow>(windows.gameObject, "textwindows", new[] { Send("FighterWindow"), Send("EnemyWindow") });

        var cutinObj = Obj("BossCutin", hud);
        var bg = Sprite("BG", cutinObj.transform, "黒", false);
        // The first clip fires SoundOn at 0.5 seconds on the cutin object and CutinCompleted at
        // 1.5 seconds on the EnemyManager object. The 0.1-second clip has no events.
        var cutinAnim = Clips(Add<Animator>(cutinObj), "カットイン", Clip(1.5f, false, 0.5f, "SoundOn", 1.5f, "CutinCompleted", emObj), "待機", Clip(0.1f, false));
        var cutin = Add<BossCutin>(cutinObj, "anima", cutinAnim, "bg", bg, "title_label", Label("Title", bg.transform),
            "subtitle_label", Label("SubTitle", bg.transform), "cutin", Add<UITexture>(Obj("Cutin", bg.transform)),
            "tentyuu", new[] { Add<UITexture>(Obj("天誅", bg.transform), "mainTexture", new Texture2D(1, 1) { name = "天誅" }) });

        var fadeObj = Obj("StageFade", hud);
        var fadeBg = Sprite("FadeBG", fadeObj.transform, "黒", false);
        var stageButtons = Obj("StageButtons", fadeObj.transform, false);
        Button("Next", stageButtons.transform, gm, "OnNextButton");
        // The stage fade gets a white sprite of its own and a black background. The story, section
        // and chapter labels and the inactive Next button sit on that background.
        var stageFade = Add<EnemyStageFade>(fadeObj, "fadesprite", Sprite("FadeSprite", fadeObj.transform, "白"), "fadespritebg", fadeBg,
            "storynumber_label", Label("Story", fadeBg.transform), "section_label", Label("Section", fadeBg.transform),
            "chapter_label", Label("Chapter", fadeBg.transform), "buttons", stageButtons);

        var csObj = Obj("ChapterStart", hud);
        var csBg = Sprite("ChapterBG", csObj.transform, "黒", false);
        var csCutin = Obj("Cutin", csBg.transform, false);
        // chapter takes two nested entries, each with a texture, a text and an array of serif
        // sprites.
        var chapterStart = Add<ChapterStart>(csObj,
            "chapter", new[]
            {
                Nested("texture", new Sprite("中学生の主人公"), "text", "中学生になった主人公。$周りはリア充だらけだった。", "serifs", new[] { new Sprite("セリフ1") }),
                Nested("texture", new Sprite("高校生の主人公"), "text", "高校生になった主人公。$リア充はさらに増えていた。", "serifs", new[] { new Sprite("セリフ2") }),
            },
            "bg_obj", csBg, "player", Add<UI2DSprite>(Obj("Player", csBg.transform)), "textwindow", TextWindow("Window", csBg.transform),
            "cutin", csCutin, "serif", new[] { Add<UI2DSprite>(Obj("Serif", csCutin.transform)) });
        // Tapping the chapter background calls ChapterStart.OnBlockDisplay.
        Button("ChapterTap", csBg.transform, chapterStart, "OnBlockDisplay");

        var serifObj = Obj("BossSerif", hud);
        var bossSerif = Add<BossSerif>(serifObj, "serifanima", Add<Animation>(serifObj), "window", TextWindow("Balloon", serifObj.transform));

        // EnemyManager gets nearly everything built above. coin_prefab comes from the static field
        // that Prefabs set.
        Fill(em, "enemy_parent", enemyParent, "enemy", enemy, "textwindow", textwindow, "count_ui", count, "timer_ui", timer,
            "stage_fade", stageFade, "coin_parent", coinParent, "coin_target", coinTarget, "coin_prefab", coinPrefab,
            "fadesprite", Sprite("StageFadeSprite", hud), "bosscutin", cutin, "chapter_label", chapterLabel, "warning_obj", warning,
            "chapter_start", chapterStart, "enemy_ui", enemyUI, "boss_serif", bossSerif);

        var popup = Add<PopupDamageGen>(Obj("DamagePopup", hud), "textobj", letterPrefab);
        // Six 0.2-second clips with no events are added to the player's Animator.
        var anim = Clips(Add<Animator>(player.gameObject), "右パンチ", Clip(0.2f, false), "左パンチ", Clip(0.2f, false), "右アッパー", Clip(0.2f, false),
            "左アッパー", Clip(0.2f, false), "右キック", Clip(0.2f, false), "左キック", Clip(0.2f, false));
        // attack_prefab is the same static attack effect that the fighter prefabs use.
        Fill(player, "texture", player.GetComponent<SpriteRenderer>(), "anim", anim, "attack_prefab", attackPrefab,
            "dps_label", dpsLabel, "dpslogo_label", Label("TapName", hud), "popup", popup);
        Fill(fm, "positioning", positions, "poslist_obj", poslist, "dps_label", fighterDps);

        // Fairy, review, ads on the field
        var review = Obj("Review", hud, false);
        var rv = Add<Review>(review, "obj", review);
        Label("Text", review.transform, "レビューをお願いします");
        Button("ReviewButton", review.transform, rv, "OnReview");
        Button("Later", review.transform, rv, "OnLaterReview");
        var fairyObj = Picture("Fairy", "妖精", field);
        fairyObj.SetActive(false);
        Add<BoxCollider2D>(fairyObj);
        // Four flight clips: 00 and 01 last 6 seconds and turn at 2 and 4 seconds in opposite
        // orders, while 02 and 03 last 5 seconds and turn once at 2.5 seconds. Each ends with
        // AnimationCompleted at its full length.
        var flight = Clips(Add<Animation>(fairyObj), "00", Clip(6f, false, 2f, "RoteLeft", 4f, "RoteRight", 6f, "AnimationCompleted"),
            "01", Clip(6f, false, 2f, "RoteRight", 4f, "RoteLeft", 6f, "AnimationCompleted"),
            "02", Clip(5f, false, 2.5f, "RoteLeft", 5f, "AnimationCompleted"), "03", Clip(5f, false, 2.5f, "RoteRight", 5f, "AnimationCompleted"));
        // rate holds two nested sets of review, coin, power and speed values: 10, 30, 30, 30 and
        // 0, 34, 33, 33. Each set adds up to 100.
        var fairy = Add<Fairy>(fairyObj, "anima", flight, "particle", Add<ParticleSystem>(fairyObj), "target", coinTarget, "review", review,
            "coin_parent", coinParent, "rate", new[] { Nested("review", 10f, "coin", 30f, "power", 30f, "speed", 30f), Nested("review", 0f, "coin", 34f, "power", 33f, "speed", 33f) });
        Add<UIButton>(fairyObj).onClick.Add(Call(fairy, "OnFairyTap"));
        // FairyChoose gets the fairy object and the review object, and GameManager later gets it
        // as fairy.
        var chooser = Add<FairyChoose>(Obj("FairyChoose", field), "fairy", fairyObj, "review", review);

        var rect = Obj("Rectangle", hud, false);
        // Both close buttons pass their own names as the string argument to their GameManager
        // methods.
        Button("RectangleClose", rect.transform, gm, "OnRectangleClose", "RectangleClose");
        var movie = Obj("AdMovie", hud, false);
        Button("AdMovieClose", movie.transform, gm, "OnAdMovieClose", "AdMovieClose");

        var powerup = Obj("PowerUp", hud, false);
        var sendlabel = Obj("SendLabel", hud);
        var guitext = TextWindow("FairyMessage", hud);
        // GameManager is filled last among the field objects, because its nested manager and
        // camera values point to objects built above.
        Fill(gm, "coin_label", coinLabel, "tapbg", tapbg.gameObject, "guitext", guitext, "fairy", chooser,
            "manager", Nested("enemy", em, "fighter", fm, "player", player), "camera", Nested("view", cam, "background", bgcam),
            "powerup", Nested("obj", powerup, "logo_label", Label("Logo", powerup.transform), "timer_label", Label("Timer", powerup.transform),
                "slider", Sprite("Slider", powerup.transform, "ゲージ"),
                "sendlabel_anima", Clips(Add<Animation>(sendlabel, "clipName", "送信"), "送信", Clip(1.5f, false)),
                "sendlabel", Label("Text", sendlabel.transform)),
            "rectangle_obj", rect, "admovie_obj", movie);

        // Menus runs last because it uses ui, gm, player, fm and metaps, which are all built by
        // this point.
        Menus(ui, gm, player, fm, metaps);
    }
}
