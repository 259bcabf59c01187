using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the end-of-game tally from the TotalProgressTracker totals for all three levels.
/// </summary>
public class GameCompleteScreen : MonoBehaviour
{
    Text trashText, babyText;
    TotalProgressTracker totalProgress;

    // Actual collectibles located here, used to determine which one
    // *visual* we use on end game.
    public GameObject bb1, bb2, bb3, bb4, bb5, bb6, bb7, bb8, bb9;
    public GameObject trash33, trash66, trash100;

    // Get the total trash collected from the tracker and update the score,
    // use whether we've collected any particular percentage of the trash
    // to toggle which trash visual is visible.
    void Update()
    {
        // Get or find components as needed.
        if (!trashText)
        {
            // Found by name, so renaming GC_TrashText or GC_BabyText breaks these lookups.
            trashText = GameObject.Find("GC_TrashText").GetComponent<Text>();
        }
        if (!babyText)
        {
            babyText = GameObject.Find("GC_BabyText").GetComponent<Text>();
        }
        if (!totalProgress)
        {
            totalProgress = FindObjectOfType<TotalProgressTracker>();
        }

        // Update collected / total
        trashText.text = "" + totalProgress.GetTrashCollected() + "/" + totalProgress.GetTotalTrash();
        babyText.text = "" + totalProgress.GetBabiesCollected() + "/" + totalProgress.GetTotalBabies();

        // Babies caught
        int[] bc = totalProgress.babiesCollected;
        if(bc[0] >= 1)
        {
            bb1.SetActive(true);
        }
        else
        {
            bb1.SetActive(false);
        }
        if (bc[0] >= 2)
        {
            bb2.SetActive(true);
        }
        else
        {
            bb2.SetActive(false);
        }
        if (bc[0] >= 3)
        {
            bb3.SetActive(true);
        }
        else
        {
            bb3.SetActive(false);
        }
        if (bc[1] >= 1)
        {
            bb4.SetActive(true);
        }
        else
        {
            bb4.SetActive(false);
        }
        if (bc[1] >= 2)
        {
            bb5.SetActive(true);
        }
        else
        {
            bb5.SetActive(false);
        }
        if (bc[1] >= 3)
        {
            bb6.SetActive(true);
        }
        else
        {
            bb6.SetActive(false);
        }
        if (bc[2] >= 1)
        {
            bb7.SetActive(true);
        }
        else
        {
            bb7.SetActive(false);
        }
        if (bc[2] >= 2)
        {
            bb8.SetActive(true);
        }
        else
        {
            bb8.SetActive(false);
        }
        if (bc[2] >= 3)
        {
            bb9.SetActive(true);
        }
        else
        {
            bb9.SetActive(false);
        }

        // Trash collected
        trash33.SetActive(false);
        trash66.SetActive(false);
        trash100.SetActive(false);
        // Fraction of all trash collected, e.g. 20/30 = 0.667 shows trash33 and trash66.
        float trashAmount = (float)totalProgress.GetTrashCollected() / totalProgress.GetTotalTrash();
        if(trashAmount > 0.33f)
        {
            trash33.SetActive(true);
        }
        if (trashAmount > 0.66f)
        {
            trash66.SetActive(true);
        }
        // An exact 1.0 only comes from collecting every piece of trash.
        if (trashAmount == 1.0f)
        {
            trash100.SetActive(true);
        }
    }
}
