/*
 * Checks shared services: the loading screen, the timed scene change, the info window that calls
 * back a method by name, the notification center and its observers, the ClearNullItem helper, game
 * data that persists across scenes, and the static UITween helpers that act on every tween of a
 * name. Probe records the calls it receives in got. BareProbe adds a parameterless Ping, which
 * shows which Ping overload a notification reaches.
 */
using System.Collections.Generic;
using System.Linq;
using ExtensityMethodLibrary;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Probe : MonoBehaviour
{
    public List<object> got = new List<object>();
    void Hit() => got.Add("hit");
    void Ping(NotificationCenter.Notification n) => got.Add(n);
}

public class BareProbe : Probe
{
    void Ping() => got.Add("bare");
}

public class ServicesTests
{
    /// <summary>
    /// Adds a RectTransform next to T, so UI components such as UITween have an anchored position
    /// to move.
    /// </summary>
    static T Make<T>(string name) where T : Component => new GameObject(name, typeof(RectTransform), typeof(T)).GetComponent<T>();

    [Fact]
    public void LoadingShowsTheProgressAndTipsThenOpensTheScene()
    {
        Game.Open("Cover");
        // The load passes through the Loading scene. Fill is 0 at 0.5 s and grows by at least 0.1
        // between samples 0.3 s apart without passing Loading's value. The tip changes before
        // Garage opens.
        Loading.LoadScene("Garage", "Loading");
        Game.Do("wait 0.5");
        Image fill = Game.Get<Image>("Fill");
        Text tip = Game.Get<Text>("Tip");
        string first = tip.text;
        Assert.Equal("Loading", Game.Scene);
        Assert.Equal(0, fill.fillAmount);
        Game.Do("wait 0.7");
        float a = fill.fillAmount;
        Game.Do("wait 0.3");
        Assert.InRange(a, 0.1f, fill.fillAmount - 0.1f);
        Assert.InRange(fill.fillAmount, 0.1f, Game.Get<Loading>("Loading").value);
        Assert.NotEqual(first, tip.text);
        Assert.Empty(Engine.errors);
        Game.Do("wait 1");
        Assert.Equal("Garage", Game.Scene);
    }

    [Fact]
    public void ChangeSceneOpensAfterHalfTheTimeAndRemembersTheLastScene()
    {
        Game.Open("Cover");
        // With a time of 1, the scene is still Cover at 0.44 s and is Help by 0.64 s, and
        // lastSceneName then holds Help.
        ChangeScene.StartChange("Help", 1f);
        Game.Do("wait 0.44");
        Assert.Equal("Cover", Game.Scene);
        Game.Do("wait 0.2");
        Assert.Equal("Help", Game.Scene);
        Assert.Equal("Help", ChangeScene.lastSceneName);
    }

    [Fact]
    public void InfoWindowAsksThenYesRunsTheMethodAndNoCloses()
    {
        Game.Open("Cover");
        Probe target = Make<Probe>("Target");
        // No goes first, so the count stays 0. Yes then calls Hit once. Either answer destroys the
        // window.
        foreach (string answer in new[] { "No", "Yes" })
        {
            InfoWindowsCtrl.AddInfo(target.gameObject, "Sure?", "Hit");
            Assert.Contains("Info: Sure?", Game.Do("show"));
            Game.Do("click InfoWindows(Clone) " + answer);
            Assert.Null(GameObject.Find("InfoWindows(Clone)"));
            Assert.Equal(answer == "Yes" ? 1 : 0, target.got.Count);
        }
    }

    [Fact]
    public void NotificationsReachLiveObserversAndClearNullItemDropsTheDead()
    {
        Game.Open("Cover");
        Probe full = Make<Probe>("Full"), bare = Make<BareProbe>("Bare"), gone = Make<Probe>("Gone");
        // gone is destroyed before the post, so it must get nothing and raise no error. full gets
        // a Notification whose sender is bare, while bare gets only its parameterless Ping.
        foreach (Probe p in new[] { full, bare, gone }) NotificationCenter.DefaultCenter.AddObserver(p, "Ping");
        Object.DestroyImmediate(gone.gameObject);
        NotificationCenter.DefaultCenter.PostNotification(bare, "Ping");
        Assert.Same(bare, ((NotificationCenter.Notification)Assert.Single(full.got)).sender);
        Assert.Equal(new object[] { "bare" }, bare.got);
        Assert.Empty(gone.got);
        Assert.Empty(Engine.errors);
        // The destroyed gone counts as null, so the list keeps full and bare in order.
        var list = new List<Probe> { full, gone, null, bare };
        ExtensityMethod.ClearNullItem(ref list);
        Assert.Equal(new[] { full, bare }, list);
    }

    [Fact]
    public void GameDataChangesAreSeenInTheNextScene()
    {
        Game.Open("Cover");
        // The car unlock and the 500-coin charge must still hold after moving to Help, which shows
        // 2000 - 500 = 1500.
        Main.Sington().GetGameDate().TryGetCustom("Car1", out GDECarData car);
        car.isunlcok = true;
        Main.Sington().GetUserData().money -= 500;
        Game.Do("scene Help");
        Main.Sington().GetGameDate().TryGetCustom("Car1", out GDECarData again);
        Assert.True(again.isunlcok);
        Assert.Contains("coins: 1500", Game.Do("show"));
    }

    [Fact]
    public void TweenHelpersActOnEveryTweenOfTheName()
    {
        Game.Open("Cover");
        UITween[] ts = { Make<UITween>("A"), Make<UITween>("B"), Make<UITween>("C") };
        // A and B share the name X, C uses Y, and all aim at x 100.
        foreach (UITween t in ts) { t.tweenName = t.name == "C" ? "Y" : "X"; t.showPosition = new Vector2(100, 0); }
        float[] Xs() => ts.Select(t => ((RectTransform)t.transform).anchoredPosition.x).ToArray();
        UITween.ShowTween("X");
        Game.Do("wait 0.1");
        Assert.True(UITween.GetIsTweening("X"));
        Assert.False(UITween.GetIsTweening("Y"));
        Game.Do("wait 0.5");
        Assert.False(UITween.GetIsTweening("X"));
        Assert.Equal(new[] { 100f, 100f, 0f }, Xs());
        // After 0.1 s of hiding, B is mid-way. SetTweenHide stops the tween and snaps X to 0 at
        // once, and nothing moves afterwards.
        UITween.HideTween("X");
        Game.Do("wait 0.1");
        Assert.InRange(Xs()[1], 1, 99);
        UITween.SetTweenHide("X");
        Assert.False(UITween.GetIsTweening("X"));
        Assert.Equal(new[] { 0f, 0f, 0f }, Xs());
        Game.Do("wait 0.5");
        Assert.Equal(new[] { 0f, 0f, 0f }, Xs());
    }
}
