/*
 * Checks the start menu that opens at launch: its challenge rows, the challenge skip, and starting
 * and leaving a round, with each test driving the game through Do steps and reading back UI,
 * PlayerPrefs and singletons. Do runs script lines such as "tap Component Method args", "wait
 * seconds", "drag x y" and "release" in order, so each assertion sees the state left by every
 * earlier step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LaunchShowsTheMenuWithItsChallengesAndKeepsOneAdCarrier()
    {
        // The launch runs before the test body, so the log already holds the ad load call.
        Assert.Contains("OnLoadAds", log.ToString());
        Assert.True(Shown("Menu"));
        Assert.False(Shown("Loading") || Shown("Shop"));
        Assert.Equal("Run 10 m in 3 s without a hit", Get<Text>("Challenge0").text);
        Assert.Equal("50", Get<Text>("SkipPrice0").text);
        Assert.Equal(Color.red, Get<Image>("Skip0").color);

        // After one round and a return to the menu, the third skip row shows green once coins are
        // held, and exactly one GBNHZshow exists even though the menu scene loaded again.
        Do("tap ShopManager Test1", "tap MenuController _StartGame", "tap GameController _LeaveRound 0");
        Assert.Equal(Color.green, Get<Image>("Skip2").color);
        Assert.Single(Object.FindObjectsOfType<GBNHZshow>());
    }

    [Fact]
    public void SkippingAChallengeTakesItsPriceAndLocksTheRows()
    {
        Do("tap MenuController SkipChallenge 1");
        Assert.False(PlayerPrefs.HasKey("skipChallenge"));
        Assert.True(Get<Button>("Skip1").enabled);

        // Test1 grants 10000 coins and skipping row 1 costs 100, leaving 9900; one skip locks all
        // three rows, with the skipped row blue and the others gray.
        Do("tap ShopManager Test1", "tap MenuController SkipChallenge 1");
        Assert.Equal(9900, Shop.Money);
        Assert.Equal(1, PlayerPrefs.GetInt("skipChallenge"));
        Assert.DoesNotContain(new[] { "Skip0", "Skip1", "Skip2" }, row => Get<Button>(row).enabled);
        Assert.Equal(Color.blue, Get<Image>("Skip1").color);
        Assert.Equal(Color.gray, Get<Image>("Skip2").color);
    }

    [Fact]
    public void StartingARoundLoadsTheTownAndRunsIt()
    {
        // A boughtChallenge of -1 marks a round with no skipped challenge; a one second wait gives
        // about one second of run time, with a margin for frame steps.
        Do("tap MenuController _StartGame", "wait 1");
        Assert.False(Shown("Menu"));
        Assert.Same(Player, GameController.Instance.pl);
        Assert.Equal(-1, GameController.Instance.levelStats.boughtChallenge);
        Assert.InRange(Player.totalTime, 0.99f, 1.03f);
    }

    [Fact]
    public void TestButtonsGiveCoinsAndWipeTheSave()
    {
        // Item 0's first level costs 100, so 10000 becomes 9900; Test2 then swaps in a new shop
        // object with no coins and level 0.
        Do("tap ShopManager Test1", "tap ShopManager BuyItem 0");
        Assert.Equal("9900", Get<Text>("Coins").text);

        var before = Shop;
        Do("tap ShopManager Test2", "wait 0.1");
        Assert.NotSame(before, Shop);
        Assert.Equal("0", Get<Text>("Coins").text);
        Assert.Equal(0, Shop.itemLevel[0]);
    }

    [Fact]
    public void SingletonsFindTheNewSceneAfterALoad()
    {
        // After the load the old controller compares equal to null, as Unity's overloaded equality
        // does for destroyed objects.
        var menuController = GameController.Instance;
        var shop = Shop;
        Do("tap MenuController _StartGame");
        Assert.True(menuController == null);
        Assert.Equal(4, GameController.Instance.maxChasers);

        Do("tap GameController _LeaveRound 0");
        Assert.NotSame(shop, Shop);
        Assert.True(Shop);
    }
}
