/*
 * Opens a fixed web page in the system browser when a pointer is released over this object.
 */
using UnityEngine;

using UnityEngine.EventSystems; 

public class FaceBookButton : MonoBehaviour,IPointerUpHandler
{		
   
	public void OnPointerUp(PointerEventData eventData)  
    {   
		Application.OpenURL("https://www.facebook.com/ExampleStudioPage");
    } 
}
