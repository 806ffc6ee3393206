/*
 * Shows and saves a light on/off setting under the OpenLight preference. Init reads the saved
 * value and finds the two light objects by name, and Click flips and saves the value. Both then
 * apply the setting by toggling the lights and scaling the freash indicator's x to 1 or 0.
 */
using UnityEngine;

public class LightButton : MonoBehaviour {
    public Transform freash;
    public GameObject light;
    public GameObject light1;
    public bool isOpen = true;
    // Use this for initialization
	void Start ()
	{
	
	}
    public void Init()
    {
        if (PlayerPrefs.GetInt("OpenLight", 0) == 0)
        {
            isOpen = false;
        }
        else
        {
            isOpen = true;
        }
        light = GameObject.Find("JingDeng");
        light1 = GameObject.Find("JingDeng1");
        if (isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }
    /// <summary>
    /// Init must run first unless light and light1 are set in the inspector, because Open and Close
    /// use both of them.
    /// </summary>
    public void Click()
    {
        if (isOpen)
        {
            isOpen = false;
            PlayerPrefs.SetInt("OpenLight",0);
        }
        else
        {
            isOpen = true;
            PlayerPrefs.SetInt("OpenLight", 1);
        }
        if (isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }

    void Open()
    {
        freash.transform.localScale = new Vector3(1, 1, 1);
        Invoke("FreashImage", 0.2f);
        light.SetActive(true);
        light1.SetActive(true);
    }

    void FreashImage()
    {
    }
    void Close()
    {
        CancelInvoke("FreashImage");
        freash.transform.localScale = new Vector3(0, 1, 1);
        light.SetActive(false);
        light1.SetActive(false);
    }
}
