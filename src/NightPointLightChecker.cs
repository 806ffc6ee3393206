/*
 * Keeps a light off in daytime and on at night, reading the user data flag on Awake and again
 * whenever a CheckPointLight notification arrives; Reset takes the light from the same object.
 */
using UnityEngine;

public class NightPointLightChecker : MonoBehaviour {

    public Light targetLight;
    public void Reset()
    {
        targetLight = this.gameObject.GetComponent<Light>();
    }
    public void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckPointLight");
        CheckPointLight();
    }

	[ContextMenu("CheckPointLight")]
	void CheckPointLight()
	{
        if (targetLight != null)
        {
            if (Main.Sington().GetUserData().isDayTime)
            {
                targetLight.enabled = false;
            }
            else
            {
                targetLight.enabled = true;
            }
        }
	}

	void Start ()
	{
	
	}

	void Update ()
    {
	
	}
}
