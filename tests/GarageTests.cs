using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    static Garage G => Game.Get<Garage>("Garage");
    static GDEUserData User => Main.Sington().GetUserData();
    static string Text(string name) => Game.Get<Text>(name).text;
    /// <summary>
    /// Reads the anchored position of the object carrying the named UITween, so a test sees where a
    /// slide ended.
    /// </summary>
    static Vector2 At(string tween) => ((RectTransform)Game.Get<UITween>(tween).transform).anchoredPosition;
    /// <summary>
    /// Up and Down are the two stops of the lock and paint panels; UpgradeHidden is where the
    /// upgrade button rests once a bus reaches the top level.
    /// </summary>
    static readonly Vector2 Up = new Vector2(0, -400), Down = new Vector2(0, -900), UpgradeHidden = new Vector2(900, 0);

    [Fact]
    public void BrowseStartsAtTheCurrentBusAndStopsAtTheEnds()
    {
        Game.Open("Garage");
        // Setting nowcar before reloading with the scene command makes the garage open on bus 1,
        // the School Bus.
        User.nowcar = "Car1";
        Game.Do("scene Garage", "wait 1");
        Assert.Equal(new[] { false, true, false }, G.carShows.Select(c => c.activeSelf));
        Assert.Equal(new[] { "School Bus", "1500", "$ 1.99", "1000", "70/90", "35/45" },
            new[] { "CarName", "CarPrice", "CarRealPrice", "UpgradePrice", "SpeedText", "HandlingText" }.Select(Text));
        // Bus 1 is locked, so the lock panel sits at Up.
        Assert.Equal(Up, At("CarLock"));
        Assert.True(G.leftButton.enabled && G.rightButton.enabled);
        // Two steps right from bus 1 reach the last bus, 2, where the right button is disabled and
        // greyed with disableColor.
        Game.Do("click Garage OnRight", "click Garage OnRight");
        Assert.Equal((2, "Party Bus", false), (G.nowCar, Text("CarName"), G.rightButton.enabled));
        Assert.Equal(G.disableColor, G.rightImage.color);
        // Jumping to index 0 reaches the first bus and disables the left button; bus 0 is owned,
        // so the lock panel drops to Down.
        Game.Do("click Garage carIndexButton 0", "wait 1");
        Assert.Equal((0, "City Bus", false), (G.nowCar, Text("CarName"), G.leftButton.enabled));
        Assert.Equal(Down, At("CarLock"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void BuyingWithCoinsUnlocksTheBusOrOffersTheShop()
    {
        Game.Open("Cover");
        Game.Do("toggle SoundToggle", "click Cover OnPlayer", "wait 2.1", "click Garage OnRight", "click Garage BuyCar");
        Assert.Equal("Do you wanna buy this vehicle?", Game.Window.infoText.text);
        Game.Yes();
        // 2000 starting coins minus the 1500 price of bus 1 leaves 500.
        Assert.Equal((true, 500), (G.cars[1].isunlcok, User.money));
        Assert.True(G.playButton.gameObject.activeSelf);
        Assert.DoesNotContain("sound: Buy", Game.Printed);
        // Bus 2 costs more than the remaining 500, so confirming shows the not-enough-coins
        // message and spends nothing.
        Game.Do("click Garage OnRight", "click Garage BuyCar");
        Game.Yes();
        Assert.StartsWith("Not enough coins!", Game.Window.infoText.text);
        Assert.Equal((false, 500), (G.cars[2].isunlcok, User.money));
        // Answering Yes to that message opens the shop widget, whose Back returns to the garage.
        Game.Yes();
        Assert.NotNull(Object.FindObjectOfType<Shop>());
        Game.Do("click popShopInMenu(Clone) Back", "wait 2.1");
        Assert.True(Game.Scene == "Garage" && Object.FindObjectOfType<Shop>() == null);
    }

    [Fact]
    public void UpgradeRaisesTheLevelForCoinsUpToTheTop()
    {
        Game.Open("Garage");
        // 499 is one coin short of the 500 the first upgrade of bus 0 costs, as the later step
        // from 2000 to 1500 shows.
        User.money = 499;
        Game.Do("click Garage OnClickUpdate");
        Game.Yes();
        Assert.StartsWith("Not enough coins!", Game.Window.infoText.text);
        Assert.Equal(0, G.cars[0].nowLevel);
        User.money = 2000;
        // No closes the failure window so that a new confirmation can open.
        Game.Do("click " + Game.Window.name + " No", "click Garage OnClickUpdate");
        Game.Yes();
        Game.Do("wait 1");
        Assert.Equal((1, 1500, "64/80", "32/40"), (G.cars[0].nowLevel, User.money, Text("SpeedText"), Text("HandlingText")));
        Assert.Contains("sound: upgrade", Game.Printed);
        // Jumping to level 4 tests the last step: another 500 reaches level 5, the top, which
        // hides the upgrade button and opens no window on further clicks.
        G.cars[0].nowLevel = 4;
        Game.Do("click Garage OnClickUpdate");
        Game.Yes();
        Game.Do("wait 1");
        Assert.Equal((5, 1000), (G.cars[0].nowLevel, User.money));
        Assert.Equal(UpgradeHidden, At("UpgradeButton"));
        Game.Do("click Garage OnClickUpdate");
        Assert.Null(Game.Window);
    }

    [Fact]
    public void UnpaidBillingChangesNothing()
    {
        Game.Open("Garage");
        Game.Do("click Garage OnFullUpdate", "click Garage OnRight", "click Garage OnRealMoneyBuy");
        Assert.Contains("bus0.upgrade not paid", Game.Printed);
        Assert.Contains("bus1 not paid", Game.Printed);
        Assert.Equal((0, false), (G.cars[0].nowLevel, G.cars[1].isunlcok));
    }

    [Fact]
    public void BuySucceededUnlocksThenFullyUpgrades()
    {
        Game.Open("Garage");
        // With payment forced on, BillItem calls BuySucceeded at once.
        ZallalinSDK.Instance().SetPaidForTest(true);
        Game.Do("click Garage OnRight", "click Garage OnRealMoneyBuy");
        Assert.True(G.cars[1].isunlcok);
        Assert.Contains("ads: off", Game.Printed);
        // The paid full upgrade sets bus 1 to level 5 without spending coins, so the balance stays
        // at 2000.
        Game.Do("click Garage OnFullUpdate", "wait 1");
        Assert.Equal((5, 2000, "90/90"), (G.cars[1].nowLevel, User.money, Text("SpeedText")));
        Assert.Equal(UpgradeHidden, At("UpgradeButton"));
    }

    [Fact]
    public void VideoAdCompletedGivesTheTopLevel()
    {
        Game.Open("Garage");
        // A finished video ad gives bus 0 the top level for free, showing its full 80/80 speed.
        Game.Do("click Garage OnUnityVideoAdCompleted", "wait 1");
        Assert.Equal((5, "80/80"), (G.cars[0].nowLevel, Text("SpeedText")));
        Assert.Contains("sound: upgrade", Game.Printed);
    }

    [Fact]
    public void PaintAndWheelsSelectOneItemOfTheUnlockedBus()
    {
        Game.Open("Garage");
        // Right after opening, PaintClick does not show the banner; a second later the same click
        // does.
        Game.Do("click Garage PaintClick");
        Assert.False(G.hasShowPaintNow);
        Game.Do("wait 1", "click Garage PaintClick", "wait 1");
        Assert.Equal(Up, At("PaintBanner"));
        Assert.Equal((Color.white, G.disableColor), (Game.Get<Image>("PaintButton").color, Game.Get<Image>("CarTab").color));
        // Opening the banner plays no paint sound; only choosing a colour does.
        Assert.DoesNotContain("sound: Paint", Game.Printed);
        // Choosing the third paint deselects the others and makes that object the bus's current
        // paint.
        Game.Do("click Car0Paint2 OnClick");
        GDECarData car = G.cars[0];
        Assert.Equal(new[] { false, false, true }, car.paint_list.Select(p => p.isSelected));
        Assert.Same(car.paint_list[2], car.nowpaint);
        Assert.Contains("sound: Paint", Game.Printed);
        // Switching to the wheel tab lowers the paint banner back to Down and greys the paint
        // button.
        Game.Do("click Garage WheelClick", "wait 1", "click Car0Wheel1 OnClick");
        Assert.Equal(new[] { false, true }, car.wheel_list.Select(p => p.isSelected));
        Assert.Same(car.wheel_list[1], car.nowwheel);
        Assert.Contains("sound: WheelUpdate", Game.Printed);
        Assert.Equal((Color.white, G.disableColor), (Game.Get<Image>("WheelButton").color, Game.Get<Image>("PaintButton").color));
        Assert.Equal(Down, At("PaintBanner"));
        // Bus 1 is locked, so its paint banner does not open.
        Game.Do("click Garage OnRight", "click Garage PaintClick");
        Assert.False(G.hasShowPaintNow);
    }

    [Fact]
    public void PlaySavesAnUnlockedBusAndBackGoesToCover()
    {
        Game.Open("Garage");
        // The play button hides for a locked bus and returns for an owned one.
        Game.Do("click Garage OnRight");
        Assert.False(G.playButton.gameObject.activeSelf);
        Game.Do("click Garage OnLeft");
        Assert.True(G.playButton.gameObject.activeSelf);
        // Play on the locked bus keeps the garage open; after buying it, Play saves it as nowcar
        // and moves to LevelSelect.
        Game.Do("click Garage OnRight", "click Garage Play", "wait 1.1");
        Assert.Equal("Garage", Game.Scene);
        Game.Do("click Garage BuyCar");
        Game.Yes();
        Game.Do("click Garage Play", "wait 1.1");
        Assert.Equal(("LevelSelect", "Car1"), (Game.Scene, User.nowcar));
        // Reloading the garage and pressing back reaches Cover after about a second.
        Game.Do("scene Garage", "click Garage OnBack", "wait 1.1");
        Assert.Equal("Cover", Game.Scene);
    }

    [Fact]
    public void TreesTakeTheSkinOfTheCurrentMap()
    {
        Game.Open("Garage");
        // With Scene2 as the current map, the garage shows three Tree2 clones and no object named
        // Tree.
        User.nowScene = "Scene2";
        Game.Do("scene Garage");
        Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Tree2(Clone)"));
        Assert.Null(GameObject.Find("Tree"));
    }
}
