using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Refreshes the level-complete summary every frame from the scene's Collectibles.
/// </summary>
public class LevelCompleteMenu : MonoBehaviour
{
    public Text trashText;
    Text levelCompleteText;
    public Image baby1, baby2, baby3;
    Collectibles collectibles;

    Color greyedOutColor = new Color(0.25f, 0.25f, 0.25f, 0.75f);
    Color collectedColor = Color.white;

    public GameObject nextLevelButton;
    public GameObject creditsButton;
    // Start is called before the first frame update
    void Start()
    {
        collectibles = FindObjectOfType<Collectibles>();
        // Found by name, so renaming the "Level Complete Text" object breaks this lookup.
        levelCompleteText = GameObject.Find("Level Complete Text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Display amout of trash collected this level over total.
        trashText.text = collectibles.GetTrashCollectedToString();

        // Display amout of babies collected this level over total.
        int babyTotal = collectibles.babiesCollected;
        // Baby n is lit once more than n-1 babies are collected; with 2 collected, the first two
        // are white and the third is grey.
        baby1.color = (babyTotal > 0) ? collectedColor : greyedOutColor;
        baby2.color = (babyTotal > 1) ? collectedColor : greyedOutColor;
        baby3.color = (babyTotal > 2) ? collectedColor : greyedOutColor;

        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        levelCompleteText.text = "LEVEL " + sceneIndex + " COMPLETE!";
        // Build index 3 is the final level, so the heading changes and Credits replaces Next
        // Level.
        if(sceneIndex == 3) {
            levelCompleteText.text = "GAME COMPLETE!";
        }

        if(sceneIndex == 3) {
            creditsButton.SetActive(true);
            nextLevelButton.SetActive(false);
        } else {
            creditsButton.SetActive(false);
            nextLevelButton.SetActive(true);
        }
    }
}
