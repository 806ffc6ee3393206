/*
 * Saves the chosen control mode under the CtrlType preference and shows only that choice's marker
 * object. The three Choose methods set index 0, 1 or 2, save it and refresh the markers.
 */
using UnityEngine;

/// <summary>
/// 主菜单控制模式
/// </summary>
public class CtrlChoose : MonoBehaviour
{
    public GameObject[] yess;

    public int nowChoose = 0;
    // Use this for initialization
	void Start ()
	{
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
	    Freash();
    }

    void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // yess must hold at least nowChoose + 1 entries.
        yess[nowChoose].SetActive(true);
    }
    public void Choose1()
    {
        nowChoose = 0;
        PlayerPrefs.SetInt("CtrlType",nowChoose);
        Freash();
    }
    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
}
