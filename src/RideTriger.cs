/*
 * Handles getting into and out of a car. While something is inside the trigger, V fades the
 * screen, enables the car and posts RideCar. C works anywhere, disables the car and posts
 * UnRideCar. Both keys play the Ride sound.
 */
using UnityEngine;
using System.Collections;

public class RideTriger : MonoBehaviour
{
    public GameObject car;
    public bool havePeople = false;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, this.gameObject, "DoRide", 0);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride", 1, null, 0, null, false, false);
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, this.gameObject, "DoUnRide", 0);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride", 1, null, 0, null, false, false);
        }  
    }
    void DoUnRide()
    {
        Hashtable ht = new Hashtable();
        // Listeners receive this trigger under the RideCar key of the notification table, for both
        // riding and unriding.
        ht.Add("RideCar", this);
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = false;
        }
        
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", ht);
    }
    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable ht = new Hashtable();
        ht.Add("RideCar", this);
       
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", ht);
    }
    void OnTriggerEnter(Collider other)
    {
        // Any collider sets havePeople, not only the player, and any exit clears it.
        havePeople = true;
    }
    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
