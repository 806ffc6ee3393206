/*
 * Rebuilds the item buttons under content from a data list, giving each button its item and the
 * shared noticeName.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour
{
    public GameObject itemPrefab;
    public Transform content;
    public string noticeName;
    public List<GameObject> list = new List<GameObject>();

    public void CreatList(List<GDEItemData> items)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            GameObject g = Instantiate(itemPrefab);
            g.name = items[i].Key;
            g.transform.SetParent(content, false);
            ItemBuyButton button = g.GetComponent<ItemBuyButton>();
            // The button keeps the same GDEItemData object, so isSelected changes show in the
            // caller's list too.
            button.data = items[i];
            button.noticeName = noticeName;
            list.Add(g);
        }
    }
}
