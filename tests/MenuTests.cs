using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void J1_LaunchShowsTheMenuWithItsChallengesAndKeepsOneAdCarrier()
    {
        Assert.Contains("OnLoadAds", log.ToString());
        Assert.True(Shown("Menu"));
        Assert.False(Shown("Loading") || Shown("Shop"));
        Assert.Equal("Run 100 m without a hit", Get<Text>("Challenge0").text);
        Assert.Equal("50", Get<Text>("SkipPrice0").text);
        Assert.Equal(Color.red, Get<Image>("Skip0").color);

        Do("tap ShopManager Test1", "tap MenuController _StartGame", "wait 0.1", "tap GameController _LeaveRound 0", "wait 0.1");
        Assert.Equal(Color.green, Get<Image>("Skip2").color);
        Assert.Single(Object.FindObjectsOfType<GBNHZshow>());
    }
}
