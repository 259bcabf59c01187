using UnityEngine;

/*
    This script automatically updates the UI state according to the value of
    shouldLoadLevelSelect upon loading the scene.
*/
public class SetUIStateOnLoad : MonoBehaviour
{
    /// <summary>
    /// Set before loading scene 0 so the main menu opens on level select or credits;
    /// MainMenuUIState clears both flags.
    /// </summary>
    public bool shouldLoadLevelSelect = false;
    public bool shouldLoadCredits = false;
}
