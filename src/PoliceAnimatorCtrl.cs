/*
 * Plays the Animator state named clipName when the object starts.
 */
using UnityEngine;

public class PoliceAnimatorCtrl : MonoBehaviour
{

    public string clipName;
    void Start ()
    {
        GetComponent<Animator>().Play(clipName);
	}
}
