/*
 * Drives the Play scene end to end through Game sessions: the first start with its tutorial and
 * intros, tuning values read from a served params.xml with the built-in asset as fallback, tap
 * damage and power-ups, coin drops and the coin label. Scenes start either fresh with given saved
 * keys or through Saved, and Do runs scripted inputs such as clicks and waits in order. Has
 * asserts that Screen, a text dump of what is shown, contains the given entries; some are cut
 * short so that only the start of a text is matched.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class PlayTests
{
    [Fact]
    public void FirstStartOpensTutorialAndPlaysChapterAndSectionIntros()
    {
        using (var game = new Game("Play", null, "ユーザー名", "太郎"))
        {
            // Shows waits up to the given seconds for an entry and returns the game so calls
            // chain; here the text is matched only by its start, and the full sentence is checked
            // after a tap and a wait.
            game.Shows("ChapterBG/Player: picture 中学生の主人公", 5).Shows("ChapterBG/Window/Text: \"中学生に");
            Has(game.Screen, "TutorialStart: button", "HUD/EnemyName: \"カップル1-1\"", "HUD/EnemyLife: \"5\"");
            game.Do("click ChapterTap", "wait 5");
            Has(game.Screen, "ChapterBG/Window/Text: \"中学生になった主人公。周りはリア充だらけだった。\"");
            // A second tap leaves the chapter picture and moves on to the section intro.
            game.Do("click ChapterTap").Shows("FadeBG/Story: \"1話\"");
            Has(game.Screen, "FadeBG/Chapter: \"中学生編\"");
            game.Ready();
            // Reaching Ready stores the chapter start key as 1.
            Assert.Equal(1, PlayerPrefs.GetInt("中学生編_スタート"));
        }
    }

    [Fact]
    public void ParameterFileValuesOverTheAssetAndAChangeShowsOnTheNextStart()
    {
        // Served gives the directory that the game reads params.xml from; the test edits the file
        // there in place.
        var served = Served();
        using (var game = Saved("Play", "総コイン", "100"))
        {
            // Restarting with the served directory makes the file's values replace the asset's
            // before the first check.
            game.Restart("Play", served);
            game.Ready().Do("click FighterButton");
            Has(game.Screen, "HUD/EnemyName: \"カップル1-1\"", "Row1/Cost: \"20\"", "Row1/DPS: \"2\"");
            var xml = Path.Combine(served, "params.xml");
            // Renames the first enemy and raises the first fighter's first cost from 20 to 25;
            // both must show after the next restart, so the file is read again on each start.
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("カップル1-1,", "新カップル,").Replace("<requiredcoin>20,40,80", "<requiredcoin>25,40,80"));
            game.Restart("Play", served);
            game.Ready().Do("click FighterButton");
            Has(game.Screen, "HUD/EnemyName: \"新カップル\"", "Row1/Cost: \"25\"");
        }
    }

    [Fact]
    public void WithoutTheParameterFileTheAssetServesAndTheStartGoesOn()
    {
        // With the parameter file left out, the start must still finish, fall back to the asset's
        // first enemy name and record the start-date key.
        using (var game = new Game("Play", Served("params.xml"), "ユーザー名", "太郎", "チュートリアル", 1))
        {
            game.Ready();
            Has(game.Screen, "HUD/EnemyName: \"カップル1-1\"");
            Assert.True(PlayerPrefs.HasKey("起動日"));
        }
    }

    [Fact]
    public void TapDealsPowerTimesBoostCountsAndShowsDamage()
    {
        using (var game = Saved("Play"))
        {
            game.Ready().Do("click TapBG");
            // One tap counts once and, at the starting power of 1, takes the enemy's life from 5
            // to 4.
            Assert.Equal(1, Gm.TapCount);
            Has(game.Screen, "HUD/EnemyLife: \"4\"", "HUD/DamagePopup/Letter(Clone): \"1\"", "AttackEffect(Clone): playing タップ_スタート");
            game.Until(() => GameObject.Find("TapDPS").GetComponent<UILabel>().text == "1", 1.1f);
            // After PowerUp each tap deals 1.5, so two taps take the life from 4 to 1 (4 − 3).
            Gm.PowerUp();
            game.Do("click TapBG", "click TapBG");
            Has(game.Screen, "HUD/EnemyLife: \"1\"", "HUD/PowerUp/Logo: \"タップ攻撃1.5倍\"");
            // A long frame while the numbers rise still ends them.
            game.Do("wait 0.5");
            // Steps the engine directly for a single 0.7-second frame; the popups must be gone 1.3
            // seconds after the taps.
            EngineHost.Step(0.7f);
            game.Do("wait 0.1");
            Assert.DoesNotContain("DamagePopup/Letter", game.Screen);
        }
    }

    [Fact]
    public void BeatenEnemyDropsCoinsThatRestFlyAndCountOrAreTapped()
    {
        using (var game = Saved("Play"))
        {
            // Beat defeats the current enemy; its coins lie on the field first and reach the
            // counted total only later, hence the wait of up to 15 seconds.
            game.Beat();
            Has(game.Screen, "Field/Coins/Coin(Clone): sprite コイン", "HUD/EnemyLife: \"0\"");
            game.Until(() => Gm.Coin > 0, 15);
            Assert.Equal(4, Gm.Coin);
            game.Do("wait 1");
            // After the wait, the label shows the 4 coins, and the second enemy of the section is
            // current, with the count at 2.
            Has(game.Screen, "HUD/CoinLabel: \"4\"", "HUD/EnemyName: \"カップル1-2\"", "HUD/EnemyCount/CommonCount/Count: \"2\"");
            // Tapping a dropped coin collects it without waiting for the coins to fly, so the
            // total rises above 4.
            game.Beat().Do("click Coin(Clone)");
            Assert.True(Gm.Coin > 4);
        }
    }

    [Fact]
    public void CoinLabelEndsOnTheCoinsHeldWhenCountsOverlap()
    {
        using (var game = Saved("Play", "総コイン", "50"))
        {
            // This seed makes the first enemy drop four coins of 1, whose count-up is at once.
            UnityEngine.Random.seed = 5;
            // Buying a fighter and tapping a coin while the drop is still counting must leave both
            // the total and the label on the coins actually held.
            game.Beat().Do("wait 1.5", "click FighterButton", "click Row1/Button", "click Coin(Clone)", "wait 1");
            Assert.Equal(31, Gm.Coin);
            Has(game.Screen, "HUD/CoinLabel: \"31\"");
        }
    }
}
