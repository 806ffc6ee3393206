/*
 * Replaces a placeholder scene object with a random variant of the current skin. The variant table
 * comes from a prefab loaded from Resources at Skin/ plus type, and SceneChanger.index picks the
 * row.
 */
using UnityEngine;
[System.Serializable]
public class ItemSkinMember
{
    public string skinName;
    public GameObject[] skinList;
    public float density = 1f;
    public GameObject GetNewItem()
    {
        return skinList[Random.Range(0, skinList.Length)];
    }
}
/// <summary>
/// 道平上装饰品物品换色彩类
/// </summary>
public class ItemSkin : MonoBehaviour
{

    public static ItemSkin loadSkinItem;
    public ItemSkinMember[] skinList;
    public string type = "Tree";

    // Use this for initialization
    void Start ()
    {
        if (Application.loadedLevelName == "Garage")
        {
            ChangeSkin(SceneChanger.index);
        }
    }

    public void ChangeSkin(int index)
    {
        loadSkinItem = Resources.Load<GameObject>("Skin/"+type).GetComponent<ItemSkin>();
        // density is the keep chance. With density 0.7, a roll above 0.7 removes the placeholder
        // without a replacement, about 30% of the time.
        if (Random.Range(0f,1f) > loadSkinItem.skinList[index].density)
        {
            Destroy(this.gameObject);
            return;
        }
        GameObject newItem = (GameObject)Instantiate(loadSkinItem.skinList[index].GetNewItem(), this.transform.position, this.transform.rotation);
        newItem.transform.parent = this.transform.parent;
        newItem.transform.localScale = this.transform.localScale;
        Destroy(this.gameObject);
    }
}
