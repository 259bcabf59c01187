/*
 * Links the music and sound effect sliders to an AudioOptions component found in Start. It copies
 * the stored volumes onto the sliders every frame and passes slider changes back through its
 * setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
    public Slider musicSlider;

    public Slider sfxSlider;

    AudioOptions audioOptions;

    void Start()
    {
        audioOptions = GameObject.FindObjectOfType<AudioOptions>();
    }

    void Update()
    {
        // Refreshing every frame keeps the sliders in step with the stored volumes.
        musicSlider.value = audioOptions.musicVolume;
        sfxSlider.value = audioOptions.sfxVolume;
    }

    public void BackButton()
    {
        gameObject.SetActive(false);
    }

    public void SetMusicVolume()
    {
        if(audioOptions && sfxSlider)
        {
            audioOptions.SetMusicVolume(musicSlider.value);
        }
    }

    public void SetSFXVolume()
    {
        if (audioOptions && sfxSlider)
        {
            audioOptions.SetSFXVolume(sfxSlider.value);
        }
    }

}
