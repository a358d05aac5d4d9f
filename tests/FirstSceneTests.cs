/*
 * Runs the first scenes through the shared Game helper: each test launches afresh, runs host
 * commands such as waits and method names, then checks PlayerPrefs, the loaded scene and the UI
 * objects it finds. Launch deletes the prefs file unless told to keep it, so the first test sees
 * the defaults written on a clean start and then a relaunch that reads the saved values. The other
 * tests open scene 1 with a saved name and step frames with "wait" to watch fades, store screens
 * and the loading bar.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FirstSceneTests
{
    [Fact]
    public void FirstLaunch_WritesDefaultsOnce_ThenOpensNameScreenOrMenu()
    {
        // Launch deletes the prefs file, so this run starts with no keys and the game itself
        // writes the defaults checked below.
        Game.Launch();
        Game.Run("wait 1");
        // With no saved name the game lands on scene 5; the relaunch below, with a name saved,
        // lands on scene 1.
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(new[] { 0, 10000, 15000, 20000, 25000 }, new[] { "Car01", "Car02", "Car03", "Car04", "Car05" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectLap"));
        Assert.True(PlayerPrefs.HasKey("AllStars") && PlayerPrefs.HasKey("PlayerName"));
        Assert.Equal("No On On", PlayerPrefs.GetString("RemoveADS") + " " + PlayerPrefs.GetString("isSound") + " " + PlayerPrefs.GetString("iBGSound"));

        PlayerPrefs.SetInt("Coins", 1234);
        PlayerPrefs.SetString("PlayerName", "Alice");
        PlayerPrefs.SetString("isSound", "Off");
        // keepPrefs leaves the file in place, so the three values just set are what this launch
        // reads, while statics such as GlobalData.isSound start over.
        Game.Launch(keepPrefs: true);
        Game.Run("wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1234, PlayerPrefs.GetInt("Coins"));
        Assert.False(GlobalData.isSound);
    }

    [Fact]
    public void ChangeName_SavesTheTrimmedNameAndOpensTheMenu_AnEmptyNameStays()
    {
        Game.Launch();
        Game.Run("wait 1", "type", "OnOK", "wait 2");
        Assert.Equal(5, Application.loadedLevel);
        Assert.False(PlayerPrefs.HasKey("PlayerName") && PlayerPrefs.GetString("PlayerName") != string.Empty);

        // The surrounding spaces are there so that the saved "Bob" shows they were trimmed.
        Game.Find<InputField>().text = "  Bob ";
        Game.Run("OnOK", "wait 2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));

        Game.Run("MM_ChangeNameBtnFunc", "wait 2");
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal("Bob", Game.Find<InputField>().text);
    }

    [Fact]
    public void LoadingAndStoreScreens_FadeTheCover_OpenTheStore_ReshowTheBannerOnce()
    {
        Game.Open(1);
        Game.Run("wait 1");
        FirstScene first = FirstScene.Instance;
        first.VisibleOnLoadingScreen();
        Game.Run("wait 1");
        Assert.True(first.BlackBG.color.a >= 1f);
        first.VisibleOffLoadingScreen();
        Game.Run("wait 1");
        Assert.True(first.BlackBG.color.a <= 0f);

        // Set before the store opens, which shows it out of a fixed 45 as "7/45".
        PlayerPrefs.SetInt("AllStars", 7);
        Game.Run("StoreFunc");
        Assert.True(first.StoreScreen.activeSelf);
        Assert.Equal("7/45", first.RS_MainStarText.text);
        Assert.Equal("5000", first.CS_StoreText.text);
        // The first close prints the ads line and the second prints none, so the banner is reshown
        // only once.
        Assert.Contains("Ads: Top False True", Game.Run("VisibleOffStoreScreenFunc"));
        Assert.False(first.StoreScreen.activeSelf);
        Assert.DoesNotContain("Ads:", Game.Run("VisibleOffStoreScreenFunc"));

        first.NotEnoughCoinsScreen.SetActive(true);
        Game.Run("AllScreenCloseFunc NotEnoughCoinsScreen");
        Assert.False(first.NotEnoughCoinsScreen.activeSelf);
    }

    [Fact]
    public void LoadingScene_LoadsTheRace_WithTextAndBarFollowingProgress()
    {
        Game.Open(1);
        Application.LoadLevel(3);
        List<string> shown = new List<string>();
        // Steps 0.02 seconds at a time until scene 4 is loaded.
        while (Application.loadedLevel != 4)
        {
            Game.Run("wait 0.02");
            SplashLoader loader = UnityEngine.Object.FindObjectsOfType<SplashLoader>().FirstOrDefault();
            // The implicit bool skips a missing or destroyed loader; empty text means no percent
            // has been shown yet.
            if (loader && loader.percText.text != string.Empty)
            {
                shown.Add(loader.percText.text);
                // The bar must match the shown percent to two decimals, e.g. text "30" against a
                // fill of 0.30.
                Assert.Equal(int.Parse(loader.percText.text) / 100f, loader.Bar.fillAmount, 2);
            }
        }
        Assert.Equal(new[] { "0", "30" }, shown);
    }
}
