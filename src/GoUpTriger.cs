/*
 * Lets the player get into and out of a car with the keyboard. While some collider is inside this
 * trigger, V fades, enables the car's VehicleController and posts "RideCar". C does the reverse at
 * any time and posts "UnRideCar". Both notifications carry this component under the key "RideCar".
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class GoUpTriger : MonoBehaviour {
	public GameObject car;
	/// <summary>
	/// Set by any collider entering and cleared by any collider leaving, with no filter on which
	/// object it is.
	/// </summary>
	public bool havePeople;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(havePeople && Input.GetKeyDown(KeyCode.V))
		{
			FadeEffect.DoFade(1,gameObject,"DoRide",0);
			MasterAudio.PlaySound("Ride");
		}
		
		// Unlike V, C is not gated on havePeople.
		if(Input.GetKeyDown(KeyCode.C))
		{
			FadeEffect.DoFade(1,gameObject,"DoUnRide",0);
			MasterAudio.PlaySound("Ride");
		}
	}

	void DoUnRide()
	{
		Hashtable Notiobj = new Hashtable ();
		Notiobj.Add ("RideCar", this);
		car.GetComponent<VehicleController>().isCanUse = false;
		NotificationCenter.DefaultCenter.PostNotification (this, "UnRideCar",Notiobj);
	}
	
	void DoRide()
	{
		car.GetComponent<VehicleController>().isCanUse = true;
		Hashtable Notiobj = new Hashtable ();
		Notiobj.Add ("RideCar", this);
		NotificationCenter.DefaultCenter.PostNotification (this, "RideCar",Notiobj);
	}

	void OnTriggerEnter(Collider other)
	{
		havePeople = true;
	}

	
	void OnTriggerExit(Collider other)
	{
		havePeople = false;
	}
}
