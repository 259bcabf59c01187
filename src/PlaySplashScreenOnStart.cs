using UnityEngine;

/// <summary>
/// Plays the two splash screens one after the other, each for its timer, when the menu opens.
/// </summary>
public class PlaySplashScreenOnStart : MonoBehaviour
{
    public float dradaNorSplashSecRemaining = 2.5f;
    public float guildhallSplashSecRemaining = 2.5f;

    /// <summary>
    /// Taken from MainMenuUIState, which also turns both splashes off in its own Start.
    /// </summary>
    GameObject solreLinSplash, guildhallSplash;

    public bool hasPlayedDradaNorSplash;
    public bool hasPlayedGuildhallSplash;

    public bool isPlayingDradaNorSplash;
    public bool isPlayingGuildhallSplash;

    MainMenuUIState mainMenu;

    void Start()
    {
        // if we havent played it, I need to start it
        if (!hasPlayedDradaNorSplash)
        {
            isPlayingDradaNorSplash = true;
        }

        UpdateSplashObjects();
        mainMenu = FindObjectOfType<MainMenuUIState>();
    }

    // Called to update values
    void Update()
    {
        UpdateSplashObjects();

        // Nothing plays until both splash objects have been found.
        if (guildhallSplash && solreLinSplash)
        {
            if (isPlayingDradaNorSplash)
            {
                solreLinSplash.SetActive(true);
                dradaNorSplashSecRemaining -= Time.deltaTime;

                if (dradaNorSplashSecRemaining < 0.0f)
                {
                    solreLinSplash.SetActive(false);
                    isPlayingDradaNorSplash = false;
                    hasPlayedDradaNorSplash = true;
                    // Hands over to the second splash on the same frame the first one ends.
                    isPlayingGuildhallSplash = true;
                }
            }

            if (isPlayingGuildhallSplash)
            {
                // Start up the next one
                guildhallSplash.SetActive(true);

                // Reduce time remaining
                guildhallSplashSecRemaining -= Time.deltaTime;
                if (guildhallSplashSecRemaining < 0.0f)
                {
                    guildhallSplash.SetActive(false);
                    isPlayingGuildhallSplash = false;
                    hasPlayedGuildhallSplash = true;
                }
            }

        }
    }

    public bool HasPlayed()
    {
        // True only after both splashes have finished.
        return (hasPlayedGuildhallSplash && hasPlayedDradaNorSplash);
    }
    public void Play()
    {
        // Play it as you desire, if not already played.
        if (!hasPlayedDradaNorSplash)
        {
            isPlayingDradaNorSplash = true;
        }
    }

    /// <summary>
    /// Fills in missing references each frame, and keeps both splashes hidden once the first has
    /// played.
    /// </summary>
    void UpdateSplashObjects()
    {
        // Try to find main menu if needed
        if (!mainMenu)
        {
            mainMenu = FindObjectOfType<MainMenuUIState>();
        }

        // If found, check if our other slashes are null too, and assign them if possible
        if (mainMenu)
        {
            if (!solreLinSplash)
            {
                solreLinSplash = mainMenu.dradaNorSplash;
            }
            if (!guildhallSplash)
            {
                guildhallSplash = mainMenu.guildhallSplash;
            }
            // Hide splash screens already played on refresh
            if (hasPlayedDradaNorSplash)
            {
                // The second splash stays on only while it is playing.
                solreLinSplash.SetActive(false);
                guildhallSplash.SetActive(isPlayingGuildhallSplash);
            }
        }
    }
}
