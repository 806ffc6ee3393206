/*
 * Drives the Cover scene's menus through the Game harness: volume toggles saved through the audio
 * settings, the settings, help and exit panels, the saved control choice and the way to the
 * garage. Fresh PlayerPrefs hold no volume keys, so the toggles start on and change only when a
 * test writes a volume. The local Do returns the active scene name, so a scene change can be
 * checked right after the commands.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static Vector2 Pos(string name) => ((RectTransform)GameObject.Find(name).transform).anchoredPosition;
    static bool On(string toggle) => Game.Get<Toggle>(toggle).isOn;
    static string Do(params string[] commands)
    {
        Game.Do(commands);
        return Game.Scene;
    }

    [Fact]
    public void CoverOpensShownWithSavedVolumes()
    {
        Game.Open("Cover");
        // After 0.6 s the cover panel has slid in, and both toggles show on from unset volumes.
        Do("wait 0.6");
        Assert.Equal(Vector2.zero, Pos("CoverPanel"));
        Assert.True(On("MusicToggle") && On("SoundToggle"));
        // A saved music volume of 0 turns off only the music toggle on the next load.
        PersistentAudioSettings.MusicVolume = 0;
        Do("scene Cover");
        Assert.False(On("MusicToggle"));
        Assert.True(On("SoundToggle"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SoundAndMusicAreSavedAndShown()
    {
        Game.Open("Cover");
        // The cover sound toggle and the settings music toggle each write a volume of 0, and the
        // settings image for music hides.
        Do("toggle SoundToggle", "toggle SettingMusic");
        Assert.Equal(0, PersistentAudioSettings.MixerVolume);
        Assert.Equal(0, PersistentAudioSettings.MusicVolume);
        Assert.False(Game.Get<Image>("SettingMusicImg").enabled);
        Do("scene Cover");
        // Cover and settings toggles share the saved volumes, so after a reload all four are off.
        Assert.False(On("SoundToggle") || On("MusicToggle") || On("SettingSound") || On("SettingMusic"));
        Assert.False(Game.Get<Image>("SettingSoundImg").enabled);
        // Turning one toggle of each pair back on writes 1 and shows the settings sound image
        // again.
        Do("toggle SettingSound", "toggle MusicToggle");
        Assert.Equal(1, PersistentAudioSettings.MixerVolume);
        Assert.Equal(1, PersistentAudioSettings.MusicVolume);
        Assert.True(Game.Get<Image>("SettingSoundImg").enabled);
    }

    [Fact]
    public void SettingOpensAndClosesInTurn()
    {
        Game.Open("Cover");
        Vector2 shown = Vector2.zero, hidden = new Vector2(0, 800);
        // OnSetting flips the panel between shown and 800 units up; OnCloseSetting only hides it.
        foreach (var (method, at) in new[] { ("OnSetting", shown), ("OnSetting", hidden), ("OnSetting", shown), ("OnCloseSetting", hidden), ("OnSetting", shown) })
        {
            Do("click Cover " + method, "wait 0.6");
            Assert.Equal(at, Pos("SettingPanel"));
        }
    }

    [Fact]
    public void ControlChoiceIsSavedAndMarked()
    {
        Game.Open("Cover");
        bool[] Marks() => Game.Get<CtrlChoose>("CtrlChoose").yess.Select(y => y.activeSelf).ToArray();
        // With nothing saved, the first control is marked.
        Assert.Equal(new[] { true, false, false }, Marks());
        for (int i = 0; i < 3; i++)
        {
            // Choose N saves N-1 and marks only that choice; a reload keeps the last one saved, 2.
            Do("click CtrlChoose Choose" + (i + 1));
            Assert.Equal(i, PlayerPrefs.GetInt("CtrlType"));
            Assert.Equal(Enumerable.Range(0, 3).Select(j => j == i), Marks());
        }
        Do("scene Cover");
        Assert.Equal(new[] { false, false, true }, Marks());
    }

    [Fact]
    public void HelpGoesBackToCoverAndOnToTheMaps()
    {
        Game.Open("Cover");
        // Help loads after about a second and its panel slides in within another half second; Back
        // returns to Cover and Next moves to SceneSelect.
        Assert.Equal("Help", Do("click Cover OnHelp", "wait 1.1"));
        Do("wait 0.5");
        Assert.Equal(Vector2.zero, Pos("HelpPanel"));
        Assert.Equal("Cover", Do("click HelpCtrl OnBack", "wait 1.1"));
        Assert.Equal("SceneSelect", Do("click Cover OnHelp", "wait 1.1", "click HelpCtrl OnNext", "wait 1.1"));
    }

    [Fact]
    public void PlayGoesThroughLoadingToTheGarage()
    {
        Game.Open("Cover");
        // Play shows Loading at once and reaches the garage within 2.5 s.
        Assert.Equal("Loading", Do("click Cover OnPlayer"));
        Assert.Equal("Garage", Do("wait 2.5"));
    }

    [Fact]
    public void ExitDialogQuitsClosesOrShowsMoreGames()
    {
        // Each answer starts from a fresh Cover: only Yes quits and leaves the dialog in place, No
        // and ShowMoreGame close it, and only ShowMoreGame prints the more-games line.
        foreach (string answer in new[] { "Yes", "No", "ShowMoreGame" })
        {
            Game.Open("Cover");
            Do("click ExitGame " + answer);
            Assert.Equal(answer == "Yes", Application.hasQuit);
            Assert.Equal(answer != "Yes", GameObject.Find("ExitGame") == null);
            Assert.Equal(answer == "ShowMoreGame", Game.Printed.Contains("more games"));
        }
    }

    [Fact]
    public void SocialButtonsOpenTheirPages()
    {
        Game.Open("Cover");
        Do("click FaceBookButton OnPointerUp", "click TwitterButton OnPointerUp");
        Assert.Contains("open URL: https://www.facebook.com/", Game.Printed);
        Assert.Contains("open URL: https://twitter.com/", Game.Printed);
    }

    [Fact]
    public void DontdeSurvivesTheSceneChange()
    {
        Game.Open("Cover");
        // The object is found before the scene change and checked after it, showing it survives
        // the load.
        GameObject keep = GameObject.Find("Dontde");
        Assert.True(Do("scene Help") == "Help" && keep != null);
    }
}
