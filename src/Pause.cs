/*
 * Pauses and resumes play by toggling the pause button and menu and setting Time.timeScale to 0 or
 * 1, with the static isPaused flag readable by other scripts. Leaving for the main menu or opening
 * options also sets the time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public static bool isPaused;

    public GameObject PauseButton;

    public GameObject PauseMenu;

    void Start(){
        isPaused = false;
        //Enable Pause button, disable Pause Menu
        PauseButton.SetActive(true);
        PauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void ResumeGame () { 
        isPaused = false;
        //Enable Pause button, disable Pause Menu
        PauseButton.SetActive(true);
        PauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void PauseGame () { 
        isPaused = true;
        //Disable Pause button, enable Pause Menu
        PauseButton.SetActive(false);
        PauseMenu.SetActive(true);
        Time.timeScale = 0;
    }

    public void MainMenu () { 
        UnityEngine.Debug.Log("Loading Menu");
        CompleteLevel.levelRestarting = true;
        // Time.timeScale carries across scene loads, so normal speed is restored before loading
        // scene 0 to keep the menu from staying frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void Options()
    {
        GameObject.FindObjectOfType<GameUIState>().optionsMenu.SetActive(true);
        // Freezes time while the options menu held by GameUIState is open.
        Time.timeScale = 0;
    }

    public void QuitGame () { 
        Application.Quit();
    }
}
