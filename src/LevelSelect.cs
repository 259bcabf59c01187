/*
 * Drives the level select panel: each frame it unlocks buttons from the completion flags held by a
 * TotalProgressTracker found in Awake, and counts down any pending scene load. LoadLevel shows the
 * main menu's loading screen and arms the countdown. Update then loads the scene by build index
 * once the timer drops below zero, showing a hint for levels 1 to 3 while it waits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    TotalProgressTracker progress;

    public Button level1;

    public Button level2;

    public Button level3;

    /// <summary>
    /// Build index of the scene waiting to load; -1 means none, and Update only counts down while
    /// it is above zero.
    /// </summary>
    int pendingLevel = -1;

    float maxLoadTime;

    float loadingTimeRemaining;

    public Text loadingScreenHintText;

    private void Awake() 
    {
        progress = GameObject.FindObjectOfType<TotalProgressTracker>();
    }

    // Update is called once per frame
    void Update()
    {
        //check to see if the level needs to be loaded after a delay
        if (pendingLevel > 0)
        {
            loadingTimeRemaining -= Time.deltaTime;
            if (loadingTimeRemaining < 0)
            {
                // Clearing the pending index before loading means the load is requested once
                // rather than again on later frames.
                int levelToLoad = pendingLevel;
                pendingLevel = -1;
                SceneManager.LoadScene(levelToLoad);
            }

            if (pendingLevel == 1)
                loadingScreenHintText.text = "Opossum carry their babies on their backs!";
            if (pendingLevel == 2)
                loadingScreenHintText.text = "Opossum are great climbers!";
            if (pendingLevel == 3)
                loadingScreenHintText.text = "This opossum is named Penny.";
        }

        //Level select logic
        //Level 1 is always unlocked
        level1.enabled = true;
        level2.GetComponent<Image>().color = new Color(1, 1, 1, 1.0f);

        // Level 2 unlocks after the first completion flag and level 3 after the second; a locked
        // button is disabled and drawn at half alpha.
        if (progress.hasCompletedLevel[0] == true)
        {
            level2.enabled = true;
            level2.GetComponent<Image>().color = new Color(1, 1, 1, 1.0f);
        } 
        else
        {
            level2.enabled = false;
            level2.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        if (progress.hasCompletedLevel[1] == true)
        {
            level3.enabled = true;
            level3.GetComponent<Image>().color = new Color(1, 1, 1, 1.0f);
        }
        else
        {
            level3.enabled = false;
            level3.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
    }

    /// <summary>
    /// Takes a scene build index; for example, LoadLevel(2) shows the loading screen and sets
    /// pendingLevel to 2, so Update loads scene 2 after the delay.
    /// </summary>
    public void LoadLevel(int level)
    {
        GameObject.FindObjectOfType<MainMenuUIState>().loadingScreen.SetActive(true);
        loadingTimeRemaining = maxLoadTime;
        pendingLevel = level;
    }

     public void BackButton()
   {
      gameObject.SetActive(false);
   }
}
