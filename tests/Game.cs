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
        Scenes.Register();
        Engine.Reset();
        DG.Tweening.DOTween.KillAll();
        PlayerPrefs.DeleteAll();
        GDEDataManager.Init("gde_data");
        ZallalinSDK.Instance().SetPaidForTest(false);
        Console.SetOut(output = new StringWriter());
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static string Do(string command) => Program.Run(command);

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Printed => output.ToString();
}
