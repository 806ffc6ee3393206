using UnityEngine;

public class Dontde : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    [ContextMenu("fgfgd")]
    private void sas()
    {
        while (GameObject.Find("Tree") != null)
        {
            DestroyImmediate(GameObject.Find("Tree"));
        }
    }
}
