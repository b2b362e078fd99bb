/*
 * Keeps sound effects and music at the volumes stored in SaveManager's state. Start copies the
 * saved volumes into the sliders and the music source, and gives each SoundsScript entry its own
 * AudioSource on this object. Update then reapplies both volumes every frame, so a slider change
 * is heard on the next frame. SoundsVolume and MusicVolume write the new value to the state and
 * save it at once.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public SoundsScript[] sounds;
    public float soundsVol;
    public Slider soundsSlider;
    public Slider musicSlider;
    public GameObject music;

    /// <summary>
    /// soundsVol is read back from the state so that the next Update scales every effect by it.
    /// </summary>
    public void SoundsVolume(float vol)
    {
        SaveManager.Instance.state.soundsVolume = vol;
        soundsVol = SaveManager.Instance.state.soundsVolume;
        SaveManager.Instance.Save();
    }
    /// <summary>
    /// Only the saved state changes here; Update copies it onto the music source.
    /// </summary>
    public void MusicVolume(float vol)
    {
        SaveManager.Instance.state.musicVolume = vol;
        SaveManager.Instance.Save();
    }
    /// <summary>
    /// Awake runs before Start, so the music object is already found when Start sets its volume.
    /// </summary>
    void Awake()
    {
        music = GameObject.Find("Audio Source");
    }
    void Start()
    {
        soundsVol = SaveManager.Instance.state.soundsVolume;
        soundsSlider.value = SaveManager.Instance.state.soundsVolume;

        music.GetComponent<AudioSource>().volume = SaveManager.Instance.state.musicVolume;
        musicSlider.value = SaveManager.Instance.state.musicVolume;


        // Each effect's volume is the global volume times its own, e.g. 0.5 × 0.8 = 0.4.
        foreach (SoundsScript s in sounds)
        {
           s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = soundsVol * s.volume;

            s.source.pitch = s.pitch;
        }

    }

    void Update()
    {
        foreach (SoundsScript s in sounds)
        {
            s.source.volume = soundsVol * s.volume;
            music.GetComponent<AudioSource>().volume = SaveManager.Instance.state.musicVolume;
        }
    }
    /// <summary>
    /// If no entry matches, Array.Find returns null and the next line throws; sources exist only
    /// after Start.
    /// </summary>
    public void Play(string name)
    {
        SoundsScript s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();

    }
}
