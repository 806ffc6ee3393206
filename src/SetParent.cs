/*
 * Moves this object under targetParent in Awake or Start, as initInAwake selects; setting
 * transform.parent keeps the world position.
 */
using UnityEngine;

public class SetParent : MonoBehaviour {
    public bool initInAwake = false;
    public Transform targetParent;
	void Awake () {
        if (initInAwake)
        {
            Init();
        }
    }

    void Start()
    {
        if (!initInAwake)
        {
            Init();
        }
    }

    void Init()
    {
        transform.parent = targetParent;
    }
}
