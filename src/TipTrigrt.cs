/*
 * On level 1, the first collider to enter spawns the Resources prefab named by tip and destroys
 * this trigger, so the tip appears once.
 */
using UnityEngine;

public class TipTrigrt : MonoBehaviour {
    public string tip;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            Instantiate(Resources.Load(tip));
            Destroy(gameObject);
        }
    }
}
