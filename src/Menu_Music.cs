/*
 * Switches between menu music and end-game music depending on whether the credits panel is
 * showing. Opening credits changes to the end-game track only after the third level is marked
 * completed, and leaving credits restores the menu track. The two flags keep Play and Stop from
 * being called again every frame.
 */
using UnityEngine;

public class Menu_Music : MonoBehaviour
{
    public AudioSource menuMusic;
    public AudioSource gameOverMusic;

    private bool menuMusicPlaying = true;
    private bool creditsMusicPlaying = false;

    TotalProgressTracker totalProgress;
    MainMenuUIState menuUIState;

    private void Update()
    {
        // References are looked up each frame until found, so objects that appear after this
        // component still get picked up.
        if (!totalProgress)
        {
            totalProgress = FindObjectOfType<TotalProgressTracker>();
        }
        if (!menuMusic)
        {
            menuMusic = GameObject.Find("MainMenuMusic").GetComponent<AudioSource>();
        }
        if (!gameOverMusic)
        {
            gameOverMusic = GameObject.Find("End Game Sound").GetComponent<AudioSource>();
        }
        if (!menuUIState)
        {
            menuUIState = FindObjectOfType<MainMenuUIState>();
        }

        if (menuUIState.creditsMenu.activeInHierarchy)
        {
            // If the third level is not completed, opening credits leaves the menu music playing.
            if (!creditsMusicPlaying && totalProgress.hasCompletedLevel[2])
            {
                menuMusic.Stop();
                gameOverMusic.Play();

                creditsMusicPlaying = true;
                menuMusicPlaying = false;
            }
        }
        else
        {
            if (!menuMusicPlaying)
            {
                menuMusic.Play();
                gameOverMusic.Stop();
                creditsMusicPlaying = false;
                menuMusicPlaying = true;
            }
        }
    }
}
