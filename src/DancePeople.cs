/*
 * After its own ParkArea posts ParkComplete, it waits goInTime seconds, hides the people object,
 * sets peopleGoInOver and posts BusPeopleGoInOver. PlayTaxiAudio plays the Taxi sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class DancePeople : MonoBehaviour
{
    public Animator people;
    public ParkArea parkArea;
    public float goInTime = 1f;
    public bool peopleGoInOver;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
    }

    public void PlayTaxiAudio()
    {
        MasterAudio.PlaySound("Taxi");
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        // Every ParkArea posts under the same name, so only this object's own area counts.
        if (note.sender == parkArea)
        {
            Invoke("PeopleGoIn", goInTime);
        }
    }

    void PeopleGoIn()
    {
        people.gameObject.SetActive(false);
        peopleGoInOver = true;
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }
}
