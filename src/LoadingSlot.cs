/*
 * Feeds a loader's progress into an ImageSlot gauge initialised with max 1, so value maps straight
 * to the 0–1 fill; it shows zero during delayTime of an async load and before that load starts.
 */
using UnityEngine;

public class LoadingSlot : MonoBehaviour {

    public Loading targetLoading;
    public ImageSlot targetLot;
    public float delayTime = 1f;
    void Start()
    {
        targetLot.Init(1 , 1); 
    }

    void Update()
    {
        if (delayTime > 0 && targetLoading.isAsync)
        {
            delayTime -= Time.deltaTime;
            targetLot.FreshInfo(0);
        }
        else if (targetLoading.isAsync && !targetLoading.HasStart)
        {
            targetLot.FreshInfo(0);
        }
        else
        {
            targetLot.FreshInfo(targetLoading.value);
        }
    }
}
