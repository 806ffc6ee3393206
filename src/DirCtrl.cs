/*
 * Switches a virtual touch axis button between +1 and -1 and highlights the matching image while
 * greying the other. Start selects the +1 state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class DirCtrl : MonoBehaviour {
    public AxisTouchButton button;
    public Image dButton;
    public Image rButton;
    // Use this for initialization
    void Start () {
        OnUp();
    }

    /// <summary>
    /// D
    /// </summary>
    public void OnUp()
    {        
        dButton.color = Color.white;
        // Half grey at full opacity marks the inactive option.
        rButton.color = new Color(0.5f, 0.5f, 0.5f,1);
        button.axisValue = 1f;
    }
    /// <summary>
    /// R
    /// </summary>
    public void OnDown()
    {
        button.axisValue = -1f;
        rButton.color = Color.white;
        dButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }
}
