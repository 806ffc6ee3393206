/*
 * Shows its image white when chosen and half grey otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour
{
    public void SetChoosed(bool choosed)
    {
        GetComponent<Image>().color = choosed ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1);
    }
}
