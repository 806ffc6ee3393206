/*
 * Picks one of the candidate stop objects at random, renames it, moves it under the parent of the
 * hierarchy root and activates it, then calls DestroyObject on every other candidate. The
 * initInAwake flag decides whether this runs in Awake or Start.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class RandomStopPosition : MonoBehaviour
{
    public List<GameObject> stopPoints;
    public bool initInAwake = false;
    private void Awake()
    {
        if (initInAwake)
        {
            RandomStopPoint();
        }
    }
    // Use this for initialization
    public void Start()
    {
        if (!initInAwake)
        {
            RandomStopPoint();
        }
    }

    [ContextMenu("RandomStopPoint")]
    public void RandomStopPoint()
    {
        print("RandomStopPoint " + Time.time);
        // Null entries are cleared first so the random index can only land on a live object.
        ExtensityMethod.ClearNullItem<GameObject>(ref stopPoints);
        if (stopPoints.Count > 0)
        {
            // The integer overload of Range excludes its upper bound, so with three points the
            // index is 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, stopPoints.Count);
            GameObject target = stopPoints[index];

            target.name = "CarStartPoint";

            target.transform.parent = transform.root.parent;
            target.SetActive(true);

            // The chosen point is removed before the loop so it is not destroyed with the others.
            stopPoints.RemoveAt(index);

            for (int i = 0; i < stopPoints.Count; i++)
            {
                stopPoints[i].DestroyObject();
            }
        }

    }

}
