/*
 * Editor-side setup for a shop page. GetCashButtons collects the child purchase buttons in
 * hierarchy order. FillInfos copies each button's key, price and coin amounts from parallel lists
 * by index, and shows the temporary-price label only on the last tempPriceCount buttons. Back
 * returns to the previous scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
public class Shop : MonoBehaviour
{    
    /// <summary>
    /// 商品列表
    /// </summary>
    public List<BuyCashButton> cashButtons = new List<BuyCashButton>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<int> itemsAddCoinCount = new List<int>();
    public List<int> itemsTempAddCoinCount = new List<int>();
    public List<float> itemsTempPurchasePrice = new List<float>();
    public int tempPriceCount = 3;

    // Use this for initialization
    void Start () {
	
	}
    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(this.gameObject.GetComponentsInChildren<BuyCashButton>());
        // Sorting by sibling index makes list position i match the i-th child button, which is how
        // FillInfos pairs buttons with list entries.
        cashButtons.Sort((a, b) => { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); });
    }
    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Each of the five item lists needs at least as many entries as cashButtons.
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].key = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].AddCoin= itemsAddCoinCount[i];
            cashButtons[i].tempAddCoin= itemsTempAddCoinCount[i];
            cashButtons[i].tempPrice = itemsTempPurchasePrice[i];
            cashButtons[i].FillInfo();
            if (cashButtons[i].tempPriceText != null)
            { 
                    // With 6 buttons and tempPriceCount 3, buttons 0 to 2 hide the label and
                    // buttons 3 to 5 show it.
                    if (i < cashButtons.Count - tempPriceCount)
                    {
                        cashButtons[i].tempPriceText.gameObject.SetActive(false);
                    }
                    else
                    {
                        cashButtons[i].tempPriceText.gameObject.SetActive(true);
                    }           
            }
        }
    }

    public void Back()
    {        
        // Returning to the garage goes through the Loading scene; any other scene uses a 2-second
        // scene change.
        if (ChangeScene.lastSceneName == "Garage")
        {
            Loading.LoadScene(ChangeScene.lastSceneName,"Loading");
        }
        else
        {
            ChangeScene.StartChange(ChangeScene.lastSceneName,2f);
        }
    }
    private void OnBuy1()
    {
    }    
    private void OnBuy2()
    {
    }    
    private void OnBuy3()
    {
    }    
    private void OnBuy4()
    {
    }    
    private void OnBuy5()
    {
    }    
    private void OnBuy6()
    {
    }
}
