// Stand-in for the publisher's ads-and-billing SDK (Zallalin): nothing is paid unless a test says so.
using System;
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
	public virtual void BuySucceeded() { }
	public virtual void OnUnityVideoAdCompleted() { }
}

public class ZallalinSDK
{
	static ZallalinSDK instance = new ZallalinSDK();
	bool paid;
	public bool adsClosed;

	public static ZallalinSDK Instance() { return instance; }
	public void SetPaidForTest(bool paid) { this.paid = paid; }
	public void BillItem(ZallalinComponent component, string key)
	{
		Console.WriteLine("billing: " + key + (paid ? " paid" : " not paid"));
		if (paid) component.BuySucceeded();
	}
	public void CloseAdMobeInterstitialAllTheTime()
	{
		adsClosed = true;
		Console.WriteLine("ads: off");
	}
}
