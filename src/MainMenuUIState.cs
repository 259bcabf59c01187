using UnityEngine;

/// <summary>
/// Sets which main menu panels are showing when scene 0 starts.
/// </summary>
public class MainMenuUIState : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject levelSelectMenu;
    public GameObject optionsMenu;
    public GameObject creditsMenu;

    public GameObject dradaNorSplash, guildhallSplash;
    public GameObject loadingScreen;

    private void Start()
    {
        // If the game is restarted because of a level change, check if we should go straight to the level select
        SetUIStateOnLoad stateOnLoad = FindObjectOfType<SetUIStateOnLoad>();
        if (stateOnLoad.shouldLoadLevelSelect)
        {
            levelSelectMenu.SetActive(true);
            // Cleared in both branches so a later ordinary load opens the normal menu.
            stateOnLoad.shouldLoadLevelSelect = false;
        }else
        {
            levelSelectMenu.SetActive(false);
            stateOnLoad.shouldLoadLevelSelect = false;
        }
        // Same as above but with credits
        if (stateOnLoad.shouldLoadCredits)
        {
            creditsMenu.SetActive(true);
            stateOnLoad.shouldLoadCredits = false;
        }else
        {
            creditsMenu.SetActive(false);
            stateOnLoad.shouldLoadCredits = false;
        }
        

        optionsMenu.SetActive(false);
        dradaNorSplash.SetActive(false);
        guildhallSplash.SetActive(false);

        loadingScreen.SetActive(false);
    }
}
