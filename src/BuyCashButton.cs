/*
 * A coin-pack shop entry. FillInfo fills the price, optional second price and coin labels,
 * ClickBuy hands itself and key to ZallalinSDK's BillItem, and BuySucceeded adds AddCoin to the
 * user's money.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : ZallalinComponent
{
    public string key;
    public float price;
    public int AddCoin;
    public int tempAddCoin;
    public float tempPrice;
    public Text tempPriceText;
    public Text priceText;
    public Text coinText;

    public void FillInfo()
    {
        priceText.text = "$ " + price;
        coinText.text = "" + AddCoin;
        if (tempPriceText != null)
        {
            tempPriceText.text = "$ " + tempPrice;
        }
    }

    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
    }
}
