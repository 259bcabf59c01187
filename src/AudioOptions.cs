/*
 * Stores linear music and effects volumes set by slider callbacks, and every frame pushes them to
 * the mixer's exposed parameters as decibels.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioOptions : MonoBehaviour
{
    public AudioMixer masterMixer;
    public float musicVolume = 1.0f;
    public float sfxVolume = 1.0f;

    OptionsMenu optionsMenu;

    void Start()
    {
        optionsMenu = FindObjectOfType<OptionsMenu>();
    }

    void Update()
    {
        if (!optionsMenu)
        {
            optionsMenu = FindObjectOfType<OptionsMenu>();
        }
        // Log10 times 20 converts a linear value to decibels: 1.0 gives 0 dB and 0.5 gives about
        // -6 dB.
        masterMixer.SetFloat("musicVolume", Mathf.Log10(musicVolume) * 20);
        masterMixer.SetFloat("sfxVolume", Mathf.Log10(sfxVolume) * 20);
    }

    public void SetMusicVolume(float sliderValue)
    {
        musicVolume = sliderValue;
    }

    public void SetSFXVolume(float sliderValue)
    {
        sfxVolume = sliderValue;
    }
   
}
