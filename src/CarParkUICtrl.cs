/*
 * Drives the in-level HUD. Each frame it writes gameRule.time as minutes and seconds. It opens the
 * pause, win and fail panels through named UITween tweens and pauses, resumes or stops the
 * "police" sound group to match. FreashCtrl shows only the control layout stored in PlayerPrefs
 * "CtrlType". It runs at start and is registered by name with NotificationCenter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class CarParkUICtrl : MonoBehaviour {

	public CarParkGameRule gameRule;
	public Text gameTimeText;
	public Text goodText;
	public Text infoText;

	public GameObject pause;
	public GameObject win;
	public GameObject fail;

	public Text starBonue;
	public Text timeBonus;
	public Text totalBonus;

	public Text starInfo;
	public Text timeInfo;

	public GameObject blackmask;


	public bool isShowFail=false;

	public GameObject[] ctrls;

	public LightButton lightButton;

	public Text timeMultiText;

	// Use this for initialization
	void Start () {
		FreashCtrl();
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashCtrl");
		Destroy(blackmask,0.5f);
	}
	

	public void OpenPause()
	{
		MasterAudio.PauseSoundGroup("police");
		// Cancels a pending ClosePause delayed call, so a quick reopen is not deactivated by the
		// earlier close.
		DOTween.Kill("ClosePause",false);
		pause.SetActive(true);
		UITween.ShowTween("Pause");
	}

	public void FreashCtrl()
	{
		for (int i = 0; i < ctrls.Length; i++) {
			ctrls[i].SetActive(false);
		}
		// The stored index, default 0, must be below ctrls.Length.
		ctrls[PlayerPrefs.GetInt("CtrlType",0)].SetActive(true);
	}

	public void ClosePause()
	{
		MasterAudio.UnpauseSoundGroup("police");
		FreashCtrl();
		UITween.HideTween("Pause");
		// The one-second delay lets the hide tween play before the panel is deactivated. OpenPause
		// kills this call by its id.
		DOVirtual.DelayedCall(1,()=>{
			pause.SetActive(false);
		}).SetId("ClosePause");
	}

	public void OpenFail()
	{
		MasterAudio.StopAllOfSound("police");

		// The flag keeps repeated failure calls from restarting the panel tween. Nothing here
		// resets it.
		if(!isShowFail)
		{
			fail.SetActive(true);
			UITween.ShowTween("Fail");
			isShowFail=true;
		}
		
	}

	public void OpenWin()
	{
		MasterAudio.StopAllOfSound("police");

		win.SetActive(true);
		UITween.ShowTween("win");
	}

	public void SetWinInfo(int starB,int timeB,string starsinfoB,string timeinfoB,string timeMulti)
	{
		starBonue.text=""+starB;
		timeBonus.text=""+timeB;
		// For example, star 3 and time 120 show a total of 123.
		totalBonus.text=""+(starB+timeB);

		starInfo.text=starsinfoB;
		timeInfo.text=timeinfoB;
		timeMultiText.text=timeMulti;
	}

	void Update()
	{
		FreashTime();
	}

	public void ShowInfo(string info)
	{
		infoText.text=info;
		UITween.ShowTween("ShowInfo");
	}

	public void FreashGoodData(string info)
	{
		goodText.text=info;
	}

	void FreashTime()
	{
		
		// For example, 125.7 seconds gives m=2 and s=5, shown as "02:05".
		int m=(int)(gameRule.time/60);
		int s=(int)(gameRule.time-m*60);
		
		gameTimeText.text=m.ToString("00")+":"+s.ToString("00");
	}

}
