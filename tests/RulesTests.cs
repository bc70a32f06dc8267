/*
 * Checks shared number and data rules: large numbers shown in their two highest groups, timer text
 * in hours, minutes and seconds, weighted random choice, how params.xml lists and decimals are
 * read, coin limits, and how a coin drop splits into equal coins. The first three tests call
 * static helpers directly. The rest start the Play scene through Game so that the loaded
 * GameDataExtension.Data and the Gm and Em managers can be inspected.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RulesTests
{
    /// <summary>
    /// Values are passed as double because attribute arguments cannot be decimal, then cast; 12.9
    /// loses its fraction, 123456789 keeps only its top two groups, and a zero lower group, as in
    /// 100000000, is left out.
    /// </summary>
    [Theory]
    [InlineData("0", 0), InlineData("9999", 9999), InlineData("1万", 10000), InlineData("1万2345", 12345), InlineData("1億2345万", 123456789)]
    [InlineData("1億", 100000000), InlineData("12", 12.9), InlineData("1秭2415垓", 1241513983370409800542101.0)]
    public void UnitConvertShowsTheTwoHighestGroups(string expected, double value)
    {
        Assert.Equal(expected, PublicMethod.UnitConvert((decimal)value));
    }

    [Fact]
    public void CountToTimeShowsHoursMinutesSeconds()
    {
        // 3725.7 seconds is 1 hour, 2 minutes and 5.7 seconds: the fraction is dropped and minutes
        // and seconds get two digits, while hours are not capped, so 108000 seconds shows as 30
        // hours.
        Assert.Equal("1:02:05", MyException.CountToTime(3725.7m));
        Assert.Equal("30:00:00", MyException.CountToTime(108000));
    }

    [Fact]
    public void ChooseNeverPicksAZeroWeight()
    {
        // A fixed seed makes the 200 picks repeatable; the zero-weight indexes 0 and 2 must never
        // come up, and index 3, with weight 3 against 1, must come up more often than index 1.
        UnityEngine.Random.seed = 3;
        var picks = Enumerable.Range(0, 200).Select(i => PublicMethod.Choose(new[] { 0f, 1f, 0f, 3f })).ToList();
        Assert.DoesNotContain(0, picks);
        Assert.DoesNotContain(2, picks);
        Assert.Contains(1, picks);
        Assert.True(picks.Count(p => p == 3) > picks.Count(p => p == 1));
    }

    [Fact]
    public void ParameterListsStopAtTheShortestAndNumbersReadAlikeOnEveryLocale()
    {
        var served = Served();
        var xml = Path.Combine(served, "params.xml");
        // Cuts the name list to two, puts a non-number and an extra entry in the life list, gives
        // the first fighter a fractional interval and keeps only one cost.
        File.WriteAllText(xml, File.ReadAllText(xml)
            .Replace("<name>カップル1-1,カップル1-2,カップル1-3</name>", "<name>甲,乙</name>")
            .Replace("<life>5,8,11</life>", "<life>6,x,1,2</life>")
            .Replace("<fighter1><interval>2</interval>", "<fighter1><interval>0.5</interval>")
            .Replace("<requiredcoin>20,40,80</requiredcoin>", "<requiredcoin>21</requiredcoin>"));
        var culture = CultureInfo.CurrentCulture;
        // German formatting uses a comma as the decimal separator, so reading "0.5" as 0.5 shows
        // that parsing does not follow the current culture; finally puts the old culture back even
        // if an assertion throws.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            using (var game = new Game("Play", served, "ユーザー名", "太郎", "チュートリアル", 1))
            {
                game.Ready();
                var commons = GameDataExtension.Data.EnemyDatas.Chapter[0].Section[0].Commons;
                // Entries are applied by position, only as many as the two names allow: "x" is
                // passed over, so lives 6 and 1 replace the first two, and the third enemy keeps
                // its asset name and life of 11.
                Assert.Equal(new[] { "甲", "乙", "カップル1-3" }, commons.Select(c => c.Name));
                Assert.Equal(new[] { 6m, 1m, 11m }, commons.Select(c => c.Life));
                var fighter = GameDataExtension.Data.FiterDatas.Datas[1];
                Assert.Equal(0.5f, fighter.Interval);
                // The single-entry cost list replaces only the first cost; the second stays at the
                // asset's 40.
                Assert.Equal(21m, fighter.RequiredCoin(0));
                Assert.Equal(40m, fighter.RequiredCoin(1));
                // Values the file does not touch still load: the first fighter takes the saved
                // user name, and the boss description keeps its line break.
                Assert.Equal("太郎", GameDataExtension.Data.FiterDatas.Datas[0].Name);
                Assert.Equal("デート中のリア充。\n第1話のボス。", GameDataExtension.Data.EnemyDatas.Chapter[0].Section[0].Bosss.Description);
            }
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AddCoinDropsChangesBelowZeroAndCapsAtTheTop()
    {
        using (var game = Saved("Play", "総コイン", "10"))
        {
            game.Ready();
            // Taking away more than is held leaves the total unchanged instead of going below
            // zero, while taking away exactly 10 brings it to 0.
            Gm.AddCoin(-11);
            Assert.Equal(10, Gm.Coin);
            Gm.AddCoin(-10);
            Assert.Equal(0, Gm.Coin);
            // Adding past the top clamps both the held and the total coins to the same cap, and
            // the label shows it in two groups.
            Gm.AddCoin(decimal.Parse("2000000000000000000000000"));
            Assert.Equal(decimal.Parse("1241513983370409800542101"), Gm.Coin);
            Assert.Equal(decimal.Parse("1241513983370409800542101"), Gm.TotalCoin);
            game.Do("wait 1");
            Has(game.Screen, "HUD/CoinLabel: \"1秭2415垓\"");
        }
    }

    [Fact]
    public void CoinsSplitOnlyWhenTheirCountDividesTheValue()
    {
        using (var game = Saved("Play"))
        {
            game.Ready();
            // For each of 12 seeds, a drop worth 12 must produce coins that sum to 12; if there
            // are several, they must share one value and their count must divide 12, e.g. 3 coins
            // of 4 but never 5 coins.
            for (int seed = 0; seed < 12; seed++)
            {
                UnityEngine.Random.seed = seed;
                int before = EngineHost.All<Coin>().Count(c => c.gameObject.activeSelf);
                Em.CoinCreate(12);
                var made = EngineHost.All<Coin>().Where(c => c.gameObject.activeSelf).Skip(before).Select(c => c.Value).ToList();
                Assert.Equal(12, made.Sum());
                Assert.True(made.Count == 1 || made.All(v => v == 12m / made.Count) && 12 % made.Count == 0);
                // Returning every coin to the pool keeps the next round's active coins down to its
                // own drop.
                foreach (var c in EngineHost.All<Coin>()) ObjectPool.ReleaseGameObject(c.gameObject);
            }
            UnityEngine.Random.seed = 1;
            // With seed 1, a drop of 7 must come out as a single coin of 7.
            Em.CoinCreate(7);
            Assert.Single(EngineHost.All<Coin>(), c => c.gameObject.activeSelf && c.Value == 7);
        }
    }
}
