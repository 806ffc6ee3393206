/*
 * Drives the scene-selection screen. Start loads each card with the SceneData keys, paired by
 * index. Every frame, Update marks the card at the clamped page as the only current card and greys
 * out and disables Next while that card is locked. FreashSceneChoose notifications move the page
 * to the user's current scene, and FreashInfo notifications show the sender card's info text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class SceneSelect : MonoBehaviour
{
    public LevelListMaker sceneCreator;
    public List<GameObject> list = new List<GameObject>();
    public PageSelect page;
    public Text info;
    public SceneButton nowScene;
    public Image nextButtonImage;
    public Button nextButton;
    // Use this for initialization
    void Start()
    {
        // Keys are paired with cards by position, so there must be at least as many keys as cards.
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        for (int i = 0; i < list.Count; i++)
        {
            list[i].GetComponent<SceneButton>().LoadData(keys[i]);
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
    }

    void FreashInfo(NotificationCenter.Notification note)
    {
        info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
    }

    void FreashSceneChoose()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComponent<SceneButton>().data != null && Main.Sington().GetUserData().nowScene == list[i].GetComponent<SceneButton>().data.Key)
            {
                page.nowPage = i;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Clears every flag before setting one, so after Update exactly one card is current.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].GetComponent<SceneButton>().isNow = false;
        }
        nowScene = list[page.GetClampNowPage].GetComponent<SceneButton>();
        if (nowScene.data.isunlcok)
        {
            nextButtonImage.color = Color.white;
            nextButton.enabled = true;
        }
        else
        {
            nextButtonImage.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            nextButton.enabled = false;
        }

        list[page.GetClampNowPage].GetComponent<SceneButton>().isNow = true;
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    public void OnNext()
    {
        if (nowScene.data.isunlcok)
        {
            // Only an unlocked scene becomes the user's scene before the garage loads.
            Main.Sington().GetUserData().nowScene = nowScene.data.Key;
        }
        else
        {
            // A locked card gets its own click, which shakes its buy buttons because it is
            // current.
            nowScene.OnClick();
            return;
        }

        Loading.LoadScene("Garage", "Loading");

    }




}
