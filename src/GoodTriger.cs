/*
 * Counts objects named good inside this trigger, adding one on enter and subtracting one on exit,
 * and posts GoodChange after each change. At start the listed goods are unparented, because the
 * root transform has no parent, so they stop following this object.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour {
    public int totleGoods;
    public Transform[] goods;
    // Use this for initialization
	void Start ()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].parent = this.transform.root.parent;
        }
    }
	
	void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "good")
        {
            totleGoods--;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
  
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "good")
        {
            totleGoods++;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }
}
