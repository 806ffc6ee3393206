/*
 * One-off purchase offer. ClickBuy starts billing for key. On success the user's money grows by
 * AddCoin, the SDK's interstitial-close call runs if removeAd is set, and the offer object is
 * removed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SpecialOffer :  ZallalinComponent {

    public string key;
    public  int AddCoin;
    public bool  removeAd;
    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }
    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money+=AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
       

        Destroy(gameObject);
    }
}
