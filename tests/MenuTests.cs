using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void OnePageAtATimeTheSameButtonClosesAndCloseShowsRectangleAdOrFairy()
    {
        using (var game = Saved("Play", "actadratemenu", 10, "adEnable", "adon", "BigBannerMode", "nend", "IconadMode", "nend"))
        {
            game.Ready().Do("click FighterButton", "click OtherButton");
            Has(game.Screen, "Menu/Info/OtherInfo/Panel/TapCount", "Menu/InfoLogo: \"記録\"");
            Assert.DoesNotContain("FighterInfo/Panel", game.Screen);
            game.Do("click OtherButton");
            Assert.False(UIManager.Instance.MenuActive);
            Has(game.Screen, "HUD/Rectangle/RectangleClose: button", "Ads/AdNendBigBanner: nend banner shown", "Ads/AdNendIcon: nend icon hidden");
            game.Do("click RectangleClose");
            Has(game.Screen, "Ads/AdNendBigBanner: nend banner hidden", "Ads/AdNendIcon: nend icon shown");
            Assert.DoesNotContain("HUD/Rectangle/", game.Screen);
            game.Do("click FighterButton", "click SettingButton");
            Assert.DoesNotContain("Menu/InfoClose", game.Screen);
            game.Do("click SettingClose");
            Assert.DoesNotContain("Menu/InfoClose", game.Screen);
        }
    }

    [Fact]
    public void RecordsShowPlayTimeTapsAndTotalCoins()
    {
        using (var game = Saved("Play", "累計コイン", "12345", "タップカウント", "7"))
        {
            game.Ready().Do("click OtherButton");
            Has(game.Screen, "OtherInfo/Panel/TapCount: \"7\"", "OtherInfo/Panel/TotalCoin: \"12,345\"", "OtherInfo/Panel/TotalTime: \"0:00:0");
        }
    }

    [Fact]
    public void SettingsSlidersAndMuteAreSavedOnCloseAndRestored()
    {
        using (var game = Saved("Play"))
        {
            game.Ready().Do("click SettingButton", "slide BGMSlider 0.4", "click SESwitch");
            Assert.Equal(0.4f, AudioController.GetCategory("BGM").Volume, 3);
            Assert.Equal(0f, AudioController.GetCategory("SE").Volume);
            Has(game.Screen, "SettingInfo/Panel/SESwitchSprite: sprite 音(オフ)", "SettingInfo/Panel/BGMSwitchSprite: sprite 音(オン)");
            game.Do("click SettingClose");
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("BGM"), 3);
            game.Restart("Play");
            game.Ready().Do("click SettingButton");
            Has(game.Screen, "SettingInfo/Panel/BGMSlider: bar 0.40", "SettingInfo/Panel/SESwitchSprite: sprite 音(オフ)");
            Assert.Equal(0.4f, AudioController.GetCategory("BGM").Volume, 3);
            game.Do("click BGMSwitch");
            Assert.Equal(0f, AudioController.GetCategory("BGM").Volume);
            game.Do("click BGMSwitch");
            Assert.Equal(0.4f, AudioController.GetCategory("BGM").Volume, 3);
        }
    }

    [Fact]
    public void TutorialPagesForwardAndBackAndStartMarksItDone()
    {
        using (var game = new Game("Play", null, "ユーザー名", "太郎"))
        {
            game.Ready();
            Has(game.Screen, "TutorialInfo/Panel/TutorialStart: button");
            game.Do("click Next", "click Next", "click Next", "click Next");
            Has(game.Screen, "TutorialPages: page Page4");
            game.Do("click Back");
            Has(game.Screen, "TutorialPages: page Page3");
            game.Do("click TutorialStart");
            Assert.Equal(1, PlayerPrefs.GetInt("チュートリアル"));
            Assert.DoesNotContain("TutorialInfo/Panel", game.Screen);
            game.Do("click TutorialButton");
            Has(game.Screen, "TutorialInfo/Panel/TutorialClose: button", "TutorialPages: page Page1");
            Assert.DoesNotContain("TutorialStart", game.Screen);
        }
    }

    [Fact]
    public void ShareGetsServedTextAndSharesLastOrNewScreenshot()
    {
        using (var game = Saved("Play"))
        {
            game.Ready();
            Assert.Equal("リア充に天誅！", ((UIInfo.ShareInfo)Object.FindObjectOfType(typeof(UIInfo.ShareInfo))).ShareText);
            game.Do("click ScreenShotShare", "wait 0.2");
            Has(game.Screen, "ShareInfo/Panel/ScreenShot: texture screenshot.png", "ShareInfo/Panel/ShareText: input \"リア充に天誅！\"", "ShareInfo/Panel/AndroidShare: button");
            Assert.True(File.Exists(Path.Combine(game.Data, "screenshot.png")));
            game.Do("click ShareClose", "click Share");
            Has(game.Screen, "ShareInfo/Panel/ScreenShot: texture screenshot.png");
        }
    }

    [Fact]
    public void PictureBooksShowRecruitedFightersAndBeatenBosses()
    {
        using (var game = Saved("Play", "ファイター1_数", 1, "リア充ボス1_天誅", 1))
        {
            game.Ready().Do("click BookButton");
            Has(game.Screen, "PictureBookInfo/Panel/Pages: page Index");
            game.Do("click FighterBookButton");
            Has(game.Screen, "Pages: page FighterBookPage", "FighterIcons/00/Icon: sprite アイコン(非リア友)01", "FighterIcons/01/Icon: sprite ？");
            game.Do("click FighterIcons/01");
            Assert.DoesNotContain("FighterPages: page Detail", game.Screen);
            game.Do("click FighterIcons/00");
            Has(game.Screen, "FighterPages: page Detail", "Detail/Picture: picture ファイター1", "Detail/Name: \"ファイター1\"", "Detail/Description: \"最初の仲間。\"");
            game.Do("click ChangeTexture");
            Has(game.Screen, "Detail/Picture: picture ファイター1_構え");
            game.Do("click FighterBookBack", "click BookBack", "click BossBookButton");
            Has(game.Screen, "ChapterGrid/1/Title: \"中学生編\"", "ChapterGrid/2/Title: \"？？？？\"");
            game.Do("click ChapterGrid/2");
            Assert.DoesNotContain("BossPages: page Sections", game.Screen);
            game.Do("click ChapterGrid/1");
            Has(game.Screen, "BossPages: page Sections", "SectionGrid/0/Title: \"リア充ボス1\"", "SectionGrid/0/Number: \"1\"", "SectionGrid/1/Title: \"？？？？\"", "SectionGrid/1/Number: \"2\"");
            game.Do("click SectionGrid/1");
            Has(game.Screen, "BossPages: page Sections");
            game.Do("click SectionGrid/0");
            Has(game.Screen, "BossPages: page BossPicture", "BossPicture/Cutin: texture ボス1_カットイン", "BossPicture/Description: \"デート中のリア充。⏎第1話のボス。\"");
            game.Do("click Difference");
            Has(game.Screen, "BossPicture/Cutin: texture ボス1_間違い");
            game.Do("click BossBack");
            Has(game.Screen, "BossPages: page Sections");
        }
    }

    [Fact]
    public void BossBookShowsEveryChapterOnceTheGameIsCleared()
    {
        using (var game = Saved("Play", "ゲームクリア", 1))
        {
            game.Ready().Do("click BookButton", "click BossBookButton");
            Has(game.Screen, "ChapterGrid/1/Title: \"中学生編\"", "ChapterGrid/2/Title: \"高校生編\"");
        }
    }
}
