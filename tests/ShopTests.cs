/*
 * Exercises the car selection scene, level 2, through its Shop component, GlobalData.iCarNo (1 to
 * 5) and PlayerPrefs. Each "CarNN" entry holds that car's price, and 0 means owned. An owned car
 * shows Play. Otherwise Buy spends Coins when the balance covers the price, and opens the
 * FirstScene store when it does not. The scene's back and link buttons are checked as well.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void CarSelection_StepsThroughCars_WithNameStatsPriceAndCamera()
    {
        Game.Open(2);
        Shop shop = Game.Find<Shop>();
        Assert.Equal(1, GlobalData.iCarNo);
        // Next moves to car 2. The name sprite comes from list index 1, the four stat bars fill,
        // the price reads 10000, and after a second the shop has slid to x 10.
        Game.Run("wait 1", "Next", "wait 1");
        Assert.Equal(2, GlobalData.iCarNo);
        Assert.Same(FirstScene.Instance.CS_CarNameList[1], shop.CS_CarName.sprite);
        Assert.Equal(new[] { 0.22f, 0.6f, 0.5f, 0.6f }, new[] { shop.CarTopSpeedLoadingBar.fillAmount,
            shop.CarAccelerationLoadingBar.fillAmount, shop.CarNitroLoadingBar.fillAmount, shop.CarGripLoadingBar.fillAmount });
        Assert.Equal("10000", shop.CS_BuyText.text);
        Assert.Equal(10f, shop.transform.position.x, 1);
        Game.Run("Previous");
        Assert.Equal(1, GlobalData.iCarNo);
    }

    [Fact]
    public void CarSelection_PlayOrBuyFollowsThePrice_ArrowsStopAtTheEnds()
    {
        Game.Open(2);
        Shop shop = Game.Find<Shop>();
        // With car 3 owned, car 1 shows Play, car 2 shows Buy and car 3 shows Play again. Previous
        // is disabled on car 1 and Next on car 5.
        PlayerPrefs.SetInt("Car03", 0);
        Assert.False(shop.BtnPre.GetComponent<Button>().interactable);
        Assert.True(shop.BtnNext.GetComponent<Button>().interactable);
        Assert.True(shop.CS_PlayObj.activeSelf && !shop.CS_BuyBtn.activeSelf);
        Game.Run("Next");
        Assert.True(!shop.CS_PlayObj.activeSelf && shop.CS_BuyBtn.activeSelf);
        Game.Run("Next");
        Assert.True(shop.CS_PlayObj.activeSelf && !shop.CS_BuyBtn.activeSelf);
        Assert.True(shop.BtnPre.GetComponent<Button>().interactable && shop.BtnNext.GetComponent<Button>().interactable);
        Game.Run("Next", "Next");
        Assert.Equal(5, GlobalData.iCarNo);
        Assert.False(shop.BtnNext.GetComponent<Button>().interactable);
        Assert.True(shop.BtnPre.GetComponent<Button>().interactable);
    }

    [Fact]
    public void BuyCar_PaysThePriceAndOwnsTheCar_LinksLeaveTheScreen()
    {
        Game.Open(2);
        Shop shop = Game.Find<Shop>();
        // 12000 - 10000 leaves 2000, and the car's price entry drops to 0, so Play replaces Buy.
        PlayerPrefs.SetInt("Coins", 12000);
        Game.Run("Next", "BuyCarFunc");
        Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car02"));
        Assert.True(shop.CS_PlayObj.activeSelf && !shop.CS_BuyBtn.activeSelf);
        Assert.False(FirstScene.Instance.StoreScreen.activeSelf);

        // From this screen the store leaves the banner flag empty, and both links raise the
        // connection alert.
        Game.Run("StoreFunc");
        Assert.Equal(string.Empty, FirstScene.Instance.BannerAdsFlag);
        Assert.True(FirstScene.Instance.StoreScreen.activeSelf);
        Assert.Contains("Alert InternetConnection", Game.Run("OnRate") + Game.Run("OnMore"));

        // Back returns to the menu and records "CarSelection" as the last scene.
        Game.Run("OnClick_BackBtn", "wait 1.2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("CarSelection", GlobalData.LastSceneName);
        Assert.Contains("scene 3", Game.Run("OnPlay", "wait 1.2", "ONSelect_Car", "wait 1.2"));
    }

    [Fact]
    public void BuyCar_ExactPriceBuys_OneCoinShortOwnedOrCar1OpenTheStore()
    {
        Game.Open(2);
        FirstScene first = FirstScene.Instance;
        Shop shop = Game.Find<Shop>();
        // On car 1 Buy opens the store and the balance stays at 5000.
        shop.BuyCarFunc();
        Assert.True(first.StoreScreen.activeSelf);
        Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));

        first.StoreScreen.SetActive(false);
        // 9999 is one coin short of 10000, so the store opens and the price is kept.
        PlayerPrefs.SetInt("Coins", 9999);
        Game.Run("Next", "BuyCarFunc");
        Assert.True(first.StoreScreen.activeSelf);
        Assert.Equal(10000, PlayerPrefs.GetInt("Car02"));

        first.StoreScreen.SetActive(false);
        // Exactly 10000 buys the car, leaving 0 coins and a price of 0.
        PlayerPrefs.SetInt("Coins", 10000);
        Game.Run("BuyCarFunc");
        Assert.False(first.StoreScreen.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car02"));

        // Buying a car that is already owned opens the store and keeps the coins.
        PlayerPrefs.SetInt("Coins", 10000);
        shop.BuyCarFunc();
        Assert.True(first.StoreScreen.activeSelf);
        Assert.Equal(10000, PlayerPrefs.GetInt("Coins"));
    }
}
