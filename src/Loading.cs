/*
 * Changes scene through a loading scene. LoadScene stores the target in a static field and opens
 * the loading scene, whose Loading component then either loads the target directly in Start or,
 * with isAsync, loads it asynchronously from its first Update, copying progress into value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    static string sceneName;
    public bool isAsync;
    public bool HasStart;
    public float value;
    AsyncOperation operation;

    public static void LoadScene(string scene, string loadingScene)
    {
        sceneName = scene;
        ChangeScene.lastSceneName = scene;
        SceneManager.LoadScene(loadingScene);
    }

    void Start()
    {
        if (!isAsync)
        {
            SceneManager.LoadScene(sceneName);
        }
    }

    void Update()
    {
        if (!isAsync)
        {
            return;
        }
        if (!HasStart)
        {
            operation = SceneManager.LoadSceneAsync(sceneName);
            HasStart = true;
        }
        value = operation.progress;
    }
}
