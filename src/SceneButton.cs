/*
 * One card in a scene-selection carousel. LoadData fills the card's text, picture and lock state
 * from a game-data scene record. Update scales, offsets and tints the card by its horizontal
 * distance from zoomInPosition, and shows the tap hint and buy buttons only for the current card.
 * A click on another card steps the PageSelect page toward it. On the current card, a click enters
 * the scene if it is unlocked, or otherwise shakes the buy buttons. Coin purchases through BuyYes
 * and real-money purchases through BuySucceeded both unlock the scene, make it the user's current
 * scene, reload the card and post FreashSceneChoose.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using eeGames.Widget;

public class SceneButton : ZallalinComponent
{
    public Text sceneName;
    public Text needCoin;
    public Text needMoney;
    public Image view;
    public Image lockImage;
    public Image outLine;

    public GameObject buyButton;
    public GameObject buyButton2;
    public GDESceneDataData data;

    public bool isNow;
    public bool checkAndhorPosition;
    public RectTransform currentRectTrasnsform;
    public RectTransform zoomInPosition;
    public RectTransform zoomOutPosition;
    /// <summary>
    /// 0 when the card sits at zoomInPosition, rising to 1 at the zoom-in to zoom-out distance and
    /// beyond.
    /// </summary>
    public float distancePercent;

    public Color viewLockColor = Color.white;
    public Color viewUnlockColor = Color.white;

    public float chooseYOffset = -20;
    public float unlockChooseYOffset = 20;
    public float unChooseYOffset = -20;

    public Vector3 zoomInScale = Vector3.one;
    public Vector3 zoomOutScale = Vector3.one * 0.5f;
    public Vector3 targetScale = Vector3.one;


    public bool clickToEnterOnSceneButton = true;
    public float scaleLerpSpeed = 20;

    public float shakeStrength;
    public float shakeDuration;

    public Image tapToEnter;

    public InfoWindowsCtrl infoWindows;

    public RectTransform unlockButtonParentTrasnsform;

    public Image maskImage;

    public Color maskchoosewColor;
    public Color maskUnchooseColor;


    private void Awake()
    {
        currentRectTrasnsform = GetComponent<RectTransform>();
    }

    public void SetUnlockButtonParent()
    {
        // Passing false keeps the buttons' local position, rotation and scale rather than their
        // world placement.
        buyButton.transform.SetParent(unlockButtonParentTrasnsform, false);
        buyButton2.transform.SetParent(unlockButtonParentTrasnsform, false);
    }

    public void LoadData(string key)
    {
        Main.Sington().GetGameDate().TryGetCustom(key, out data);
        // The picture is loaded from Resources under the Icon folder, using the record's viewImage
        // name.
        view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);
        needCoin.text = string.Empty + data.money;
        needMoney.text = string.Empty + data.usd;
        sceneName.text = data.sceneShowName;

        if (data.isunlcok)
        {
            view.color = viewUnlockColor;
            lockImage.gameObject.SetActive(false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
        else
        {
            view.color = viewLockColor;
            lockImage.gameObject.SetActive(true);
            buyButton.SetActive(true);
            buyButton2.SetActive(true);
        }
        SetUnlockButtonParent();
    }

    private void Update()
    {
        // Only x distances count; a card 150 units from zoom-in, with zoom-in and zoom-out 300
        // apart, gets 0.5.
        distancePercent = Mathf.Abs((currentRectTrasnsform.position - zoomInPosition.position).x) / Mathf.Abs((zoomInPosition.position - zoomOutPosition.position).x);
        distancePercent = Mathf.Clamp01(distancePercent);

        if (checkAndhorPosition)
        {
            Vector2 nowPosition = currentRectTrasnsform.anchoredPosition;
            // A focused card sits at chooseYOffset when locked, or at chooseYOffset plus
            // unlockChooseYOffset when unlocked (0 with the defaults). It slides toward
            // unChooseYOffset as it moves away, so an unlocked card at 0.5 ends up at -10.
            nowPosition.y = chooseYOffset;
            if (data.isunlcok)
            {
                nowPosition.y = unlockChooseYOffset + chooseYOffset;
            }
            nowPosition.y = Mathf.Lerp(nowPosition.y, unChooseYOffset, distancePercent);
            currentRectTrasnsform.anchoredPosition = nowPosition;
        }
        // With the default scales, a card at 0.5 is drawn at 0.75.
        targetScale = Vector3.Lerp(zoomInScale, zoomOutScale, distancePercent);
        currentRectTrasnsform.localScale = targetScale;

        if (maskImage != null)
        {
            maskImage.color = Color.Lerp(maskchoosewColor, maskUnchooseColor, distancePercent);
        }

        // Closes any open purchase window once this card stops being current.
        if (!isNow && infoWindows != null)
        {
            infoWindows.DestroyInfo();
        }

        if (tapToEnter != null)
        {
            if (data.isunlcok && isNow)
            {
                tapToEnter.enabled = true;
                tapToEnter.rectTransform.localScale = Vector3.one;
            }
            else
            {
                tapToEnter.enabled = false;
                // The hint's scale is zeroed as well as disabled.
                tapToEnter.rectTransform.localScale = Vector3.zero;
            }
        }

        // Runs each frame, so the buy-button states set in LoadData only last until the next
        // Update.
        FreashSceneChoose();

    }

    private void FreashSceneChoose()
    {
        // data stays null until LoadData has run.
        if (data == null)
        {
            return;
        }

        if (isNow)
        {
            outLine.gameObject.SetActive(true);
        }
        else
        {
            outLine.gameObject.SetActive(false);
        }
        if (isNow && !data.isunlcok)
        {
            buyButton.SetActive(true);
            buyButton2.SetActive(true);
        }
        else
        {
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (isNow)
        {
            if (data.isunlcok)
            {
                if (clickToEnterOnSceneButton)
                {
                    // The SceneSelect is found on the object named Canvas.
                    GameObject.Find("Canvas").GetComponent<SceneSelect>().OnNext();
                }
            }
            else
            {
                ShakeTwoUnlockButtons();
            }
        }
        else
        {
            CheckPagePosition();
        }

    }

    void CheckPagePosition()
    {
        PageSelect ps = FindObjectOfType<PageSelect>();
        // A card at exactly the zoom-in x leaves the page unchanged.
        if (currentRectTrasnsform.position.x > zoomInPosition.position.x)
        {
            ps.SetNowPage(ps.nowPage + 1);
        }
        if (currentRectTrasnsform.position.x < zoomInPosition.position.x)
        {
            ps.SetNowPage(ps.nowPage - 1);
        }
    }

    public void OnBuy()
    {
        if (isNow)
        {
            // The window is stored so Update can close it when this card loses focus.
            infoWindows = InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this MAP?", "BuyYes");
        }
        else
        {
            CheckPagePosition();
        }
    }

    public void OnBuyByRealMoney()
    {
        if (isNow)
        {
            Debug.Log(data.paykey);
            // Passes this component along with the scene's pay key.
            ZallalinSDK.Instance().BillItem(this, data.paykey);
        }
        else
        {
            CheckPagePosition();
        }
    }

    public override void BuySucceeded()
    {
        Debug.Log(" Buy Succeeded");

        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        MasterAudio.PlaySound("Buy");
        // The notification lets SceneSelect move its page to the newly current scene.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    void BuyYes()
    {
        // An equal balance is enough; 500 coins buying a 500-coin scene leaves 0.
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = data.Key;
            LoadData(data.Key);
            MasterAudio.PlaySound("Buy");
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
        }
        else
        {
            infoWindows = InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!\nDo you wanna buy some?", "GoShop");
        }
    }

    void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.popShopInMenu);
    }

    public void ShakeTwoUnlockButtons()
    {

        // Running tweens are killed and scales reset, so repeated clicks do not stack shakes. The
        // first button starts half a duration later, which staggers the two shakes.
        buyButton.transform.DOKill();
        buyButton2.transform.DOKill();
        buyButton.transform.localScale = Vector3.one;
        buyButton2.transform.localScale = Vector3.one;
        buyButton.transform.DOShakeScale(shakeDuration, shakeStrength, 10, 90).SetDelay(shakeDuration / 2);
        buyButton2.transform.DOShakeScale(shakeDuration, shakeStrength, 10, 90);
    }
}
