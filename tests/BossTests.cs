using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class BossTests
{
    /// <summary>Beats the section's commons; the warning and the boss follow.</summary>
    static void ToBoss(Game game)
    {
        for (int i = 0; i < 3; i++) game.Beat();
        game.Shows("HUD/Warning/Text: \"WARNING!! リア充接近中\"", 5);
    }

    [Fact]
    public void BossFightWithCutinTimerAndBalloonThenDefeatLinesScreenshotAndNextSection()
    {
        using (var game = Saved("Play"))
        {
            ToBoss(game);
            game.Shows("HUD/BossCutin/BG/SubTitle: \"リア充ボス1\"", 5).Shows("EnemyWindow/Text: \"俺たちの邪魔をするな！\"", 10);
            game.Until(() => Em.IsBoss, 20);
            Has(game.Screen, "HUD/BossTimer/Time: \"30.00\"", "HUD/EnemyName: \"リア充ボス1\"", "HUD/EnemyLife: \"40\"", "Field/EnemyParent/Enemy: sprite ボス1");
            game.Shows("HUD/BossSerif/Balloon/Text: \"デートの邪魔だ！\"", 3);
            game.Beat().Shows("FighterWindow/Name: \"太郎\"", 20).Shows("FighterWindow/Text: \"リア充に天誅！\"", 10);
            Has(game.Screen, "HUD/BossCutin/BG/Cutin: texture ボス1_間違い");
            game.Shows("StageButtons/Next: button", 10);
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(game.Data, "screenshot.png")));
            Assert.Equal(1, PlayerPrefs.GetInt("リア充ボス1_天誅"));
            game.Do("click Next").Shows("FadeBG/Story: \"2話\"", 10);
            game.Ready();
            Has(game.Screen, "HUD/EnemyName: \"カップル2-1\"", "HUD/ChapterLabel: \"中学生編  リア充ボス2\"");
        }
    }

    [Fact]
    public void LastBossBeatenLoadsTheEnding()
    {
        using (var game = Saved("Play", "章番号", 2, "節番号", 1, "ザコ番号", 2, "中学生編_スタート", 1, "高校生編_スタート", 1, "リア充ボス4_スタート", 1))
        {
            game.Beat().Until(() => Em.IsBoss, 30).Beat().Shows("StageButtons/Next: button", 40);
            game.Do("click Next").Until(() => Application.loadedLevelName == "Ending", 5);
            Assert.Equal(1, PlayerPrefs.GetInt("ゲームクリア"));
        }
    }

    [Fact]
    public void TimeRunsOutThenEnemiesLoopAndRetryBringsBossBackWithoutCutin()
    {
        using (var game = Saved("Play", "ザコ番号", 2, "リア充ボス1_カットイン", 1, "中学生編_スタート", 1, "リア充ボス1_スタート", 1))
        {
            game.Beat().Until(() => Em.IsBoss, 10);
            Has(game.Screen, "HUD/EnemyCount/GiveUp: button");
            Assert.DoesNotContain("BossCutin/BG", game.Screen);
            game.Do("wait 30.2").Ready();
            Assert.True(Em.BossUndestroy);
            Has(game.Screen, "HUD/EnemyCount/Retry: button", "HUD/EnemyCount/CommonCount/Count");
            Assert.DoesNotContain("BossTimer/Time", game.Screen);
            Assert.DoesNotContain("GiveUp", game.Screen);
            game.Beat().Ready();
            Assert.True(Em.BossUndestroy);
            game.Do("click Retry").Until(() => Em.IsBoss, 10);
            Has(game.Screen, "HUD/EnemyName: \"リア充ボス1\"", "HUD/BossTimer/Time");
            game.Do("click GiveUp").Ready();
            Assert.False(Em.IsBoss);
            Has(game.Screen, "HUD/EnemyCount/Retry: button");
        }
    }
}
