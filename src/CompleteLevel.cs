using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the level-complete or game-complete screen once Dumpster.levelComplete is set, and loads
/// scenes after a short loading screen.
/// </summary>
public class CompleteLevel : MonoBehaviour
{
    public GameObject PauseButton;
    public GameObject PauseMenu;
    public GameObject HideButton;
    public GameObject LevelCompleteScreen;
    public GameObject loadingScreen;
    public GameObject gameCompleteScreen;

    /// <summary>
    /// Build index of the scene waiting to load, or -1 when nothing is pending; Update only counts
    /// down while it is above 0.
    /// </summary>
    int pendingLevel = -1;
    float loadingTimeRemaining;
    /// <summary>
    /// Seconds the loading screen stays up before the next scene loads, so the hint can be read.
    /// </summary>
    float maxLoadTime = 1.5f;

    public Text loadingScreenHintText;

    public GameObject Text;

    public static bool levelRestarting;

    // Start is called before the first frame update
    void Start()
    {
        // Static, so it keeps its value across scene loads; the menu buttons set it to true just
        // before reloading.
        levelRestarting = false;
        // Pause may have left timeScale at 0, and the timed loading countdown depends on
        // Time.deltaTime.
        Time.timeScale = 1;
        // Verify components are here
        if(PauseButton == null)
        {
            Debug.Log("ADD PAUSE BUTTON TO LEVEL COMPLETE SCRIPT");
        }
        if (PauseMenu == null)
        {
            Debug.Log("ADD PAUSE MENU TO LEVEL COMPLETE SCRIPT");
        }
        if (HideButton == null)
        {
            Debug.Log("ADD HIDE BUTTON TO LEVEL COMPLETE SCRIPT");
        }
        if (LevelCompleteScreen == null)
        {
            Debug.Log("ADD LEVEL COMPLETE SCREEN TO LEVEL COMPLETE SCRIPT");
        }

        // Disable the screens
        LevelCompleteScreen.SetActive(false);
        loadingScreen.SetActive(false);

    }

    private void Update()
    {
        if (pendingLevel > 0)
        {
            loadingTimeRemaining -= Time.deltaTime;
            if (loadingTimeRemaining < 0.0f)
            {
                // Copied before the reset because pendingLevel becomes -1, which stops the
                // countdown from loading the scene again next frame.
                int levelToLoad = pendingLevel;
                pendingLevel = -1;
                SceneManager.LoadScene(levelToLoad);
            }

            // On the frame the scene loads, pendingLevel is already -1, so no hint is written;
            // otherwise the hint is picked from the target build index, e.g. index 2 when leaving
            // scene 1.
            switch (pendingLevel)
            {
                case 1:
                    loadingScreenHintText.text = "Opossum carry their babies on their backs!";
                    break;
                case 2:
                    loadingScreenHintText.text = "Opossum are great climbers!";
                    break;
                case 3:
                    loadingScreenHintText.text = "This opossum is named Penny.";
                    break;
            }
        }

        if (Dumpster.levelComplete == true)
        {
            // Turn off the Pause Button
            PauseMenu.SetActive(false);
            PauseButton.SetActive(false);
            HideButton.SetActive(false);
            // Build index 3 is treated as the last level, so it gets the game-complete screen
            // instead of the level-complete screen.
            if (SceneManager.GetActiveScene().buildIndex != 3)
            {
                // Turn on the Level Complete Screen
                LevelCompleteScreen.SetActive(true);
                gameCompleteScreen.SetActive(false);
            }
            else
            {
                // Turn on the Game Complete Screen
                LevelCompleteScreen.SetActive(false);
                gameCompleteScreen.SetActive(true);
            }
        }
    }

    public void LoadNextLevel()
    {
        loadingScreen.SetActive(true);
        loadingTimeRemaining = maxLoadTime;
        // The next level is the next build index, e.g. 1 -> 2; the scene itself loads in Update
        // after maxLoadTime.
        pendingLevel = SceneManager.GetActiveScene().buildIndex + 1;
    }

    public void MainMenu()
    {
        loadingScreen.SetActive(true);
        levelRestarting = true;
        // Reset so the reloaded scene does not start paused.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void LevelSelect()
    {
        loadingScreen.SetActive(true);
        levelRestarting = true;
        Time.timeScale = 1;
        // The SetUIStateOnLoad object has to outlive the scene load for this flag to reach scene
        // 0, where MainMenuUIState reads it and clears it.
        FindObjectOfType<SetUIStateOnLoad>().shouldLoadLevelSelect = true;
        SceneManager.LoadScene(0);
    }

    public void Credits()
    {
        FindObjectOfType<SetUIStateOnLoad>().shouldLoadCredits = true;
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        Debug.Log("Quitting Game");
        Application.Quit();
    }

    public void RestartLevel()
    {
        loadingScreen.SetActive(true);
        levelRestarting = true;
        Time.timeScale = 1;
        // Reloads by name, so all level state in the scene starts over.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
