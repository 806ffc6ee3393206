/*
 * One item button. A click sets the isItemBurronClick pref to 1 and posts noticeName plus
 * Selected. freshSelected dims the button to half grey unless its data is selected, and posts the
 * bare noticeName only when it is.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class ItemBuyButton : MonoBehaviour
{
    public GDEItemData data;
    public string noticeName;

    public void OnClick()
    {
        PlayerPrefs.SetInt("isItemBurronClick", 1);
        NotificationCenter.DefaultCenter.PostNotification(this, noticeName + "Selected");
    }

    public void freshSelected()
    {
        GetComponent<Image>().color = data.isSelected ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1);
        if (data.isSelected)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, noticeName);
        }
    }
}
