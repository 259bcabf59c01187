/*
 * Hides the pause, options, level-complete and game-complete panels in Awake, so each scene starts
 * with them off while the HUD is left as set.
 */
using UnityEngine;

public class GameUIState : MonoBehaviour
{
    public GameObject HUD;
    public GameObject pauseMenu;
    public GameObject optionsMenu;
    public GameObject levelCompleteScreen;
    public GameObject gameCompleteScreen;

    private void Awake()
    {
        pauseMenu.SetActive(false);
        optionsMenu.SetActive(false);
        levelCompleteScreen.SetActive(false);
        gameCompleteScreen.SetActive(false);
    }
}
