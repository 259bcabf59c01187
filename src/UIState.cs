/*
 * Keeps exactly one menu visible, plus the in-game UI while playing, by rebuilding visibility
 * every frame from two public fields: currentUI picks the menu and isPlaying adds playingUI. Other
 * code changes screens only by setting those fields. Start fills in any menu reference not set in
 * the inspector before the first Update uses them.
 */
using UnityEngine;

public class UIState : MonoBehaviour
{
    public enum GameUIState
    {
        MainMenu,
        LevelSelect,
        Options,
        Paused,
        LevelComplete
    }

    public bool isPlaying;
    public GameUIState currentUI;

    [SerializeField] GameObject mainMenu;
    [SerializeField] GameObject levelSelectMenu;
    [SerializeField] GameObject optionsMenu;
    [SerializeField] GameObject playingUI;
    [SerializeField] GameObject pauseMenu;
    [SerializeField] GameObject levelCompleteMenu;

    // Use this for initialization
    void Start()
    {
        // Runs before the first Update; a menu that is still unset after this makes Update throw
        // on every frame.
        FindMenus();
    }

    /// <summary>
    /// Keeps the menus set in the inspector and looks the others up by exact scene object name.
    /// GameObject.Find only returns active objects, so each of those must be active when Start runs.
    /// </summary>
    private void FindMenus()
    {
        //Find menus
        mainMenu = mainMenu ? mainMenu : GameObject.Find("UI_MainMenu");
        // Missing menus are only logged, and startup goes on.
        if (!mainMenu)
        {
            Debug.LogError("Main menu not found");
        }

        levelSelectMenu = levelSelectMenu ? levelSelectMenu : GameObject.Find("UI_LevelSelect");
        if (!levelSelectMenu)
        {
            Debug.LogError("levelSelectMenu not found");
        }

        optionsMenu = optionsMenu ? optionsMenu : GameObject.Find("UI_OptionsMenu");
        if (!optionsMenu)
        {
            Debug.LogError("optionsMenu not found");
        }

        playingUI = playingUI ? playingUI : GameObject.Find("UI_Playing");
        if (!playingUI)
        {
            Debug.LogError("playingUI not found");
        }

        pauseMenu = pauseMenu ? pauseMenu : GameObject.Find("UI_PauseMenu");
        if (!pauseMenu)
        {
            Debug.LogError("pauseMenu not found");
        }

        levelCompleteMenu = levelCompleteMenu ? levelCompleteMenu : GameObject.Find("UI_LevelComplete");
        if (!levelCompleteMenu)
        {
            Debug.LogError("levelCompleteMenu not found");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Hiding everything first means any visibility set elsewhere is overwritten each frame;
        // only isPlaying and currentUI decide what shows.
        DeactivateAllMenus();

        // playingUI can show alongside a menu; with isPlaying true and Paused selected, both the
        // pause menu and playingUI are visible.
        if(isPlaying)
        {
            playingUI.SetActive(true);
        }

        switch(currentUI)
        {
            case (GameUIState.MainMenu):
                mainMenu.SetActive(true);
                break;
            case (GameUIState.LevelSelect):
                levelSelectMenu.SetActive(true);
                break;
            case (GameUIState.Options):
                optionsMenu.SetActive(true);
                break;
            case (GameUIState.Paused):
                pauseMenu.SetActive(true);
                break;
            case (GameUIState.LevelComplete):
                levelCompleteMenu.SetActive(true);
                break;
            default:
                // All five enum values have cases, so this only catches values cast from outside
                // the enum.
                break;
        }
    }

    /// <summary>
    /// Must cover every menu reference; one left out here would stay visible once shown.
    /// </summary>
    private void DeactivateAllMenus()
    {
        mainMenu.SetActive(false);
        levelSelectMenu.SetActive(false);
        optionsMenu.SetActive(false);
        playingUI.SetActive(false);
        pauseMenu.SetActive(false);
        levelCompleteMenu.SetActive(false);
    }
}
