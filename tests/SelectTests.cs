/*
 * Checks the map selection screen and the coin shop reached from it. Choose opens SceneSelect and
 * jumps PageSelect to a page. The tests then click scene buttons, the Canvas and window answers,
 * and check the info text, lock and buy state, coins, nowScene, the current scene and lines
 * printed for billing and sound. Coins reads money from the user data, and it is expected to be
 * 2000 after each failed purchase.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
    /// <summary>
    /// Buttons are named SceneButton plus an index, so Map(1) is the second map.
    /// </summary>
    static SceneButton Map(int i) => Game.Get<SceneButton>("SceneButton" + i);
    static int Coins => Main.Sington().GetUserData().money;
    static void Choose(int page)
    {
        Game.Open("SceneSelect");
        Game.Do("click PageSelect SetNowPage " + page);
    }

    [Fact]
    public void BrowseShowsMapsAndMovesTheChoice()
    {
        Game.Open("SceneSelect");
        Assert.Equal("Drive the bus through the busy city.", Game.Get<SceneSelect>("Canvas").info.text);
        // Map 1 is Desert at 1000 coins or 0.99 money and is shown locked, while map 0 is shown
        // unlocked.
        Assert.Equal(("Desert", "1000", "0.99", true), (Map(1).sceneName.text, Map(1).needCoin.text, Map(1).needMoney.text, Map(1).lockImage.gameObject.activeSelf));
        Assert.False(Map(0).lockImage.gameObject.activeSelf);
        // Choosing a locked map shows its text and disables NextButton, greying it to 0.5.
        Game.Do("click SceneButton1 OnClick");
        Assert.Equal("Hot roads across the desert.", Game.Get<SceneSelect>("Canvas").info.text);
        Assert.False(Game.Get<UnityEngine.UI.Button>("NextButton").enabled);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Game.Get<UnityEngine.UI.Image>("NextButton").color);
        Game.Do("click PageSelect SetNowPage 0");
        Assert.Equal("Drive the bus through the busy city.", Game.Get<SceneSelect>("Canvas").info.text);
        Assert.True(Game.Get<UnityEngine.UI.Button>("NextButton").enabled);
        // After asking for page 9, clicking SceneButton2 leaves nowPage at 2.
        Game.Do("click PageSelect SetNowPage 9", "click SceneButton2 OnClick");
        Assert.Equal(2, Game.Get<PageSelect>("PageSelect").nowPage);
    }

    [Fact]
    public void LockedMapShakesAndDoesNotLeave()
    {
        Choose(1);
        Game.Do("click SceneButton1 OnClick");
        // The buy button's scale moves away from Vector3.one. Next then stays in SceneSelect and
        // logs no errors.
        Assert.NotEqual(Vector3.one, Map(1).buyButton2.transform.localScale);
        Game.Do("click Canvas OnNext");
        Assert.Equal("SceneSelect", Game.Scene);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void UnlockWithCoins()
    {
        Choose(1);
        Game.Do("click SceneButton1 OnBuy");
        Assert.Equal("Do you wanna unlock this MAP?", Game.Window.infoText.text);
        // Yes spends 1000 of the 2000 coins, unlocks map 1, makes it nowScene and plays the Buy
        // sound.
        Game.Yes();
        Assert.Equal((1000, true, "Scene1"), (Coins, Map(1).data.isunlcok, Main.Sington().GetUserData().nowScene));
        Assert.Contains("sound: Buy", Game.Printed);
    }

    [Fact]
    public void TooFewCoinsOffersTheShop()
    {
        Choose(3);
        // Map 3 costs more than the coins held. The first Yes shows the not-enough message, and
        // the second opens the Shop without spending or unlocking anything.
        Game.Do("click SceneButton3 OnBuy");
        Game.Yes();
        Assert.StartsWith("Not enough coins!", Game.Window.infoText.text);
        Game.Yes();
        Assert.NotNull(Object.FindObjectOfType<Shop>());
        Assert.Equal((2000, false), (Coins, Map(3).data.isunlcok));
    }

    [Fact]
    public void RealMoneyUnlockUnpaidChangesNothing()
    {
        Choose(2);
        Game.Do("click SceneButton2 OnBuyByRealMoney");
        Assert.Contains("billing: com.example.scene2 not paid", Game.Printed);
        Assert.Equal((2000, false), (Coins, Map(2).data.isunlcok));
    }

    [Fact]
    public void ShopShowsPacksBillsAndGoesBack()
    {
        Game.Open("Help");
        // Help's Next, a 1.1 s wait, then GoShop reaches the shop, where Cash5 shows $ 49.99 for
        // 75000 coins.
        Game.Do("click HelpCtrl OnNext", "wait 1.1", "click SceneButton0 GoShop");
        BuyCashButton pack = Game.Get<BuyCashButton>("Cash5");
        Assert.Equal(("$ 49.99", "75000"), (pack.priceText.text, pack.coinText.text));
        Game.Do("click Cash5 ClickBuy");
        Game.Do("click SpecialOffer ClickBuy");
        Assert.Contains("billing: com.example.coins5 not paid", Game.Printed);
        Assert.Contains("billing: com.example.offer not paid", Game.Printed);
        Assert.Equal(2000, Coins);
        // Back, after 1.1 s, returns to SceneSelect and removes the Shop.
        Game.Do("click popShopInMenu(Clone) Back", "wait 1.1");
        Assert.True(Game.Scene == "SceneSelect" && Object.FindObjectOfType<Shop>() == null);
    }

    [Fact]
    public void NextOnUnlockedMapGoesToGarage()
    {
        Choose(1);
        Map(1).data.isunlcok = true;
        Game.Do("click Canvas OnNext");
        Assert.Equal(("Scene1", "Loading"), (Main.Sington().GetUserData().nowScene, Game.Scene));
    }

    [Fact]
    public void PaidPurchasesUnlockAndAddCoins()
    {
        Choose(2);
        // With payment forced to succeed, the map unlock leaves coins at 2000. Cash0 then adds
        // 1000 and the special offer adds 20000, and the offer's object is gone afterwards.
        ZallalinSDK.Instance().SetPaidForTest(true);
        Game.Do("click SceneButton2 OnBuyByRealMoney");
        Assert.Equal((2000, true, "Scene2"), (Coins, Map(2).data.isunlcok, Main.Sington().GetUserData().nowScene));
        Game.Do("click SceneButton0 GoShop");
        Game.Do("click Cash0 ClickBuy");
        Assert.Equal(3000, Coins);
        Game.Do("click SpecialOffer ClickBuy");
        Assert.Equal(23000, Coins);
        Assert.Null(GameObject.Find("SpecialOffer"));
    }
}
