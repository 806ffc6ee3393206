/*
 * Opens a fixed web page when a pointer is released over this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TwitterButton : MonoBehaviour, IPointerUpHandler
{
    #region Implementation of IPointerUpHandler

    public void OnPointerUp(PointerEventData eventData)
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    #endregion
}
