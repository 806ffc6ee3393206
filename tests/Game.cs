using System;
using System.IO;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens a scene as the host builds it, from fresh PlayerPrefs and game data, and runs the host's commands.
public static class Game
{
    public static StringWriter output;

    public static void Open(string scene)
    {
        // Engine, tweens, PlayerPrefs and game data are all reset before the scene loads, so its
        // scripts start from fresh state.
        Scenes.Register();
        Engine.Reset();
        DG.Tweening.DOTween.KillAll();
        PlayerPrefs.DeleteAll();
        GDEDataManager.Init("gde_data");
        // Billing starts unpaid; a test that needs purchases must opt in after Open.
        ZallalinSDK.Instance().SetPaidForTest(false);
        // Output is captured only from here on, so Printed holds just this test's prints.
        Console.SetOut(output = new StringWriter());
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // Runs the host's commands in turn; gives the last one's answer.
    public static string Do(params string[] commands)
    {
        // Stays empty when no commands are given.
        string answer = "";
        foreach (string c in commands) answer = Program.Run(c);
        return answer;
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static InfoWindowsCtrl Window => UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>();

    /// <summary>
    /// Throws NullReferenceException when no info window is open.
    /// </summary>
    public static void Yes() => Do("click " + Window.name + " Yes");

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Printed => output.ToString();
}
