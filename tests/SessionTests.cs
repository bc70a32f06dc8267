/*
 * Tests behaviour that spans a play session: the fairy's random present, the ten-second power-ups,
 * the rating prompt, payment for time spent away, pausing and resuming with ads, and restoring
 * saved progress after a restart. Saved data is seeded with the key/value pairs passed to Saved,
 * and PlayerPrefs is read back to check what a pause, a rating choice or a restart stored. Each
 * Game lives in a using block, so two sessions in one test run one after the other.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class SessionTests
{
    /// <summary>
    /// Builds a saved background time the given number of seconds in the past, stored as the string
    /// form of DateTime.ToBinary, so a start can work out how long the player was away.
    /// </summary>
    static string Ago(int seconds) { return DateTime.Now.AddSeconds(-seconds).ToBinary().ToString(); }

    [Fact]
    public void FairyTapGivesItsPresent()
    {
        using (var game = Saved("Play"))
        {
            game.Ready();
            var chooser = (FairyChoose)UnityEngine.Object.FindObjectOfType(typeof(FairyChoose));
            chooser.IsFairyActive = false;
            chooser.Choose(100);
            var fairy = GameObject.Find("Fairy").GetComponent<Fairy>();
            // The present is picked at random, so the private choose_number field is read by
            // reflection and the expected screen entry is chosen from it.
            int choice = (int)typeof(Fairy).GetField("choose_number", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fairy);
            var coins = Gm.Coin;
            game.Do("click Fairy 3", "wait 0.1");
            var screen = game.Screen;
            // The coin present drops coins on the field, and the sum of their values is the amount
            // the fairy's message must name.
            var paid = EngineHost.All<Coin>().Where(c => c.gameObject.activeSelf).Sum(c => c.Value);
            // Choice 0 opens the Review panel, 1 pays coins, 2 gives the tap power-up and any
            // other value the speed power-up.
            switch (choice)
            {
                case 0: Has(screen, "HUD/Review/Text"); break;
                case 1: Has(screen, "HUD/FairyMessage/Text: \"ホッホッホッホッホッホ⏎わしは非リア充の妖精じゃ。⏎太郎に" + paid + "円やろう〜\""); break;
                case 2: Has(screen, "HUD/PowerUp/Logo: \"タップ攻撃1.5倍\""); break;
                default: Has(screen, "HUD/PowerUp/Logo: \"攻撃スピード倍速\""); break;
            }
        }
    }

    [Fact]
    public void PowerUpsLastTenSecondsWithTimerAndBar()
    {
        using (var game = Saved("Play", "ファイター1_数", 1, "ファイター1_レベル", 1))
        {
            game.Ready();
            Gm.SpeedUp();
            game.Do("wait 2.5");
            // At 2.5 seconds into the 10-second speed-up, 7.5 seconds are left; the slider fill is
            // matched only by its start, 0.7, against a remaining share of 0.75.
            Has(game.Screen, "HUD/PowerUp/Logo: \"攻撃スピード倍速\"", "HUD/PowerUp/Timer: \"07.5", "HUD/PowerUp/Slider: sprite ゲージ fill 0.7");
            // PowerUp during the running speed-up must not replace its logo.
            Gm.PowerUp();
            Has(game.Screen, "HUD/PowerUp/Logo: \"攻撃スピード倍速\"");
            // After 10.5 seconds in all, the power-up has ended and its HUD entries are gone.
            game.Do("wait 8");
            Assert.False(Gm.IsPowerup);
            Assert.DoesNotContain("HUD/PowerUp/", game.Screen);
        }
    }

    [Fact]
    public void ReviewSavesAndOpensTheAddressLaterOnlyHides()
    {
        using (var game = Saved("Play", "reviewurl", "market://details?id=test"))
        {
            game.Ready();
            string opened = null;
            Action<string> record = url => opened = url;
            // The handler records the address passed to UrlOpened and is removed again before the
            // asserts run.
            Application.UrlOpened += record;
            GameObject.Find("FairyChoose").GetComponent<FairyChoose>().IsReviewActive = true;
            // Later only hides the panel, so the "レビュー" key is not written.
            game.Do("click Later");
            Assert.DoesNotContain("HUD/Review/", game.Screen);
            Assert.False(PlayerPrefs.HasKey("レビュー"));
            GameObject.Find("FairyChoose").GetComponent<FairyChoose>().IsReviewActive = true;
            // The short wait lets the panel show again before ReviewButton is clicked; that click
            // must open the saved reviewurl and store "レビュー" as 1.
            game.Do("wait 0.1", "click ReviewButton");
            Application.UrlOpened -= record;
            Assert.Equal("market://details?id=test", opened);
            Assert.Equal(1, PlayerPrefs.GetInt("レビュー"));
        }
    }

    [Fact]
    public void AwayFiveMinutesBeatsEnemiesWithFighterDpsAndPaysCoins()
    {
        using (var game = Saved("Play", "ファイター1_数", 1, "ファイター1_レベル", 1, "バックグラウンド時間", Ago(600)))
        {
            // After 600 seconds away with one level-1 fighter, BossUndestroy is already set at
            // start, the away earnings arrive as coins, and the fairy message reports them.
            game.Ready();
            Assert.True(Em.BossUndestroy);
            game.Until(() => Gm.Coin > 0, 15);
            Has(game.Screen, "HUD/FairyMessage/Text: \"太郎がいない間、⏎お金を");
        }
        using (var game = Saved("Play", "ファイター1_数", 1, "ファイター1_レベル", 1, "バックグラウンド時間", Ago(200)))
        {
            // 200 seconds away gives no catch-up: the first enemy is still current, BossUndestroy
            // is not set and no fairy message shows.
            game.Ready();
            Assert.Equal(0, Em.CommonNowNumber);
            Assert.False(Em.BossUndestroy);
            Assert.DoesNotContain("FairyMessage/Text", game.Screen);
        }
    }

    [Fact]
    public void PauseSavesAndResumeClosesMenusAndAdsAndShowsInterstitial()
    {
        using (var game = Saved("Play", "adEnable", "adon", "Interstitialmode", "imobile", "総コイン", "5"))
        {
            game.Ready().Do("click TapBG", "click OtherButton", "pause");
            // Pausing must write the tap count of 1 and the background time, which the next start
            // reads to pay for the time away.
            Assert.Equal("1", PlayerPrefs.GetString("タップカウント"));
            Assert.True(PlayerPrefs.HasKey("バックグラウンド時間"));
            // Resuming closes the menu that OtherButton opened and, with ads on in imobile mode,
            // shows the interstitial spot.
            game.Do("resume");
            Assert.False(UIManager.Instance.MenuActive);
            Has(game.Screen, "spot INTERSTITIAL_SPOT full screen shown");
        }
    }

    [Fact]
    public void QuitAndStartAgainRestoresCoinsTapsProgressFightersAndSettings()
    {
        using (var game = Saved("Play", "総コイン", "25"))
        {
            // Buys the first fighter and sets the SE volume to 0.3 in settings before the restart.
            game.Ready().Do("click FighterButton", "click Row1/Button", "click InfoClose", "click SettingButton");
            game.Do("slide SESlider 0.3", "click SettingClose");
            // Beats the first enemy and waits until the second is current and alive, so progress 1
            // is in place before the restart.
            game.Beat().Until(() => Em.CommonNowNumber == 1 && !Em.IsDestroy, 5);
            var taps = Gm.TapCount;
            game.Restart("Play");
            game.Ready();
            Assert.Equal(taps, Gm.TapCount);
            // 25 coins minus the first fighter's cost of 20 leaves 5, which must survive the
            // restart.
            Assert.Equal(5, Gm.Coin);
            Assert.Equal(1, Em.CommonNowNumber);
            Has(game.Screen, "HUD/EnemyName: \"カップル1-2\"", "HUD/FighterDPS: \"2\"", "Field/Positions/ファイター1(Clone)01");
            Assert.Equal(0.3f, AudioController.GetCategory("SE").Volume, 3);
        }
    }

    [Fact]
    public void StartAfterTheLastBossIsBeatenResumesInTheLastChapter()
    {
        using (var game = Saved("Play", "章番号", 3, "ゲームクリア", 1, "中学生編_スタート", 1, "高校生編_スタート", 1, "リア充ボス3_スタート", 1))
        {
            // With the game cleared at chapter 3 and the last boss's start key set, a new start
            // stays on that boss: the chapter label names it and its life is 14.
            game.Ready().Do("click TapBG");
            Has(game.Screen, "HUD/ChapterLabel: \"高校生編  リア充ボス3\"", "HUD/EnemyLife: \"14\"");
        }
    }
}
