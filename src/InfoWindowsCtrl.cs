/*
 * A yes/no dialog. AddInfo instantiates the InfoWindows prefab from Resources, sets its text and
 * stores a target and a method name. Yes sends that message to the target and then, like No,
 * destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    public GameObject target;
    public string yesMethod;

    public static InfoWindowsCtrl AddInfo(GameObject target, string info, string yesMethod)
    {
        InfoWindowsCtrl window = Instantiate(Resources.Load<GameObject>("InfoWindows")).GetComponent<InfoWindowsCtrl>();
        window.infoText.text = info;
        window.target = target;
        window.yesMethod = yesMethod;
        return window;
    }

    public void Yes()
    {
        target.SendMessage(yesMethod);
        DestroyInfo();
    }

    public void No()
    {
        DestroyInfo();
    }

    public void DestroyInfo()
    {
        Destroy(gameObject);
    }
}
