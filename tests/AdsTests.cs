using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class AdsTests
{
    [Fact]
    public void AdSettingsFetchedIntoPrefsAtMostOnceAMinuteElseDefaults()
    {
        var served = Served();
        using (var game = new Game("Title", served))
        {
            Assert.Equal("adon", PlayerPrefs.GetString("adEnable"));
            Assert.Equal("appp", PlayerPrefs.GetString("WallMode"));
            Assert.Equal("market://details?id=com.example.game", PlayerPrefs.GetString("reviewurl"));
            Assert.Equal("100", PlayerPrefs.GetString("GiftCoin"));
            var env = Path.Combine(served, "env_a.xml");
            File.WriteAllText(env, File.ReadAllText(env).Replace("<wallmode>appp", "<wallmode>imobile"));
            game.Restart("Title", served);
            Assert.Equal("appp", PlayerPrefs.GetString("WallMode"));
            PlayerPrefs.DeleteKey("getSettingXmlTime");
            game.Restart("Title", served);
            Assert.Equal("imobile", PlayerPrefs.GetString("WallMode"));
            PlayerPrefs.DeleteKey("getSettingXmlTime");
            game.Restart("Title", Served("env_a.xml"));
            Assert.Equal("adcrops", PlayerPrefs.GetString("WallMode"));
            Assert.Equal("imobile", PlayerPrefs.GetString("Interstitialmode"));
            Assert.Equal(5, PlayerPrefs.GetInt("actadratemenu"));
        }
    }

    [Fact]
    public void WebViewModesPlaceIconAndBannerFromTheirBasesAndMoreAppOpensTheWall()
    {
        using (var game = Saved("Play", "adEnable", "adon", "IconadMode", "webview", "BannerMode", "webview", "BigBannerMode", "webview", "WallMode", "appp"))
        {
            game.Ready();
            Has(game.Screen, "webViewObjectIcon: web view webViewObjectIcon shown http://game-ads.example/fighter/icon.php?bkcolor=000000&os=1&aid=10133&device=Mobile&iconsize=51 margins 1,26,616,1152",
                "webViewObjectBanner: web view webViewObjectBanner shown http://game-ads.example/fighter/footer.php?os=android margins 200,1230,200,0",
                "EscapeIconwebviewobject: web view", "webViewObjectEscapeBaner: web view", "Ads/ActWebView: web view");
            AdManager.Instance.AdShowBigBanner();
            Has(game.Screen, "webViewObjectBanner: web view webViewObjectBanner shown http://game-ads.example/fighter/rectangle.php?aid=10133 margins 210,480,210,550");
            Assert.Equal(320, PlayerPrefs.GetInt("Dpi"));
            Assert.Equal("Mobile", PlayerPrefs.GetString("Device"));
            game.Do("touch MoreApp");
            Assert.Contains("com.amoad.amoadsdk.unity.WallPlugin.showWall", AndroidJavaObject.Calls);
            AdManager.Instance.AdHideIcon();
            AdManager.Instance.AdHideBanner();
            Has(game.Screen, "webViewObjectIcon: web view webViewObjectIcon hidden", "webViewObjectBanner: web view webViewObjectBanner hidden http://game-ads.example/fighter/footer.php");
        }
    }

    [Fact]
    public void IMobileModesShowSpotsAndSceneMoveRemovesThem()
    {
        using (var game = Saved("Play", "adEnable", "adon", "IconadMode", "imobile", "BannerMode", "imobile", "BigBannerMode", "imobile"))
        {
            game.Ready();
            Has(game.Screen, "spot BANNER_SPOT BANNER_INFEED CENTER/TOP shown", "spot ICON_SPOT ICON_SMARTPHONE at 48,12 size 51 shown");
            Assert.DoesNotContain("AdNendIcon", game.Screen);
            AdManager.Instance.AdShowBigBanner();
            Has(game.Screen, "spot RECT_SPOT BANNER_INFEED_RECT CENTER/CENTER shown");
            FadeManager.Instance.StartCoroutine(FadeManager.Instance.Darkly("Ending", 0.1f));
            game.Until(() => Application.loadedLevelName == "Ending", 1);
            Has(game.Screen, "spot BANNER_SPOT BANNER_INFEED CENTER/TOP hidden", "spot ICON_SPOT ICON_SMARTPHONE at 48,12 size 51 hidden");
        }
    }

    [Fact]
    public void DebugOverlayListsTheSettings()
    {
        using (var game = Saved("Play", "adEnable", "adon", "BannerMode", "nend"))
        {
            game.Ready();
            Assert.DoesNotContain("debug:", game.Screen);
            AdManager.Instance.DebugMode = true;
            Has(game.Screen, "debug: adEnable == adon", "debug: bannermode == nend", "debug: Dpi == 320", "debug: Device == Mobile");
        }
    }

    [Fact]
    public void PushRegistersAndOfferWallOpensOnceStartedAndPointsAddUp()
    {
        using (var game = Saved("Play"))
        {
            game.Do("click OfferWall");
            Assert.DoesNotContain("offer wall:", game.Screen);
            Has(game.Screen, "push: registered, events Launch");
            game.Do("click OfferWall");
            Has(game.Screen, "offer wall: opened testEndUserId/testScenario");
            MetapsPluginAndroid.ReportPoints(30, "app");
            MetapsPluginAndroid.ReportPoints(20, "app");
            Assert.Equal(20, PlayerPrefs.GetInt("AppGetMoney"));
            Assert.Equal(50, PlayerPrefs.GetInt("AppGetMoneyTotal"));
        }
    }

    [Fact]
    public void LanguagePopupListsKnownLanguagesAndChoiceSetsIt()
    {
        using (var game = new Game())
        {
            game.Do("wait 0.1");
            Has(game.Screen, "Title/Language: list Japanese, English [Japanese]");
            game.Do("select Language English");
            Assert.Equal("English", Localization.language);
            game.Do("select Language Japanese");
        }
    }
}
