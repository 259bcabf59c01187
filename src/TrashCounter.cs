using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the HUD counters in step with the Collectibles in the current scene.
/// </summary>
public class TrashCounter : MonoBehaviour
{
    // Reference to Collectibles Script
    private Collectibles collectibles;
    // Reference to Collectible Text (or at least the one with 'TrashCollected' script attached)
    public GameObject Text, babiesText;

    void Start()
    {
        if(Text == null)
        {
            Debug.LogError("ASSIGN TRASH COLLECTIBLE TEXT TO COUNTER SCRIPT");
        }
    }

    void Update()
    {
        // Searched every frame until one is found, so the counter still works if Collectibles
        // appears after Start.
        if (!collectibles)
        {
            collectibles = FindObjectOfType<Collectibles>();
        }

        if (collectibles)
        {
            Text.GetComponent<Text>().text = collectibles.trashCollected + " / " + collectibles.totalTrashOnLevel;
            // Three babies per level is assumed here, matching TotalProgressTracker.
            babiesText.GetComponent<Text>().text = collectibles.babiesCollected + " / 3";
        }
    }
}
