/*
 * Runs the title screen. It shows the cover tween and sets the sound and music toggles from the
 * persisted volumes. The toggle handlers then write volume 1 or 0 back. It opens and closes the
 * settings panel and loads the help and garage scenes.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class Cover : MonoBehaviour {
	public Toggle music;
	public Toggle sound;
	public string helpTweenName;
	bool isSettingOpen=false;

	void Start () {
		Main.Sington();
		UITween.ShowTween("Cover");
		// Only a zero volume turns a toggle off. Any other volume leaves the toggle as set in the
		// scene.
		if(PersistentAudioSettings.MixerVolume==0)
		{
			sound.isOn=false;
		}

		if(PersistentAudioSettings.MusicVolume==0)
		{
			music.isOn=false;
		}


	}

	public void OnSound(bool ison)
	{
		if(ison)
		{
			PersistentAudioSettings.MixerVolume=1;
		}
		else{
			PersistentAudioSettings.MixerVolume=0;
		}
	}

	public void OnMusic(bool ison)
	{
		if(ison)
		{
			PersistentAudioSettings.MusicVolume=1;
		}
		else{
			PersistentAudioSettings.MusicVolume=0;
		}
	}



	public void OnSetting()
	{
		// The flag lets one button both open and close the panel. OnCloseSetting clears it so the
		// next press opens the panel again.
		if(!isSettingOpen)
		{
			isSettingOpen=true;
			UITween.ShowTween("Setting");
		}else{
			isSettingOpen=false;
			UITween.HideTween("Setting");
		}
	}

	public void OnCloseSetting()
	{
		isSettingOpen=false;
		UITween.HideTween("Setting");
	}

	


	public void OnHelp()
	{
		ChangeScene.StartChange("Help",2f);
	}

	public void OnPlayer()
	{
		Loading.LoadScene("Garage","Loading");
	}
}
