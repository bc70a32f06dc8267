/*
 * Walks a new player from the title through name entry and the whole opening into Play, where the
 * tutorial shows with the chosen name.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void NewPlayerEntersNameSeesOpeningWithItAndReachesPlayWithTutorial()
    {
        using (var game = new Game())
        {
            game.Do("wait 1", "click Start");
            Game.Has(game.Screen, "InputScreen/Entry/NameInput", "music: タイトル");
            // The typed "\n" must not reach the saved name, which is stored without a line break.
            game.Do("type NameInput 太\\n郎", "click Yes", "wait 1.5");
            Assert.Equal("太郎", PlayerPrefs.GetString("ユーザー名"));
            Game.Has(game.Screen, "Opening/TextWindow/Text: \"太郎は");
            game.Do("wait 40");
            Assert.Equal(1, PlayerPrefs.GetInt("オープニング"));
            Game.Has(game.Screen, "TutorialInfo/Panel/TutorialStart: button", "仲間は太郎と一緒に戦ってくれる。");
        }
    }
}
