/*
 * Runs a garage screen where the player pages through cars, buys them, upgrades them and picks
 * paint and wheels. Start loads every record of the "Car" schema, creates a display model for
 * each, and finds the user's saved car. nowCar is the shared index that every handler reads. After
 * it or the car's data changes, FreashPage redraws the page and freshCarUnlock refreshes the
 * unlock markers and the play button. Coin purchases go through confirmation dialogs that are
 * handed a method name. Billing results come back through BuySucceeded, and item buttons report
 * changes through named notifications.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Garage : ZallalinComponent {
    /// <summary>
    /// Index into cars and carShows, which are built in the same order. It also indexes carsName,
    /// carsNameSprite and carToggles, so those need an entry for each car.
    /// </summary>
    public int nowCar = 0;
    public Transform busSpace;
    public Transform ccamera;
    public List<GDECarData> cars = new List<GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();
    public Button rightButton, leftButton;
    public Image rightImage, leftImage;
    public Color disableColor, enableColor;
    public Text carNeedMoney;
    public Text CarNeedRealMoneyText;
    /// <summary>
    /// Upper end of the speed bar's range; FreashPage passes it to speedInfo.Init.
    /// </summary>
    public float maxSpeedValue;
    public ImageSlot speedInfo;
    public float maxHandingValue;
    public ImageSlot handingInfo;
    public Text upgradeNeedMoney;
    public ItemListCtrl paints, wheels, borads;

    /// <summary>
    /// True while the "CarLock" overlay is shown, so its show or hide tween only runs when the lock
    /// state actually changes.
    /// </summary>
    bool isnowPageLock = false;

    public GameObject daily;

    public string[] carsName;
    public Text motorNameText;

    public Sprite[] carsNameSprite;
    public Image carsNameImage;

    void Start()
    {
        // The order of these keys fixes each car's index for the whole screen.
        List<string> l = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < l.Count; i++)
        {
            GDECarData cardata;
            GDEDataManager.DataDictionary.TryGetCustom(l[i], out cardata);
            cars.Add(cardata);
        }
        for (int i = 0; i < cars.Count; i++)
        {
            // Each model is loaded from Resources under "ShowBus/" plus the car's toshow name.
            // Passing false to SetParent keeps the prefab's local position, rotation and scale
            // under busSpace.
            GameObject g = (GameObject)(GameObject.Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)));
            g.transform.SetParent(busSpace, false);
            carShows.Add(g);
            // If no key matches the saved car, nowCar keeps its current value, 0 by default.
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }
        }
        // Clearing the flag and hiding the overlay first lets FreashPage show the lock cleanly
        // when the first car shown is locked.
        isnowPageLock = false;
        UITween.SetTweenHide("CarLock");
        FreashPage();
hasShowPaintNow = false;
        // Opens the car banner as the starting tab; CarClick needs hasShowCarNow to be false and
        // no banner tween to be running.
        CarClick();


        // Each notification name matches a handler method of this class below.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColorSelected");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheelSelected");

        if(!DailyBonusCtrl.IsGot())
        {
        }

        // Turns on only the toggle at nowCar and turns off every other one.
        for (var i = 0; i < carToggles.Length; i++) {
            if (i == nowCar) {
                carToggles [i].isOn = true;
            } else {
                carToggles [i].isOn = false;
            }
        }

        UITween.ShowTween ("hideFwWind");
    }

    /// <summary>
    /// One callback serves both billing items, and the current car's lock state tells them apart. A
    /// locked car means the car was bought, and an unlocked car means the full upgrade was bought.
    /// The result goes to whichever car is showing when the callback arrives.
    /// </summary>
    public override void BuySucceeded()
    {
        if(!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            freshCarUnlock();
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            GetNowCar().nowLevel = GetNowCar().maxLevel;
            MasterAudio.PlaySound("upgrade");
        }
        FreashPage();
    }

    /// <summary>
    /// Locked cars can't be played. Otherwise the chosen car's key is saved as the user's current
    /// car before moving to LevelSelect.
    /// </summary>
    public void Play()
    {
        if(!cars[nowCar].isunlcok)
        {
            return;
        }
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;
        ChangeScene.StartChange("LevelSelect",2f);
    }

    /// <summary>
    /// The sender must be an ItemBuyButton, or the cast throws. Its data becomes the paint, and
    /// FreashPartyBusSurface is posted so the model updates. The sound plays only when the
    /// PlayerPrefs flag isItemBurronClick is 1. PaintClick and WheelClick set that flag to 0 before
    /// they refresh the buttons.
    /// </summary>
    void ChangeColor(NotificationCenter.Notification note)
    {
        GetNowCar().nowpaint = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        if(PlayerPrefs.GetInt("isItemBurronClick",0) == 1)
        {
            MasterAudio.PlaySound("Paint");
        }
    }
    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        if (PlayerPrefs.GetInt("isItemBurronClick", 0) == 1)
        {
            MasterAudio.PlaySound("WheelUpdate");
        }
    }
    /// <summary>
    /// Unlike the paint and wheel handlers, this one stores nothing on the car and plays its sound
    /// without checking the click flag.
    /// </summary>
    void ChangeBoard(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate");
    }
    /// <summary>
    /// Selects like a radio group: the button that posted the notice, compared by reference, is
    /// marked selected and every other paint button is cleared. Then each button redraws.
    /// </summary>
    void ChangeColorSelected(NotificationCenter.Notification note)
    {
        for (int i=0;i<paintsList.Count;i++)
        {
            ItemBuyButton s = paintsList[i].GetComponent<ItemBuyButton>();
            if(note.sender!=s)
            {
                s.data.isSelected = false;
            }
            else
            {
                s.data.isSelected = true;
            }
                Debug.Log(""+s.data.isSelected+"->"+i);
            s.freshSelected();
        }

    }

    /// <summary>
    /// Same radio-style selection as ChangeColorSelected, applied to the wheel buttons.
    /// </summary>
    void ChangeWheelSelected(NotificationCenter.Notification note)
    {
        for (int i = 0; i < wheelsList.Count; i++)
        {
            ItemBuyButton s = wheelsList[i].GetComponent<ItemBuyButton>();
            if (note.sender != s)
            {
                s.data.isSelected = false;
            }
            else
            {
                s.data.isSelected = true;
            }
            Debug.Log("" + s.data.isSelected + "->" + i);
            s.freshSelected();
        }

    }


    /// <summary>
    /// Throws if cars is empty or nowCar is outside its range.
    /// </summary>
    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover",2f);
    }

    /// <summary>
    /// With one car, both arrows are disabled, because nowCar is both 0 and cars.Count-1.
    /// </summary>
    void FreashPage()
    {
        if(nowCar == 0)
        {
            leftButton.enabled = false;
            leftImage.color = disableColor;
        }
        else
        {
            leftButton.enabled = true;
            leftImage.color = enableColor;
        }
        if (nowCar == cars.Count-1)
        {
            rightButton.enabled = false;
            rightImage.color = disableColor;
        }
        else
        {
            rightButton.enabled = true;
            rightImage.color = enableColor;
        }

        // The name text and the name image are optional. When they are assigned, the arrays must
        // cover nowCar.
        if(motorNameText!=null)
        {
            motorNameText.text = carsName[nowCar];
        }

        if(carsNameImage != null)
        {
            carsNameImage.sprite = carsNameSprite[nowCar];
            carsNameImage.SetNativeSize();
        }

        // Hides every model, then shows only the current one.
        for (int i=0;i<carShows.Count;i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);
        // Both branches post ResetCamera. Only the lock overlay differs between them.
        if(cars[nowCar].isunlcok)
        {
            if(isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }

            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }
        else
        {
            if(!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }
        // The item lists are rebuilt for the current car. Their GameObjects are cached so the
        // selection handlers and tab clicks can reach them.
        paints.CreatList(cars[nowCar].paint_list);
        paintsList = paints.list;
        wheels.CreatList(cars[nowCar].wheel_list);
        wheelsList = wheels.list;
        borads.CreatList(cars[nowCar].borad_list);
        boardsList = borads.list;
        this.carNeedMoney.text = "" + cars[nowCar].money;
        this.CarNeedRealMoneyText.text = "$ " + GetNowCar().buycarneedrealmoney;
        this.upgradeNeedMoney.text = "" + GetNowCar().upDateMoney;
        // speedbegin is the fully upgraded value and finalSpeed is the value at the current level.
        // For example, speed 10, speedAdd 2, maxLevel 5 and nowLevel 2 give 20 and 14. Handling
        // follows the same rule.
        float speedbegin = GetNowCar().speed + GetNowCar().speedAdd * GetNowCar().maxLevel;
        float finalSpeed = GetNowCar().speed + GetNowCar().speedAdd * GetNowCar().nowLevel;
        speedInfo.Init(maxSpeedValue, speedbegin);
        speedInfo.FreshInfo(finalSpeed);

        float handingbegin = GetNowCar().handl + GetNowCar().handlAdd * GetNowCar().maxLevel;
        float finalhanding = GetNowCar().handl + GetNowCar().handlAdd * GetNowCar().nowLevel;
        handingInfo.Init(maxHandingValue, handingbegin);
        handingInfo.FreshInfo(finalhanding);


        // The upgrade button is hidden once the car reaches or passes maxLevel.
        if (cars[nowCar].nowLevel >= GetNowCar().maxLevel)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }
    }
    /// <summary>
    /// Starts the paid full upgrade only for an unlocked car below maxLevel. On success,
    /// BuySucceeded sets nowLevel to maxLevel.
    /// </summary>
    public void OnFullUpdate()
    {
        if(GetNowCar().isunlcok && GetNowCar().nowLevel<GetNowCar().maxLevel)
        {
            Debug.Log(GetNowCar().fullUpdatekey);
            ZallalinSDK.Instance().BillItem(this, GetNowCar().fullUpdatekey);
        }
    }

    /// <summary>
    /// Tween names are built from the index, for example "car0Unlock" and "car1Unlock", so one
    /// tween per car must exist.
    /// </summary>
    void freshCarUnlock()
    {
        for(int i=0;i<cars.Count;i++)
        {
            if(cars[i].isunlcok)
            {
                UITween.ShowTween("car"+i+"Unlock");
            }
            else
            {
                UITween.HideTween("car" + i + "Unlock");
            }
        }
        playButton.gameObject.SetActive(cars[nowCar].isunlcok);
    }

    /// <summary>
    /// The dialog is given the name "UpgradeYes"; no direct call to that method appears here.
    /// </summary>
    public void OnClickUpdate()
    {
        if(GetNowCar().isunlcok && GetNowCar().nowLevel<GetNowCar().maxLevel)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject,"Do you wanna upgrade this vehicle?", "UpgradeYes");
        }

    }

    /// <summary>
    /// No lock check is made here. If the current car is already unlocked, BuySucceeded treats the
    /// success as the full upgrade.
    /// </summary>
    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, GetNowCar().buycarkeykey);
    }

    
    /// <summary>
    /// The level is checked again because the car can change between the dialog opening and the
    /// confirm. For example, with money 500 and upDateMoney 200, the player is left with 300 and
    /// nowLevel rises by one. With too few coins, the shop offer is shown instead.
    /// </summary>
    void UpgradeYes()
    {
        if (GetNowCar().nowLevel < GetNowCar().maxLevel)
        {
            if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
            {
                Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
                cars[nowCar].nowLevel++;
                FreashPage();

                MasterAudio.PlaySound("upgrade");
            }
            else
            {
                InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop");
            }

        }
    }
    

    public void BuyCar()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this vehicle?", "BuyCarYes");
    }

    /// <summary>
    /// Money is only taken when the balance covers the price, so an equal balance goes to exactly
    /// 0. The page and the unlock markers are then redrawn.
    /// </summary>
    void BuyCarYes()
    {
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            freshCarUnlock();
            MasterAudio.PlaySound("Buy");

        }
        else
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop");
        }
    }

    /// <summary>
    /// Opens the in-menu shop popup through the widget manager.
    /// </summary>
    void GoShop()
    {
        
        eeGames.Widget.WidgetManager.Instance.Push(eeGames.Widget.WidgetName.popShopInMenu, true);
    }

    /// <summary>
    /// Stays at 0 on the first car, and the left arrow is disabled there anyway.
    /// </summary>
    public void OnLeft()
    {
        nowCar--;
        if (nowCar < 0)
        {
            nowCar = 0;
        }
        FreashPage();
        freshCarUnlock();
    }

    /// <summary>
    /// Clamps any index into range; for example, with 4 cars, 7 becomes 3 and -1 becomes 0. The
    /// carToggles states are not changed here.
    /// </summary>
    public void carIndexButton(int carIndex)
    {
        nowCar = Mathf.Clamp (carIndex, 0, cars.Count - 1);
        FreashPage();
        freshCarUnlock();
    }

    /// <summary>
    /// Stepping past the last car steps back, so the index stays on the last car.
    /// </summary>
    public void OnRight()
    {
        nowCar++;
        if (nowCar == cars.Count)
        {
            nowCar--;
        }
        FreashPage();
        freshCarUnlock();
    }
    /// <summary>
    /// Filled by FreashPage from the item list controllers, and read by the selection handlers and
    /// tab clicks.
    /// </summary>
    List<GameObject> paintsList = new List<GameObject>();
    List<GameObject> wheelsList = new List<GameObject>();
    List<GameObject> boardsList = new List<GameObject>();
    public Color itemChooseColor, itemUnchooseColor;

    public ThreeStateButton UpgradeButton, PaintButton, WheelButton, CarButton;
    public Toggle[] carToggles;
    public Button playButton;
	/// <summary>
	/// After any tab click, exactly one of these four flags is true, which blocks clicking the
	/// already open tab again.
	/// </summary>
	public bool hasShowPaintNow=false;
	public bool hasShowWheelNow=false;
	public bool hasShowUpgradeNow=false;
	public bool hasShowCarNow=false;
	/// <summary>
	/// Ignored for locked cars, and while any of the four banners is still tweening, so quick
	/// clicks can't overlap animations.
	/// </summary>
	public void PaintClick()
	{
		if(!cars[nowCar].isunlcok)
		{
			return;
		}
		if (hasShowPaintNow || UITween.GetIsTweening ("PaintBanner") || UITween.GetIsTweening ("WheelBanner") || UITween.GetIsTweening ("Upgrade") || UITween.GetIsTweening ("CarBanner")) {
			return;
		}

        // The click flag is cleared before each refresh so that redrawing the buttons plays no
        // paint sound.
        for (int i = 0; i < paintsList.Count; i++)
        {
            ItemBuyButton s = paintsList[i].GetComponent<ItemBuyButton>();
                PlayerPrefs.SetInt("isItemBurronClick", 0);
                s.freshSelected();
        }

        hasShowPaintNow = true;
        hasShowWheelNow = false;
        hasShowUpgradeNow = false;
        hasShowCarNow = false;


        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("Upgrade");
        UITween.HideTween("CarBanner");
// "hideFwWind" is shown for the paint and wheel tabs and hidden for the upgrade and car tabs.
UITween.ShowTween ("hideFwWind");
		UpgradeButton.SetChoosed (false);
		PaintButton.SetChoosed (true);
		WheelButton.SetChoosed (false);
		CarButton.SetChoosed (false);
    }

    public void WheelClick()
	{
		if(!cars[nowCar].isunlcok)
		{
			return;
		}
		if (hasShowWheelNow || UITween.GetIsTweening ("PaintBanner") || UITween.GetIsTweening ("WheelBanner") || UITween.GetIsTweening ("Upgrade") || UITween.GetIsTweening ("CarBanner")) {
			return;
		}

        for (int i = 0; i < wheelsList.Count; i++)
        {
            ItemBuyButton s = wheelsList[i].GetComponent<ItemBuyButton>();
            PlayerPrefs.SetInt("isItemBurronClick", 0);
            s.freshSelected();
        }

        hasShowPaintNow = false;
        hasShowWheelNow = true;
        hasShowUpgradeNow = false;
        hasShowCarNow = false;


        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("Upgrade");
        UITween.HideTween("CarBanner");
UITween.ShowTween ("hideFwWind");
		UpgradeButton.SetChoosed (false);
		PaintButton.SetChoosed (false);
		WheelButton.SetChoosed (true);
		CarButton.SetChoosed (false);
    }

    /// <summary>
    /// Has no item list to refresh. It only switches the banners and the tab buttons.
    /// </summary>
    public void UpgradeClick()
	{
		if(!cars[nowCar].isunlcok)
		{
			return;
		}
		if (hasShowUpgradeNow || UITween.GetIsTweening ("PaintBanner") || UITween.GetIsTweening ("WheelBanner") || UITween.GetIsTweening ("Upgrade") || UITween.GetIsTweening ("CarBanner")) {
			return;
		}

        hasShowPaintNow = false;
        hasShowWheelNow = false;
        hasShowUpgradeNow = true;
        hasShowCarNow = false;


        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("Upgrade");
        UITween.HideTween("CarBanner");
UITween.HideTween ("hideFwWind");
		UpgradeButton.SetChoosed (true);
		PaintButton.SetChoosed (false);
		WheelButton.SetChoosed (false);
		CarButton.SetChoosed (false);
    }

    /// <summary>
    /// Uses none of the guards or flags of the other tabs. It recolors buttons found by name, so
    /// those three objects must exist and be active, because GameObject.Find only returns active
    /// objects. Half grey marks the tabs that are not selected.
    /// </summary>
    public void BoardClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BoardBanner");
        GameObject.Find("BoardButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("PaintButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        GameObject.Find("WheelButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    /// <summary>
    /// Has no lock check, so it works on locked cars, which is why Start can use it on any car.
    /// </summary>
    public void CarClick()
	{
		if (hasShowCarNow || UITween.GetIsTweening ("PaintBanner") || UITween.GetIsTweening ("WheelBanner") || UITween.GetIsTweening ("Upgrade") || UITween.GetIsTweening ("CarBanner")) {
			return;
		}

        hasShowPaintNow = false;
        hasShowWheelNow = false;
        hasShowUpgradeNow = false;
        hasShowCarNow = true;


        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("Upgrade");
        UITween.ShowTween("CarBanner");
UITween.HideTween ("hideFwWind");
		UpgradeButton.SetChoosed (false);
		PaintButton.SetChoosed (false);
		WheelButton.SetChoosed (false);
		CarButton.SetChoosed (true);
    }

    /// <summary>
    /// Sets the level to the fixed value 5, not to maxLevel. If maxLevel is 5 or less, the redraw
    /// hides the upgrade button.
    /// </summary>
    public override void OnUnityVideoAdCompleted()
    {
        cars[nowCar].nowLevel = 5;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }

    public float shakeStrength, shakeDuration;
    public GameObject buyButton, buyButton2;

    /// <summary>
    /// Killing the running tweens and resetting the scale keeps repeated calls from stacking
    /// shakes. The second button shakes at once and the first waits half the duration; for example,
    /// 0.6 seconds gives a 0.3 second delay.
    /// </summary>
    public void ShakeTwoUnlockButtons()
    {
        buyButton.transform.DOKill();
        buyButton2.transform.DOKill();
        buyButton.transform.localScale = Vector3.one;
        buyButton2.transform.localScale = Vector3.one;
        buyButton.transform.DOShakeScale(shakeDuration, shakeStrength).SetDelay(shakeDuration/2);
        buyButton2.transform.DOShakeScale(shakeDuration, shakeStrength);

    }
}
