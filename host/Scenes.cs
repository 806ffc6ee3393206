// The host's scenes: each builder makes the objects that the scripts of that scene find by name, bind or are bound to,
// as the Unity scene files would; prefabs (assets) are registered for Resources.Load. Art is blank.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        foreach (var s in new (string name, Action build)[] { ("Cover", () => Cover()), ("Help", () => Help()), ("SceneSelect", () => SceneSelect()),
            ("Loading", () => Loading()), ("Garage", () => Garage()), ("LevelSelect", LevelSelect), ("Level", () => Level()) })
            SceneManager.AddBuilder(s.name, () => { s.build(); Tools(s.name); });
        Engine.Deferred(() => { ServiceAssets(); SelectAssets(); GarageAssets(); LevelAssets(); ToolAssets(); });
    }

    // Each area of the game writes its builders in its own file for now (merged here later).
    static partial void Cover();
    static partial void Help();
    static partial void SceneSelect();
    static partial void Loading();
    static partial void Garage();
    static partial void Level();
    static partial void LevelProps(Transform root, GameObject bus, CarParkUICtrl ui);
    static partial void Tools(string scene);
    static partial void ServiceAssets();
    static partial void SelectAssets();
    static partial void GarageAssets();
    static partial void LevelAssets();
    static partial void ToolAssets();

    static void LevelSelect() => Go("LevelListMaker", null, typeof(LevelListMaker));

    // Helpers: an object (under a parent, with components), a component on a new object, a Text, a UITween.
    static GameObject Go(string name, Transform parent = null, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }
    static T Add<T>(string name, Transform parent = null) where T : Component => Go(name, parent, typeof(T)).GetComponent<T>();
    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }
    static UITween Tween(string tweenName, Transform parent, Vector2 show, Vector2 hide, string name = null)
    {
        UITween t = Go(name ?? tweenName, parent, typeof(RectTransform), typeof(UITween)).GetComponent<UITween>();
        t.tweenName = tweenName;
        t.showPosition = show;
        t.hidePosition = hide;
        t.duration = 0.5f;
        ((RectTransform)t.transform).anchoredPosition = hide;
        return t;
    }
}
