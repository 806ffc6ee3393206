/*
 * Reorders this object's children in the hierarchy by local z every frame. The children are
 * collected once, 0.1 s after start, and that list is the state shared between the two steps.
 */
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;

public class ChangeOrderByZ : MonoBehaviour
{
    public List<Transform> children = new List<Transform>();
	void Start ()
    {
        Invoke("GetChild", 0.1f);
    }

    [ContextMenu("GetChild")]
    private void GetChild()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            children.Add(transform.GetChild(i));
        }
    }

    void Update () {
        FreshSiblingIndex();
    }

    [ContextMenu("FreshSiblingIndex")]
    public void FreshSiblingIndex()
    {
        ExtensityMethod.ClearNullItem(ref children);
        // The arguments are swapped so the sort runs from highest to lowest z. A child at z 5 gets
        // index 0 and one at z 1 comes after it.
        children.Sort((a, b) =>{ return ComparentLocalPositionZ(b, a); });
        for (int i = 0; i < children.Count; i++)
        {
            children[i].SetSiblingIndex(i);
        }
    }

    public int ComparentLocalPositionZ(Transform a, Transform b)
    {
        if (a.localPosition.z < b.localPosition.z)
            return -1;
        if (a.localPosition.z > b.localPosition.z)
            return 1;
        return 0;
    }
}
