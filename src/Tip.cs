using DG.Tweening;
using UnityEngine;

public class Tip : MonoBehaviour
{

    public bool readOver;
    // Use this for initialization
    void Start()
    {
        // Clicks are ignored for the first second; TimeManager.scale stays 0 until dismissal.
        DOVirtual.DelayedCall(1,ReadOver);
        TimeManager.scale = 0;
    }
    void ReadOver()
    {
        readOver = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (readOver && Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject);
            TimeManager.scale = 1;
        }
    }
}
