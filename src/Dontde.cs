/*
 * Keeps its object alive across scene loads and offers an editor menu action that deletes every
 * object named Tree.
 */
using UnityEngine;

public class Dontde : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    [ContextMenu("DestroyTrees")]
    private void DestroyTrees()
    {
        while (GameObject.Find("Tree") != null)
        {
            DestroyImmediate(GameObject.Find("Tree"));
        }
    }
}
