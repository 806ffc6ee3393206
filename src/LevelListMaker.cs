/*
 * Creates a numbered button for each level from 1 to levelCount. A press stores that level in the
 * user data and loads the Level scene through the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelListMaker : MonoBehaviour
{
    public GameObject itemPrefab;
    public Transform content;
    public int levelCount;

    void Start()
    {
        for (int i = 1; i <= levelCount; i++)
        {
            // A copy made per iteration; capturing i itself would give every listener the value
            // levelCount + 1.
            int level = i;
            GameObject g = Instantiate(itemPrefab);
            g.name = "Level" + level;
            g.transform.SetParent(content, false);
            g.GetComponentInChildren<Text>().text = "" + level;
            g.GetComponent<Button>().onClick.AddListener(() => ChooseLevel(level));
        }
    }

    void ChooseLevel(int level)
    {
        Main.Sington().GetUserData().nowlevel = level;
        Loading.LoadScene("Level", "Loading");
    }
}
