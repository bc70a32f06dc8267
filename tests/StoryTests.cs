/*
 * Follows the story scenes: the opening's paged text and pictures, its skip button, the title's
 * name confirmation, the cross-promotion panel, and the ending's Reset and Continue choices. The
 * two ending tests share ToEndingButtons, which plays the ending through to its buttons and
 * returns the still-open Game; the caller's using block disposes it.
 */
using UnityEngine;
using Xunit;
using static Game;

public class StoryTests
{
    [Fact]
    public void OpeningTapShowsWholePageAndHoldsThenGoesOnAndChangesFontFromPageFour()
    {
        using (var game = Saved("Opening"))
        {
            // The first page appears bit by bit, and Skip stays hidden because the opening has not
            // been seen; a tap then shows the whole page, and it holds through the wait.
            game.Shows("Opening/TextWindow/Text: \"太郎は", 3);
            Assert.DoesNotContain("Opening/Skip", game.Screen);
            game.Do("click Tap", "wait 5");
            Has(game.Screen, "Opening/TextWindow/Text: \"太郎は普通の学生だった。\"", "Opening/Picture: picture オープニング1");
            // Each further tap moves on; two quick taps pass the third page's text.
            game.Do("click Tap").Shows("Opening/Picture: picture オープニング2", 1);
            game.Shows("Opening/TextWindow/Text: \"周りはリア充ばかりだった。\"", 3).Do("click Tap", "click Tap");
            game.Shows("Opening/TextWindow/Text: \"太郎は決めた。\"", 6);
            // The label has no bitmap font on the early pages and has one by the fourth picture.
            var label = GameObject.Find("TextWindow/Text").GetComponent<UILabel>();
            Assert.Null(label.bitmapFont);
            game.Shows("Opening/Picture: picture オープニング4", 30);
            Assert.NotNull(label.bitmapFont);
            Assert.Equal("OP_プレイ中", AudioController.Music);
            // When the opening ends, the Play scene loads and the "オープニング" key is stored as 1.
            game.Until(() => Application.loadedLevelName == "Play", 30);
            Assert.Equal(1, PlayerPrefs.GetInt("オープニング"));
        }
    }

    [Fact]
    public void SkipShownOnceOpeningWasSeenGoesStraightToPlay()
    {
        using (var game = Saved("Opening", "オープニング", 1))
        {
            // With the opening already seen, Skip is clickable after half a second and reaches
            // Play within 2 seconds.
            game.Do("wait 0.5", "click Skip").Until(() => Application.loadedLevelName == "Play", 2);
        }
    }

    [Fact]
    public void TitleWithSavedNameFadesToOpeningAndNoGoesBackToEntry()
    {
        using (var game = new Game())
        {
            // Answering No at the name confirmation goes back to entry and saves no name.
            game.Do("wait 1", "click Start", "type NameInput 花子", "click No");
            Has(game.Screen, "InputScreen/Entry/NameInput");
            Assert.False(PlayerPrefs.HasKey("ユーザー名"));
        }
        using (var game = Saved("Title"))
        {
            // With a saved name, Start leads to the Opening scene.
            game.Do("wait 1", "click Start").Until(() => Application.loadedLevelName == "Opening", 2);
        }
    }

    [Fact]
    public void CrossPromotionPanelShownWhenAdsAreOnAndCloses()
    {
        using (var game = new Game())
        {
            // A fresh start shows the cross-promotion panel at once, and its close button removes
            // it.
            game.Do("wait 0.1");
            Has(game.Screen, "ActPackagePanel/Text: \"おすすめアプリ\"");
            game.Do("click ActPackageClose");
            Assert.DoesNotContain("ActPackagePanel", game.Screen);
        }
    }

    static Game ToEndingButtons()
    {
        // Starts the ending with coins, a level-2 fighter and chapter progress saved, then waits
        // up to 120 seconds for the scroll, then for the closing text and the Reset button.
        var game = Saved("Ending", "総コイン", "500", "ファイター1_数", 1, "ファイター1_レベル", 2, "章番号", 2, "ゲームクリア", 1, "中学生編_スタート", 1);
        game.Shows("Ending/TextWindow/Text: \"大学生活も終わり", 3).Shows("Ending: playing スクロール", 120);
        game.Shows("Ending/TextWindow/Text: \"最後まで遊んでくれてありがとう！\"", 20).Shows("Ending/Buttons/Reset: button", 5);
        Has(game.Screen, "Ending/UserName: \"太郎\"", "Ending/Buttons/Continue: button");
        return game;
    }

    [Fact]
    public void EndingResetErasesAllProgressAndStartsPlay()
    {
        using (var game = ToEndingButtons())
        {
            game.Do("click Reset").Until(() => Application.loadedLevelName == "Play", 2);
            // Reset must delete coins, fighter and chapter keys alike before Play starts.
            foreach (var key in new[] { "総コイン", "ファイター1_数", "ファイター1_レベル", "章番号", "中学生編_スタート" })
                Assert.False(PlayerPrefs.HasKey(key), key);
        }
    }

    [Fact]
    public void EndingContinueErasesEnemyProgressOnly()
    {
        using (var game = ToEndingButtons())
        {
            game.Do("click Continue").Until(() => Application.loadedLevelName == "Play", 2);
            // Continue deletes only the chapter keys; the 500 coins and the fighter level of 2
            // stay.
            Assert.False(PlayerPrefs.HasKey("章番号"));
            Assert.False(PlayerPrefs.HasKey("中学生編_スタート"));
            Assert.Equal("500", PlayerPrefs.GetString("総コイン"));
            Assert.Equal(2, PlayerPrefs.GetInt("ファイター1_レベル"));
        }
    }
}
