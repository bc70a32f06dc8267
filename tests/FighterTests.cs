using UnityEngine;
using Xunit;
using static Game;

public class FighterTests
{
    [Fact]
    public void RecruitPaysCoinsPlacesFighterAndRevealsNextRow()
    {
        using (var game = Saved("Play", "総コイン", "50"))
        {
            game.Ready().Do("click FighterButton");
            Assert.DoesNotContain("Row2/", game.Screen);
            game.Do("click Row1/Button", "wait 0.6");
            Assert.Equal(30, Gm.Coin);
            Has(game.Screen, "Row1/Button/Label: \"レベルアップ\"", "Row1/Level: \"1\"", "Row1/Cost: \"40\"", "Row2/Name: \"ファイター2\"",
                "Field/Positions/ファイター1(Clone)01: sprite ファイター1", "HUD/FighterDPS: \"2\"");
            Assert.Equal(1, PlayerPrefs.GetInt("ファイター1_数"));
            Assert.Equal(1, PlayerPrefs.GetInt("ファイター2_解放"));
            game.Do("click Row1/Button");
            Assert.Equal(30, Gm.Coin);
            Assert.Equal(1, PlayerPrefs.GetInt("ファイター1_レベル"));
        }
    }

    [Fact]
    public void RowsLockWhileCoinsAreShortAndLevelsStopAtMax()
    {
        using (var game = Saved("Play", "総コイン", "150"))
        {
            game.Ready().Do("click FighterButton", "click Row1/Button", "click Row1/Button", "click Row1/Button");
            Assert.Equal(10, Gm.Coin);
            Has(game.Screen, "Row1/Level: \"MAX\"", "Row1/Cost: \"------\"", "Row1/DPS: \"6\"");
            var output = game.Output.ToString().Length;
            game.Do("click Row1/Button");
            Assert.Contains("the touch went to Menu/Info/FighterInfo/Panel/Grid/Row1/Button/Lock", game.Output.ToString().Substring(output));
            Assert.Equal(10, Gm.Coin);
            game.Do("click Row2/Button");
            Assert.Equal(10, Gm.Coin);
            Assert.Equal(0, PlayerPrefs.GetInt("ファイター2_レベル"));
        }
    }

    [Fact]
    public void HeroLevelUpRaisesTapPower()
    {
        using (var game = Saved("Play", "総コイン", "10"))
        {
            game.Ready().Do("click FighterButton", "click Row00/Button");
            Assert.Equal(0, Gm.Coin);
            Has(game.Screen, "Row00/Level: \"2\"", "Row00/Cost: \"30\"");
            game.Do("click InfoClose", "click TapBG");
            Has(game.Screen, "HUD/EnemyLife: \"3\"");
        }
    }

    [Fact]
    public void FightersAttackByThemselvesAtTheirInterval()
    {
        using (var game = Saved("Play", "ファイター1_数", 1, "ファイター1_レベル", 1, "ファイター1_解放", 1))
        {
            game.Ready();
            Has(game.Screen, "HUD/FighterDPS: \"2\"", "HUD/EnemyLife: \"5\"");
            game.Shows("AttackEffect(Clone): playing ファイター1_スタート", 6);
            Has(game.Screen, "HUD/EnemyLife: \"1\"");
            Assert.Equal(0, Gm.TapCount);
        }
    }
}
