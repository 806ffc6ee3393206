/*
 * Links the music and sound toggles to MasterAudio's persistent volumes. OnSound and OnMusic write
 * full or zero volume and show or hide the matching icon, if one is set.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SoundSetting : MonoBehaviour
{
    public Toggle music;
    public Toggle sound;
    public Image musicImg;
    public Image soundImg;
    private void Start()
    {
        // Toggles are only switched off here; with a nonzero volume they keep their scene state.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;

        }

        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
    }
    public void OnSound()
    {
        if (sound.isOn)
        {
            if (soundImg) soundImg.enabled = true;
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            if (soundImg) soundImg.enabled = false;
            PersistentAudioSettings.MixerVolume = 0;

        }
    }
    public void OnMusic()
    {
        if (music.isOn)
        {
            if (musicImg) musicImg.enabled = true;
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            if (musicImg) musicImg.enabled = false;
            PersistentAudioSettings.MusicVolume = 0;

        }
    }
}
