/*
 * Handles main-menu buttons: most open a panel held by MainMenuUIState, while PlayGame shows the
 * loading screen, sets a hint and starts a countdown that Update runs down before loading build
 * index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    // Wait until load to start game
    bool isLoading;
    float maxLoadTime;
    float loadingTimeRemaining;
    public Text loadingScreenHintText;

    private void Start()
    {
        // Make sure time is running in the menu
        Time.timeScale = 1;
    }

    private void Update()
    {
        if (isLoading)
        {
            loadingTimeRemaining -= Time.deltaTime;
            // The flag is cleared before LoadScene, so the scene load is requested only once.
            if(loadingTimeRemaining < 0.0f)
            {
                isLoading = false;
                SceneManager.LoadScene(1);
            }
        }
    }

    public void PlayGame()
    {
        // The loading screen belongs to MainMenuUIState, so it is looked up when the button is
        // pressed.
        FindObjectOfType<MainMenuUIState>().loadingScreen.SetActive(true);
        loadingTimeRemaining = maxLoadTime;
        isLoading = true;
        loadingScreenHintText.text = "Opossum carry their babies on their backs.";
    }
    public void LevelSelect()
    {
        FindObjectOfType<MainMenuUIState>().levelSelectMenu.SetActive(true);
    }
    public void Options()
    {
        FindObjectOfType<MainMenuUIState>().optionsMenu.SetActive(true);
    }
    public void Credits()
    {
        FindObjectOfType<MainMenuUIState>().creditsMenu.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

}
