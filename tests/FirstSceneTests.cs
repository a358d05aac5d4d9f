using System.Linq;
using UnityEngine;
using Xunit;

public class FirstLaunchTests
{
    [Fact]
    public void FirstLaunch_WritesDefaultsOnce_ThenOpensNameScreenOrMenu()
    {
        Game.Launch();
        Game.Run("wait 1");
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(new[] { 0, 10000, 15000, 20000, 25000 }, new[] { "Car01", "Car02", "Car03", "Car04", "Car05" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectLap"));
        Assert.True(PlayerPrefs.HasKey("AllStars") && PlayerPrefs.HasKey("PlayerName"));
        Assert.Equal("No On On", PlayerPrefs.GetString("RemoveADS") + " " + PlayerPrefs.GetString("isSound") + " " + PlayerPrefs.GetString("iBGSound"));

        PlayerPrefs.SetInt("Coins", 1234);
        PlayerPrefs.SetString("PlayerName", "Alice");
        PlayerPrefs.SetString("isSound", "Off");
        Game.Launch(keepPrefs: true);
        Game.Run("wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1234, PlayerPrefs.GetInt("Coins"));
        Assert.False(GlobalData.isSound);
    }
}
