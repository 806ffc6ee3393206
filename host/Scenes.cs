// The host's scenes: each builder makes the objects that the scripts of that scene find by name, bind or are bound to,
// as the Unity scene files would; prefabs (assets) are registered for Resources.Load. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Builders run through SceneManager each time their scene loads. The asset methods run once and
/// fill the static prefab fields the builders read, so a builder depends on its assets having been
/// made first.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Makes Register idempotent: a second call returns before adding builders or assets again.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // Each builder is wrapped so Tools runs after the scene's own objects exist; Tools adds
        // extras only for Level and SceneSelect.
        foreach (var s in new (string name, Action build)[] { ("Cover", Cover), ("Help", Help), ("SceneSelect", SceneSelect), ("Loading", Loading),
            ("Garage", Garage), ("LevelSelect", LevelSelect), ("Level", Level) })
            SceneManager.AddBuilder(s.name, () => { s.build(); Tools(s.name); });
        // The asset methods run in this order inside one deferred action. GarageAssets fills
        // levelButton for LevelSelect, LevelAssets fills the road pieces for Level, and ToolAssets
        // fills missionPointPrefab and barrierCars for LevelTools.
        Engine.Deferred(() => { ServiceAssets(); SelectAssets(); GarageAssets(); LevelAssets(); ToolAssets(); });
    }

    // The level list: one button per level, made from the prefab levelButton.
    static GameObject levelButton;

    /// <summary>
    /// The maker sits under its own Canvas, holding the levelButton prefab and a Content parent for
    /// its items, with levelCount set to 3.
    /// </summary>
    static void LevelSelect()
    {
        LevelListMaker maker = Add<LevelListMaker>("LevelListMaker", Go("Canvas", null, typeof(RectTransform)).transform);
        maker.itemPrefab = levelButton;
        maker.content = Go("Content", maker.transform, typeof(RectTransform)).transform;
        maker.levelCount = 3;
    }

    // Helpers: an object (under a parent, with components), a component on a new object (a UI one: with a RectTransform), a Text, a UITween.
    static GameObject Go(string name, Transform parent = null, params Type[] types)
    {
        // The component types go straight to the GameObject constructor, so a RectTransform in the
        // list makes the object a UI object.
        var g = new GameObject(name, types);
        // Passing worldPositionStays as false keeps the new object's local values, so it starts at
        // its parent's origin rather than at the world origin.
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }
    /// <summary>
    /// The component is read back from the new object that Go made for it.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component => Go(name, parent, typeof(T)).GetComponent<T>();
    /// <summary>
    /// AddUi lists RectTransform before T, so T always sits on a UI object.
    /// </summary>
    static T AddUi<T>(string name, Transform parent = null) where T : Component => Go(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }
    /// <summary>
    /// The object is named tweenName unless another name is given, and it starts at its hide
    /// position. For example, the Cover panel is shown at (0,0) and hidden at (0,-800), so it
    /// begins 800 units below.
    /// </summary>
    static UITween Tween(string tweenName, Transform parent, Vector2 show, Vector2 hide, string name = null)
    {
        UITween t = AddUi<UITween>(name ?? tweenName, parent);
        t.tweenName = tweenName;
        t.showPosition = show;
        t.hidePosition = hide;
        t.duration = 0.5f;
        ((RectTransform)t.transform).anchoredPosition = hide;
        return t;
    }

    // The menu scenes (Cover, Help), the Loading scene and the services' prefab (InfoWindows).
    static Toggle Switch(string name, Transform parent, UnityEngine.Events.UnityAction<bool> onChange)
    {
        Toggle t = AddUi<Toggle>(name, parent);
        t.onValueChanged.AddListener(onChange);
        return t;
    }

    /// <summary>
    /// The Cover panel's toggles feed Cover's own handlers, while the setting panel's toggles call
    /// SoundSetting, with the three CtrlChoose marks beside them. The two panels start at their
    /// hide positions, 800 below and 800 above.
    /// </summary>
    static void Cover()
    {
        Transform canvas = Go("Canvas", null, typeof(RectTransform)).transform;
        Transform panel = Tween("Cover", canvas, Vector2.zero, new Vector2(0, -800), "CoverPanel").transform;
        Cover cover = Add<Cover>("Cover", canvas);
        // Names the tween the Help scene builds, "Help".
        cover.helpTweenName = "Help";
        cover.music = Switch("MusicToggle", panel, cover.OnMusic);
        cover.sound = Switch("SoundToggle", panel, cover.OnSound);
        Add<FaceBookButton>("FaceBookButton", panel);
        Add<TwitterButton>("TwitterButton", panel);

        Transform setting = Tween("Setting", canvas, Vector2.zero, new Vector2(0, 800), "SettingPanel").transform;
        SoundSetting ss = Add<SoundSetting>("SoundSetting", setting);
        // SoundSetting's handlers take no value, so the toggles' bool is dropped.
        ss.music = Switch("SettingMusic", ss.transform, _ => ss.OnMusic());
        ss.sound = Switch("SettingSound", ss.transform, _ => ss.OnSound());
        ss.musicImg = Add<Image>("SettingMusicImg", ss.transform);
        ss.soundImg = Add<Image>("SettingSoundImg", ss.transform);
        CtrlChoose choose = Add<CtrlChoose>("CtrlChoose", setting);
        choose.yess = new GameObject[3];
        for (int i = 0; i < 3; i++) choose.yess[i] = Add<Image>("Mark" + i, choose.transform).gameObject;

        Add<ExitGame>("ExitGame", canvas);
        // Dontde stands at the root, not under the Canvas; it is the object LevelTools describes
        // as kept across scenes.
        Go("Dontde", null, typeof(Dontde));
    }

    static void Help()
    {
        Transform canvas = Go("Canvas", null, typeof(RectTransform)).transform;
        // The help panel starts hidden 800 units to the right.
        Tween("Help", canvas, Vector2.zero, new Vector2(800, 0), "HelpPanel");
        Add<HelpCtrl>("HelpCtrl", canvas);
    }

    static void Loading()
    {
        Transform canvas = Go("Canvas", null, typeof(RectTransform)).transform;
        Loading loading = Add<Loading>("Loading", canvas);
        // isAsync is set on the Loading script; LoadingSlot below ties that script to the bar.
        loading.isAsync = true;
        ImageSlot bar = AddUi<ImageSlot>("LoadingBar", canvas);
        bar.text = Label("Progress", bar.transform, "0% / 100%");
        bar.strFormat = "0%";
        bar.middle = " / ";
        bar.trail = "";
        bar.currentImage = Add<Image>("Fill", bar.transform);
        // The fill starts empty, in step with the label's starting 0%.
        bar.currentImage.fillAmount = 0;
        LoadingSlot slot = Add<LoadingSlot>("LoadingSlot", canvas);
        slot.targetLoading = loading;
        slot.targetLot = bar;
        // ChangeText is added to the Tip label's own object, with four tips and a changetime of 1.
        ChangeText tips = Label("Tip", canvas).gameObject.AddComponent<ChangeText>();
        tips.changetime = 1f;
        tips.strs = new[] { "Watch the mini-map for the next stop.", "Park inside the lines to board the passengers.",
            "Park faster for a bigger time bonus.", "Upgrade your bus in the garage." };
    }

    /// <summary>
    /// The InfoWindows prefab holds its text plus a Yes and a No button, and is registered under
    /// "InfoWindows" for Resources.Load.
    /// </summary>
    static void ServiceAssets()
    {
        InfoWindowsCtrl info = AddUi<InfoWindowsCtrl>("InfoWindows");
        info.infoText = Label("Info", info.transform);
        Add<Button>("YesButton", info.transform);
        Add<Button>("NoButton", info.transform);
        Resources.Add("InfoWindows", info.gameObject);
    }

    // The map select scene and the coin shop widget.
    static void SceneSelect()
    {
        // One page width both spaces the scene buttons apart and puts ZoomOut one page to the
        // right of ZoomIn.
        const float pageWidth = 600;
        Transform canvas = Go("Canvas", null, typeof(RectTransform), typeof(SceneSelect)).transform;
        SceneSelect select = canvas.GetComponent<SceneSelect>();
        RectTransform zoomIn = (RectTransform)Go("ZoomIn", canvas, typeof(RectTransform)).transform;
        RectTransform zoomOut = (RectTransform)Go("ZoomOut", canvas, typeof(RectTransform)).transform;
        zoomOut.anchoredPosition = new Vector2(pageWidth, 0);
        RectTransform unlockButtons = (RectTransform)Go("UnlockButtons", canvas, typeof(RectTransform)).transform;
        select.page = AddUi<PageSelect>("PageSelect", canvas);
        select.page.content = (RectTransform)Go("Content", select.page.transform, typeof(RectTransform)).transform;
        // Four buttons go on the page content, at x = 0, 600, 1200 and 1800.
        for (int i = 0; i < 4; i++)
        {
            SceneButton b = AddUi<SceneButton>("SceneButton" + i, select.page.content);
            ((RectTransform)b.transform).anchoredPosition = new Vector2(i * pageWidth, 0);
            b.view = Add<Image>("View" + i, b.transform);
            b.lockImage = Add<Image>("Lock" + i, b.transform);
            b.outLine = Add<Image>("OutLine" + i, b.transform);
            b.tapToEnter = Add<Image>("TapToEnter" + i, b.transform);
            b.sceneName = Label("Name" + i, b.transform);
            // buyButton holds the coin price label needCoin, and buyButton2 holds the Usd label
            // needMoney; each is an Image with a Button.
            b.buyButton = Go("BuyCoin" + i, b.transform, typeof(Image), typeof(Button));
            b.needCoin = Label("Coin" + i, b.buyButton.transform);
            b.buyButton2 = Go("BuyUsd" + i, b.transform, typeof(Image), typeof(Button));
            b.needMoney = Label("Usd" + i, b.buyButton2.transform);
            b.zoomInPosition = zoomIn;
            b.zoomOutPosition = zoomOut;
            b.unlockButtonParentTrasnsform = unlockButtons;
            b.viewLockColor = new Color(0.5f, 0.5f, 0.5f);
            b.shakeStrength = 0.3f;
            b.shakeDuration = 0.5f;
            // Buttons enter select.list in page order, so entry i is the button at x = i * 600.
            select.list.Add(b.gameObject);
        }
        select.info = Label("SceneInfo", canvas);
        GameObject next = Go("NextButton", canvas, typeof(Image), typeof(Button));
        select.nextButton = next.GetComponent<Button>();
        select.nextButtonImage = next.GetComponent<Image>();
    }

    static void SelectAssets()
    {
        // prices, oldPrices and coins are read by the same index, so the three arrays must keep
        // one length; the loop runs over prices.Length, giving six packs.
        float[] prices = { 0.99f, 2.99f, 4.99f, 9.99f, 19.99f, 49.99f }, oldPrices = { 1.99f, 4.99f, 9.99f, 19.99f, 39.99f, 99.99f };
        int[] coins = { 1000, 3500, 6000, 13000, 28000, 75000 };
        Shop shop = AddUi<Shop>("popShopInMenu");
        for (int i = 0; i < prices.Length; i++)
        {
            // Each pack is an Image and Button carrying BuyCashButton, with price, coins and
            // old-price labels under it.
            BuyCashButton b = Go("Cash" + i, shop.transform, typeof(Image), typeof(Button), typeof(BuyCashButton)).GetComponent<BuyCashButton>();
            b.priceText = Label("Price" + i, b.transform);
            b.coinText = Label("Coins" + i, b.transform);
            b.tempPriceText = Label("OldPrice" + i, b.transform);
            // The five shop lists are filled in step, one entry per pack, so entry i of every list
            // describes pack i.
            shop.itemsPurchaseKey.Add("com.example.coins" + i);
            shop.itemsPurchasePrice.Add(prices[i]);
            shop.itemsAddCoinCount.Add(coins[i]);
            // Half the pack by integer division: 1000 gives 500 and 3500 gives 1750.
            shop.itemsTempAddCoinCount.Add(coins[i] / 2);
            shop.itemsTempPurchasePrice.Add(oldPrices[i]);
        }
        // The special offer is a separate button on the shop, with AddCoin 20000 and removeAd on.
        SpecialOffer offer = Go("SpecialOffer", shop.transform, typeof(Image), typeof(Button), typeof(SpecialOffer)).GetComponent<SpecialOffer>();
        offer.key = "com.example.offer";
        offer.AddCoin = 20000;
        offer.removeAd = true;
        // The designer's context-menu entries, run before the prefab was saved: the buttons hold their filled texts.
        shop.GetCashButtons();
        shop.FillInfos();
        // Registered under "Widgets/popShopInMenu", the path a Resources.Load of the shop uses.
        Resources.Add("Widgets/popShopInMenu", shop.gameObject);
    }

    // The Garage: the buses to browse, buy, upgrade, paint and put wheels on; trees that take the current map's skin.
    static GameObject garageItem;

    /// <summary>
    /// The item and level buttons are made assets here, before any scene builder reads garageItem
    /// or levelButton.
    /// </summary>
    static void GarageAssets()
    {
        garageItem = Go("ItemBuyButton", null, typeof(Image), typeof(ItemBuyButton));
        Resources.MakeAsset(garageItem);
        levelButton = Go("LevelButton", null, typeof(Button), typeof(Text));
        Resources.MakeAsset(levelButton);
        int n = 0;
        // One showcase bus is made per key of the "Car" schema, in the order the data gives the
        // keys.
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
        {
            Main.Sington().GetGameDate().TryGetCustom(key, out GDECarData car);
            ShowCarCameraInfo bus = Add<ShowCarCameraInfo>(car.toshow);
            // n is read for the height before n++ moves on, so the buses stand at (0, 2, -7), (0,
            // 2.5, -8), (0, 3, -9) and so on. The first of these matches the Garage camera's
            // position.
            bus.targetPosition = new Vector3(0, 2 + n * 0.5f, -7 - n++);
            Go("Body", bus.transform, typeof(MeshRenderer));
            Resources.Add("ShowBus/" + car.toshow, bus.gameObject);
        }
        // The Tree skin prefab has four skins, "Skin0" to "Skin3", each holding one tree asset
        // with density 1, and is registered as "Skin/Tree".
        ItemSkin skin = Add<ItemSkin>("Tree");
        skin.skinList = new ItemSkinMember[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject tree = Go("Tree" + i, null, typeof(MeshRenderer));
            Resources.MakeAsset(tree);
            skin.skinList[i] = new ItemSkinMember { skinName = "Skin" + i, skinList = new[] { tree }, density = 1 };
        }
        Resources.Add("Skin/Tree", skin.gameObject);
    }

    static void Garage()
    {
        // The camera's local position (0, 2, -7) is also the first showcase bus's targetPosition.
        Camera cam = Add<Camera>("Camera");
        cam.transform.localPosition = new Vector3(0, 2, -7);
        Add<Light>("Directional light").type = LightType.Directional;
        // the map's look: sets SceneChanger.index, the skin the trees take
        SceneChanger changer = Add<SceneChanger>("SceneChanger");
        // The Garage's changer gets five blank materials and no material sets.
        changer.road = new Material(); changer.cliff = new Material(); changer.two = new Material();
        changer.ground = new Material(); changer.bottom = new Material();
        changer.usedmaterials = new SceneMaterials[0];
        Transform env = Go("Environment").transform;
        Go("ColorDoor", env, typeof(MeshRenderer), typeof(ColorDoor)).transform.localPosition = new Vector3(0, 0, 10);
        // After the colour door at z = 10, three trees with their own ItemSkin stand at x = -8, 0
        // and 8, z = 12.
        for (int i = 0; i < 3; i++)
            Go("Tree", env, typeof(ItemSkin)).transform.localPosition = new Vector3(-8 + 8 * i, 0, 12);

        // The Garage script gets its bus space, camera and two colours, plus caps of 100 for speed
        // and 50 for handling values.
        Garage g = Add<Garage>("Garage");
        g.busSpace = Go("BusSpace").transform;
        g.ccamera = cam.transform;
        g.disableColor = new Color(0.5f, 0.5f, 0.5f);
        g.enableColor = Color.white;
        g.maxSpeedValue = 100;
        g.maxHandingValue = 50;
        // Three car names, one for each of the three car toggles built below.
        g.carsName = new[] { "City Bus", "School Bus", "Party Bus" };

        Transform ui = Go("Canvas", null, typeof(RectTransform)).transform;
        // Local helper that makes a Button with an Image under the given parent.
        GameObject Ui(string name, Transform parent) => Go(name, parent, typeof(Button), typeof(Image));
        GameObject left = Ui("Left", ui), right = Ui("Right", ui);
        (g.leftButton, g.leftImage, g.rightButton, g.rightImage) = (left.GetComponent<Button>(), left.GetComponent<Image>(), right.GetComponent<Button>(), right.GetComponent<Image>());
        g.motorNameText = Label("CarName", ui);

        // The lock panel, like the other banners here, is shown at (0,-400) and starts hidden at
        // (0,-900).
        Transform lockPanel = Tween("CarLock", ui, new Vector2(0, -400), new Vector2(0, -900)).transform;
        g.carNeedMoney = Label("CarPrice", lockPanel);
        g.CarNeedRealMoneyText = Label("CarRealPrice", lockPanel);
        g.buyButton = Ui("BuyButton", lockPanel);
        g.buyButton2 = Ui("RealBuyButton", lockPanel);
        // UnlockAnimate gets both buy buttons, coin first and money second.
        lockPanel.gameObject.AddComponent<UnlockAnimate>().list = new[] { g.buyButton.transform, g.buyButton2.transform };

        Transform upgrade = Tween("Upgrade", ui, new Vector2(0, -400), new Vector2(0, -900)).transform;
        // Each slot on the upgrade panel has a text, a current bar and a target bar, with an empty
        // trail.
        ImageSlot Slot(string name)
        {
            ImageSlot s = Add<ImageSlot>(name, upgrade);
            s.text = Label(name + "Text", s.transform);
            s.currentImage = Add<Image>(name + "Bar", s.transform);
            s.targetImage = Add<Image>(name + "Top", s.transform);
            s.trail = "";
            return s;
        }
        g.speedInfo = Slot("Speed");
        g.handingInfo = Slot("Handling");
        // The upgrade price label sits in its own tween, shown at (300,0) and hidden at (900,0).
        g.upgradeNeedMoney = Label("UpgradePrice", Tween("UpgradeButton", upgrade, new Vector2(300, 0), new Vector2(900, 0)).transform);

        // Each item list gets its own banner tween, the shared garageItem prefab, a Content parent
        // and the notice name it is given.
        ItemListCtrl Items(string tween, string name, string notice)
        {
            ItemListCtrl l = Add<ItemListCtrl>(name, Tween(tween, ui, new Vector2(0, -400), new Vector2(0, -900)).transform);
            l.itemPrefab = garageItem;
            l.content = Go("Content", l.transform, typeof(RectTransform)).transform;
            l.noticeName = notice;
            return l;
        }
        g.paints = Items("PaintBanner", "Paints", "ChangeColor");
        g.wheels = Items("WheelBanner", "Wheels", "ChangeWheel");
        g.borads = Items("BoardBanner", "Boards", "ChangeBoard");

        // one Toggle per bus, in a group: turning one on picks its bus
        Transform carBanner = Tween("CarBanner", ui, new Vector2(0, -400), new Vector2(0, -900)).transform;
        // Three toggles, one per entry of carsName.
        g.carToggles = new Toggle[3];
        for (int i = 0; i < 3; i++)
        {
            // Copies the loop variable. A for loop shares i across iterations, so a lambda
            // capturing i would see 3 when it runs, while index keeps 0, 1 or 2.
            int index = i;
            Toggle t = g.carToggles[i] = Go("Car" + i + "Toggle", carBanner, typeof(Toggle), typeof(Image)).GetComponent<Toggle>();
            // Set before the listener is added, so this never reaches carIndexButton.
            t.isOn = false;
            // Each toggle holds its own unlock tween, "car0Unlock" to "car2Unlock".
            Tween("car" + i + "Unlock", t.transform, Vector2.zero, new Vector2(0, 100));
            t.onValueChanged.AddListener(on =>
            {
                // Off events return at once, so any off events raised by the next line stop here
                // instead of reaching carIndexButton again.
                if (!on) return;
                foreach (Toggle o in g.carToggles) if (o != t) o.isOn = false;
                // The captured index, not the loop variable, picks the bus.
                g.carIndexButton(index);
            });
        }
        Tween("hideFwWind", ui, Vector2.zero, new Vector2(0, 600));

        // Each tab is an Image with a ThreeStateButton under the UI canvas.
        ThreeStateButton Tab(string name) => Go(name, ui, typeof(Image), typeof(ThreeStateButton)).GetComponent<ThreeStateButton>();
        g.UpgradeButton = Tab("UpgradeTab");
        g.PaintButton = Tab("PaintButton");
        g.WheelButton = Tab("WheelButton");
        g.CarButton = Tab("CarTab");
        Go("BoardButton", ui, typeof(Image));
        g.playButton = Ui("PlayButton", ui).GetComponent<Button>();
    }

    // The Level scene: road pieces laid out by RoadMapCreator from a saved layout, the bus, the rules and UI, the mission chain and the triggers.
    static GameObject roadPiece, turnPiece, startPiece, endPiece;

    /// <summary>
    /// One helper makes all four road prefabs: a straight stop piece, a turn stop piece, and the
    /// start and end pieces, which are both parking lots.
    /// </summary>
    static void LevelAssets()
    {
        roadPiece = RoadPiece("Road0", 0);
        turnPiece = RoadPiece("Road90", 1);
        startPiece = RoadPiece("StartMap", -1);
        endPiece = RoadPiece("EndMap", -1);
        // FirstTip is registered as "Tips/FirstTip", the path the Level's TipTrigrt holds.
        Tip tip = AddUi<Tip>("FirstTip");
        Label("FirstTipText", tip.transform, "Tap anywhere to go on");
        Resources.Add("Tips/FirstTip", tip.gameObject);
    }

    // A road piece prefab: the four skins "0".."3", then a bus stop (kind 0, 1) or a parking lot (kind -1).
    static GameObject RoadPiece(string name, int kind)
    {
        Map map = Add<Map>(name);
        // Children named "0" to "3", each with one MeshRenderer.
        for (int i = 0; i < 4; i++) Go("" + i, map.transform, typeof(MeshRenderer));
        if (kind >= 0)
        {
            // Kind 0 makes an easy straight piece leaving along (0,1); kind 1 makes a medium 90°
            // piece leaving along (1,0).
            map.easy = kind == 0;
            map.medium = map.is90 = kind == 1;
            map.outMapVec = kind == 0 ? new Vector2(0, 1) : new Vector2(1, 0);
            // The bus stop stands 8 units along x, with its ParkArea as a child.
            map.busStop = StopAt("busStop", map.transform, new Vector3(8, 0, 0), "ParkArea").transform;
        }
        else
        {
            ParkingLotControl lot = Add<ParkingLotControl>("ParkingLot", map.transform);
            // The lot is 40 by 10 by 40, and its entrance and exit share the local point (0,0,20).
            lot.size = new Vector3(40, 10, 40);
            lot.entrance = Go("entrance", lot.transform).transform;
            lot.exit = Go("exit", lot.transform).transform;
            lot.entrance.localPosition = lot.exit.localPosition = new Vector3(0, 0, 20);
            lot.entranceMiniMapPoint = MapPoint("EntrancePoint", lot.entrance, MiniMapPoint.MiniPointType.Entrance).gameObject;
            lot.exitMiniMapPoint = MapPoint("ExitPoint", lot.exit, MiniMapPoint.MiniPointType.Exit).gameObject;
            // Both lot mini-map points start inactive.
            lot.entranceMiniMapPoint.SetActive(false);
            lot.exitMiniMapPoint.SetActive(false);
        }
        // The finished piece is made an asset and returned to fill LevelAssets' static fields.
        Resources.MakeAsset(map.gameObject);
        return map.gameObject;
    }

    // A bus stop: its ParkArea, a waving passenger (DancePeople with its Animator) and a mini-map point.
    static DancePeople StopAt(string name, Transform parent, Vector3 at, string area)
    {
        DancePeople d = Add<DancePeople>(name, parent);
        d.transform.localPosition = at;
        // The stop itself carries a Mission mini-map point.
        d.gameObject.AddComponent<MiniMapPoint>().type = MiniMapPoint.MiniPointType.Mission;
        // The ParkArea is a direct child of the stop, which lets Level find the stop again from
        // each area through transform.parent.
        d.parkArea = TriggerOf<ParkArea>(area, d.transform);
        d.people = Add<Animator>("Passenger", d.transform);
        // The passenger stands 3 units along x from the stop.
        d.people.transform.localPosition = new Vector3(3, 0, 0);
        return d;
    }

    /// <summary>
    /// Adds a Collider marked as a trigger to the new object.
    /// </summary>
    static T TriggerOf<T>(string name, Transform parent) where T : Component
    {
        T t = Add<T>(name, parent);
        t.gameObject.AddComponent<Collider>().isTrigger = true;
        return t;
    }

    static MiniMapPoint MapPoint(string name, Transform parent, MiniMapPoint.MiniPointType type)
    {
        MiniMapPoint p = Add<MiniMapPoint>(name, parent);
        p.type = type;
        return p;
    }

    /// <summary>
    /// Links the new node into prev's nextNodes, so successive calls passing the previous node
    /// build a chain; a null prev starts a new chain.
    /// </summary>
    static T NodeOf<T>(string name, Transform parent, MissionNode prev) where T : MissionNode
    {
        T n = Add<T>(name, parent);
        if (prev != null) prev.nextNodes.Add(n);
        return n;
    }

    /// <summary>
    /// The creator lays out the roads before the mission chain is built, because the mission loop
    /// reads creator.parkMissionList.
    /// </summary>
    static void Level()
    {
        Transform root = Go("Level").transform;
        Add<Light>("Directional light", root).type = LightType.Directional;
        // Named blank materials for the Level's changer.
        SceneChanger changer = Add<SceneChanger>("SceneChanger", root);
        changer.road = new Material("road");
        changer.cliff = new Material("cliff");
        changer.two = new Material("two");
        changer.ground = new Material("ground");
        changer.bottom = new Material("bottom");
        changer.usedmaterials = new SceneMaterials[0];

        // The final park, which RoadMapCreator moves to the saved end.
        GameObject final = Go("FinalPointLoad", root);
        MapPoint("FinalPoint", final.transform, MiniMapPoint.MiniPointType.Final);
        // The final park is the ParkArea handed to the ParkVehicleNode below.
        ParkArea finalArea = TriggerOf<ParkArea>("FinalPark", final.transform);

        RoadMapCreator creator = Add<RoadMapCreator>("RoadMapCreator", root);
        // The loader is a second component on the creator's object and is also set as its
        // mapLoader.
        RoadMapLoader loader = creator.mapLoader = creator.gameObject.AddComponent<RoadMapLoader>();
        // Only the straight and turn pieces go in maps; the start and end pieces are set
        // separately.
        loader.maps = new[] { roadPiece, turnPiece };
        loader.startMap = startPiece;
        loader.endMap = endPiece;
        creator.easyCount = 2;
        creator.mediumCount = 1;
        // The saved layout holds two "Road0" pieces 130 units apart, at z = 130 and z = 260, both
        // unrotated, and only the second keeps its stop.
        creator.mapsName = new List<string> { "Road0", "Road0" };
        creator.mapsPosition = new List<Vector3> { new Vector3(0, 0, 130), new Vector3(0, 0, 260) };
        creator.mapsAnlge = new List<Vector3> { Vector3.zero, Vector3.zero };
        creator.stopsActive = new List<bool> { false, true };
        // The end piece sits one more step on, at z = 390, turned 180°, with the end point 5 units
        // beyond at z = 395.
        creator.endMapPosition = new Vector3(0, 0, 390);
        creator.endMapAngle = new Vector3(0, 180, 0);
        creator.endPosition = new Vector3(0, 0, 395);
        creator.endRotation = new Vector3(0, 180, 0);
        // The best time for this layout is 26.
        creator.BestTime = 26;
        // The designer's InstantiateLevel entry, run in the editor before the scene was saved: the pieces stand in the scene.
        creator.autoCreat = false;
        Application.isPlaying = false;
        creator.CreatLevel();
        // isPlaying is set back once CreatLevel returns.
        Application.isPlaying = true;

        // The bus is tagged "Player" and carries the car controller, a Rigidbody and
        // VehicleController.
        GameObject bus = Go("Bus", root, typeof(RCCCarControllerV2), typeof(Rigidbody), typeof(VehicleController));
        bus.tag = "Player";
        MapPoint("BusPoint", bus.transform, MiniMapPoint.MiniPointType.Player);
        // Four WheelColliders, named Wheel0 to Wheel3.
        for (int i = 0; i < 4; i++) Add<WheelCollider>("Wheel" + i, bus.transform);
        // Every object has a Transform, so TriggerOf<Transform> gives just a named trigger child.
        TriggerOf<Transform>("ParkCube", bus.transform);
        Add<Light>("JingDeng", bus.transform);
        Add<Light>("JingDeng1", bus.transform);
        ParkingLotArrow arrow = Add<ParkingLotArrow>("ParkingLotArrow", bus.transform);
        // Three goods with colliders, and a totleGoods of 3, the same count the Goods label starts
        // at.
        GoodTriger goods = TriggerOf<GoodTriger>("GoodTriger", bus.transform);
        goods.goods = new Transform[3];
        for (int i = 0; i < 3; i++) goods.goods[i] = Go("good", goods.transform, typeof(Collider)).transform;
        goods.totleGoods = 3;

        Transform canvas = Go("Canvas", root, typeof(RectTransform)).transform;
        CarParkUICtrl ui = AddUi<CarParkUICtrl>("CarParkUICtrl", canvas);
        Transform u = ui.transform;
        // The time label starts at "00:00".
        ui.gameTimeText = Label("Time", u, "00:00");
        ui.goodText = Label("Goods", u, "3");
        ui.infoText = Label("Info", Tween("ShowInfo", u, Vector2.zero, new Vector2(0, 300)).transform);
        ui.pause = Tween("Pause", u, Vector2.zero, new Vector2(0, -600)).gameObject;
        ui.fail = Tween("Fail", u, Vector2.zero, new Vector2(0, -600)).gameObject;
        // The tween is named "win", while the object is named "Win".
        Transform win = Tween("win", u, Vector2.zero, new Vector2(0, -600), "Win").transform;
        ui.win = win.gameObject;
        ui.starBonue = Label("StarBonus", win);
        ui.timeBonus = Label("TimeBonus", win);
        ui.totalBonus = Label("TotalBonus", win);
        ui.starInfo = Label("StarInfo", win);
        ui.timeInfo = Label("TimeInfo", win);
        ui.timeMultiText = Label("TimeMulti", win);
        Label("PauseText", ui.pause.transform, "Paused");
        Label("FailText", ui.fail.transform, "You left the road");
        // The pause, fail and win panels all start inactive.
        foreach (GameObject panel in new[] { ui.pause, ui.fail, ui.win }) panel.SetActive(false);
        // Three control roots; LevelProps puts the DirCtrl in the first one.
        ui.ctrls = new[] { Go("Ctrl0", u, typeof(RectTransform)), Go("Ctrl1", u, typeof(RectTransform)), Go("Ctrl2", u, typeof(RectTransform)) };
        ui.blackmask = Add<Image>("BlackMask", u).gameObject;
        ui.lightButton = AddUi<LightButton>("LightButton", u);
        ui.lightButton.freash = Add<Image>("Mark", ui.lightButton.transform).transform;

        // The mini-map centres on the bus at a 0.5 scale; its track follows the Final point type
        // with alwayTrack on.
        MiniMap mini = AddUi<MiniMap>("MiniMap", u);
        mini.center = bus.transform;
        mini.mapScale = 0.5f;
        MiniMapPointTrack track = AddUi<MiniMapPointTrack>("MiniMapPointTrack", mini.transform);
        track.targetMapType = MiniMapPoint.MiniPointType.Final;
        track.alwayTrack = true;
        track.currentTransform = (RectTransform)track.transform;

        // The rule gets the creator, the arrow, the UI and the bus's controller, with starCoin 50
        // and timeCoin 5; the UI links back to the rule below.
        CarParkGameRule rule = Add<CarParkGameRule>("CarParkGameRule", root);
        rule.creator = creator;
        rule.arrow = arrow;
        rule.uiCtrl = ui;
        rule.userCar = bus.GetComponent<RCCCarControllerV2>();
        rule.starCoin = 50;
        rule.timeCoin = 5;
        ui.gameRule = rule;

        // The mission chain: start, put the bus in the start lot, tip, pick up the passenger at each stop the layout keeps, guide point,
        // final park, success.
        Transform m = Go("Missions", root).transform;
        // NodeStart is given no previous node, so it heads the chain.
        NodeStart start = NodeOf<NodeStart>("NodeStart", m, null);
        SetCarPositionNode place = NodeOf<SetCarPositionNode>("SetCarPositionNode", m, start);
        // The start placement is at z = -5 in world space.
        place.transform.position = new Vector3(0, 0, -5);
        place.view = Go("StartView", place.transform);
        TipNode tip = NodeOf<TipNode>("TipNode", m, place);
        tip.tip = Go("LevelTip", tip.transform, typeof(RectTransform));
        Label("LevelTipText", tip.tip.transform, "Pick up the passenger, then park in the lot");
        MissionNode last = tip;
        // One PeopleGetOnCarNode is made per area in the creator's parkMissionList, each chained
        // after the last node, so their order follows that list.
        foreach (ParkArea area in creator.parkMissionList)
        {
            // Relies on StopAt's layout, where a ParkArea's parent is its DancePeople stop.
            DancePeople stop = area.transform.parent.GetComponent<DancePeople>();
            PeopleGetOnCarNode people = NodeOf<PeopleGetOnCarNode>("PeopleGetOnCarNode", stop.transform, last);
            people.parkArea = area;
            people.dancePeople = stop;
            // Each node also gets a StaticCar object under its stop.
            people.staticCar = Go("StaticCar", stop.transform);
            last = people;
        }
        // The guide point stands at z = 300 with a trigger collider, and a Mission map point with
        // a MeshRenderer serves as its view.
        GuidePointNode guide = NodeOf<GuidePointNode>("GuidePointNode", m, last);
        guide.gameObject.AddComponent<Collider>().isTrigger = true;
        guide.transform.position = new Vector3(0, 0, 300);
        guide.view = MapPoint("GuidePoint", guide.transform, MiniMapPoint.MiniPointType.Mission).gameObject;
        guide.view.AddComponent<MeshRenderer>();
        // The inner NodeOf runs first, so the chain goes guide, then NoUseNode, then
        // ParkVehicleNode.
        ParkVehicleNode park = NodeOf<ParkVehicleNode>("ParkVehicleNode", m, NodeOf<NoUseNode>("NoUseNode", m, guide));
        park.parckAre = finalArea;
        NodeOf<SuccessNode>("SuccessNode", m, park);
        // NodeCalculate shows its text in a label on the UI.
        Add<NodeCalculate>("NodeCalculate", m).showtext = Label("NodeText", u);

        // The end trigger is at z = 400, five units beyond the saved endPosition.
        TriggerOf<EndTriger>("EndTriger", root).transform.position = new Vector3(0, 0, 400);
        // OutSideTriger stays at the root's origin.
        TriggerOf<OutSideTriger>("OutSideTriger", root);
        // The tip trigger at z = 20 names the FirstTip prefab's resource path.
        TipTrigrt tipTrigger = TriggerOf<TipTrigrt>("TipTrigrt", root);
        tipTrigger.tip = "Tips/FirstTip";
        tipTrigger.transform.position = new Vector3(0, 0, 20);

        LevelProps(root, bus, ui);
    }

    // The Level's props: gear buttons, driver, ride triggers, day/night lights and materials, station door and small scripts.
    static void LevelProps(Transform root, GameObject bus, CarParkUICtrl ui)
    {
        // The pedal and the D and R images sit under DirCtrl, in the first control root.
        DirCtrl dir = AddUi<DirCtrl>("DirCtrl", ui.ctrls[0].transform);
        dir.button = AddUi<AxisTouchButton>("Pedal", dir.transform);
        dir.dButton = Add<Image>("D", dir.transform);
        dir.rButton = Add<Image>("R", dir.transform);

        Go("Driver", bus.transform, typeof(Animator), typeof(DriverMan));
        // Both ride triggers are on the bus and point back to it.
        Add<GoUpTriger>("GoUpTriger", bus.transform).car = bus;
        Add<RideTriger>("RideTriger", bus.transform).car = bus;

        // The map's day/night: the lists hold what its context-menu searches found under "Houses" when the scene was saved.
        MaterialReplace mr = Add<MaterialReplace>("MaterialReplace", root);
        // mr.root is the Map object, with Houses under it, the name parentKeyStr holds.
        Transform map = mr.root = Go("Map", root).transform, houses = Go("Houses", map).transform;
        mr.parentKeyStr = "Houses";
        Go("Road", map, typeof(MeshRenderer));
        Add<Light>("Sun", houses).type = LightType.Directional;
        // The four lists are built in step, so entry i is house i's day material, night material,
        // renderer and lamp.
        for (int i = 0; i < 2; i++)
        {
            mr.dayMaterialList.Add(new Material("Day" + i));
            mr.nightMaterialList.Add(new Material("Night" + i));
            MeshRenderer r = Add<MeshRenderer>("House" + i, houses);
            // Each house has its day material first and a Glass material second.
            r.sharedMaterials = new[] { mr.dayMaterialList[i], new Material("Glass") };
            mr.mapRendererList.Add(r);
            Light l = Add<Light>("Lamp" + i, houses);
            // Each lamp's NightPointLightChecker targets that lamp's own light.
            l.gameObject.AddComponent<NightPointLightChecker>().targetLight = l;
            mr.mapPointLightList.Add(l);
        }

        // StationDoor.Awake moves it up to its grandparent, the station.
        Transform station = Go("Station", root).transform;
        // The door is built under DoorHolder inside Station, two levels below the station.
        StationDoor door = Add<StationDoor>("StationDoor", Go("DoorHolder", station).transform);
        // Both halves share the tween name "StationDoor"; DoorL is shown at (-2,0) and DoorR at
        // (2,0), and both start hidden at zero.
        door.doors = new[] { Tween("StationDoor", door.transform, new Vector2(-2, 0), Vector2.zero, "DoorL"),
            Tween("StationDoor", door.transform, new Vector2(2, 0), Vector2.zero, "DoorR") };

        // Three stop points at x = 0, 20 and 40, all inactive.
        RandomStopPosition stops = Add<RandomStopPosition>("StopPoints", root);
        stops.stopPoints = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject p = Go("StopPoint" + i, stops.transform);
            p.transform.position = new Vector3(i * 20, 0, 0);
            p.SetActive(false);
            stops.stopPoints.Add(p);
        }

        SetParent sign = Add<SetParent>("BusSign", root);
        // BusSign acts in Awake, with the bus as its target parent.
        sign.initInAwake = true;
        sign.targetParent = bus.transform;
        // The police figure's SetParent targets Crossing at (30,0,10), and its right-hand IK
        // target sits at local (0.4,1.5,0.3).
        GameObject police = Go("Police", root, typeof(Animator), typeof(PoliceAnimatorCtrl), typeof(SetParent), typeof(SetIKPosition));
        police.GetComponent<PoliceAnimatorCtrl>().clipName = "Police";
        police.GetComponent<SetParent>().targetParent = Go("Crossing", root).transform;
        police.GetComponent<SetParent>().targetParent.position = new Vector3(30, 0, 10);
        SetIKPosition ik = police.GetComponent<SetIKPosition>();
        ik.animator = police.GetComponent<Animator>();
        ik.type = AvatarIKGoal.RightHand;
        ik.target = Go("RightHand", police.transform).transform;
        ik.target.localPosition = new Vector3(0.4f, 1.5f, 0.3f);

        Go("ColorDoor", root, typeof(MeshRenderer), typeof(ColorDoor));
        // Overlapping road points: the first has no next, the second points on to the third. All remove themselves on Start.
        RoadPoint[] rp = new RoadPoint[3];
        // RoadPoint0 and RoadPoint1 both stand at the root origin, and RoadPoint2 is 10 units
        // along z.
        for (int i = 0; i < 3; i++) rp[i] = Add<RoadPoint>("RoadPoint" + i, root);
        rp[1].next = rp[2];
        rp[2].transform.position = new Vector3(0, 0, 10);
    }

    // Level-design tools: the objects that the scripts' context-menu commands work on, and the road data of random roads.
    static GameObject missionPointPrefab;
    /// <summary>
    /// The two barrier car prefabs made in ToolAssets, which LevelTools adds to LevelMap's list.
    /// </summary>
    static RandomBarrierCar[] barrierCars;

    /// <summary>
    /// Builds the tool assets: two road data prefabs, the mission point and two barrier cars.
    /// </summary>
    static void ToolAssets()
    {
        // For each way in, the y angles a piece may take and the way it then leaves: a straight piece at 0° joins its -z and +z
        // sides (either way round), a curve at 0° joins -z to +x (a right turn; turned by 90° more it is a left turn).
        RoadData("0Road", 0, 180, 0, 0);
        // For entry angle 0, the 90Road gives outRotate {0, 90} and outMap {(1,0), (-1,0)}. For
        // entry angle 90, the 0Road gives outRotate {90, 270} and (1,0) for both outMaps.
        RoadData("90Road", 0, 90, 90, -90);
        missionPointPrefab = Add<MotorMissionPoint>("MissionPoint").gameObject;
        Resources.MakeAsset(missionPointPrefab);
        // Each name becomes one RandomBarrierCar object, and each is then made an asset.
        barrierCars = new[] { "BarrierBus", "BarrierTaxi" }.Select(n => Add<RandomBarrierCar>(n)).ToArray();
        foreach (RandomBarrierCar c in barrierCars) Resources.MakeAsset(c.gameObject);
    }

    /// <summary>
    /// Turns forward by the angle about y and keeps x and z, so 0 gives (0,1), 90 gives (1,0), 180
    /// gives (0,-1) and -90 gives (-1,0). Rounding removes the float noise.
    /// </summary>
    static Vector2 Way(float angle)
    {
        Vector3 v = Quaternion.Euler(0, angle, 0) * Vector3.forward;
        return new Vector2((float)Math.Round(v.x), (float)Math.Round(v.z));
    }

    /// <summary>
    /// One MapData per entry angle: 0, 90, 180 and 270. outRotate wraps with % 360, so 270 + 180
    /// gives 90, while out angles may go negative, which Way treats as rotations.
    /// </summary>
    static void RoadData(string name, float turn1, float turn2, float out1, float out2)
    {
        Map m = Add<Map>(name);
        m.mapDatas = new[] { 0f, 90, 180, 270 }.Select(a => new MapData { inMap = Way(a), outRotate = new[] { (a + turn1) % 360, (a + turn2) % 360 },
            outMap = new[] { Way(a + out1), Way(a + out2) } }).ToArray();
        Resources.Add("RoadMapData/" + name, m.gameObject);
    }

    /// <summary>
    /// Matched by scene name; every other scene gets no tools.
    /// </summary>
    static void Tools(string scene)
    {
        if (scene == "Level") LevelTools();
        if (scene == "SceneSelect") ScreenTools();
    }

    static void LevelTools()
    {
        // MissionPoints holds two Trash objects, matching parentKeyStr "Trash". TrashBin sits at
        // the top with points at x 10 and 20, and TrashCan sits under Street with one at 60, while
        // Street itself has one at 40.
        LevelMap map = Add<LevelMap>("LevelMap");
        map.root = Go("MissionPoints", map.transform).transform;
        map.parentKeyStr = "Trash";
        Point(Go("TrashBin", map.root).transform, 10, 20);
        Transform street = Go("Street", map.root).transform;
        Point(street, 40);
        Point(Go("TrashCan", street).transform, 60);
        map.copyObjectPrefab = missionPointPrefab;
        // Copies go under CopiedPoints, a root object.
        map.copyObjectTargetParent = Go("CopiedPoints").transform;
        map.barrierCarPrefabs.AddRange(barrierCars);
        // Roadside trees, which the Cover's Dontde (kept across scenes) can remove with its entry.
        Transform roadside = Go("Roadside").transform;
        // Three roadside trees at x = -12 and z = 0, 40 and 80.
        for (int i = 0; i < 3; i++) Go("Tree", roadside, typeof(MeshRenderer)).transform.position = new Vector3(-12, 0, 40 * i);
    }

    static void Point(Transform parent, params float[] xs)
    {
        // The position is set after parenting and in world space, so each point lands at (x, 0, 5)
        // whatever its parent.
        foreach (float x in xs) Add<MotorMissionPoint>("Point", parent).transform.position = new Vector3(x, 0, 5);
    }

    static void ScreenTools()
    {
        ChangeOrderByZ order = AddUi<ChangeOrderByZ>("ChangeOrderByZ");
        // Cards are added in the order 20, -30, 50, 0, so their child order does not follow z;
        // each card's x equals its z.
        foreach (int z in new[] { 20, -30, 50, 0 }) Add<Image>("Card" + z, order.transform).transform.localPosition = new Vector3(z, 0, z);
        ImageNumberFontData font = Add<ImageNumberFontData>("ImageNumberFontData");
        // List index doesn't follow the digit in the name: index 0 holds "num_7" and index 3 holds
        // "num_0".
        font.numberSpriteArray = new[] { 7, 2, 9, 0, 4, 1, 8, 5, 3, 6 }.Select(i => new Sprite { name = "num_" + i }).ToList();
        font.dotSpriteArray = new[] { new Sprite { name = "dot" } }.ToList();
        font.dollarSpriteArray = new[] { new Sprite { name = "dollar" } }.ToList();
        GameObject adjust = Go("LayoutElementAdjust", null, typeof(Image), typeof(LayoutElement), typeof(LayoutElementAdjust));
        ((RectTransform)adjust.transform).sizeDelta = new Vector2(240, 90);
        // The element starts at 240 by 90 with an adjust value of (20,-10).
        adjust.GetComponent<LayoutElementAdjust>().rectAdjustValue = new Vector2(20, -10);
    }
}
