using UnityEngine;

/*
    Keeps track of the progress of the player through all levels.
*/

public class TotalProgressTracker : MonoBehaviour
{

    // Size 3 array of ints, each index representing the number of trash
    // collected on that level so far
    public int[] trashCollected = { 0, 0, 0 };

    // Size 3, total trash available on this level.
    public int[] totalTrash = { 0, 0, 0 };

    // Babies collected per level.
    public int[] babiesCollected = { 0, 0, 0 };

    // Number of babies in a level (hardcoded)
    int[] totalBabies = { 3, 3, 3 };

    // Have we completed all three levels?
    public bool[] hasCompletedLevel = new bool[3];

    /// <summary>
    /// level is 1-based (1..3) and maps to array index level-1; each call overwrites the earlier
    /// values for that level rather than adding to them.
    /// </summary>
    public void AddTrashForLevel(int trashCollected, int totalTrashInLevel, int level)
    {
        this.trashCollected[level - 1] = trashCollected;
        this.totalTrash[level - 1] = totalTrashInLevel;
    }

    public void AddBabiesForLevel(int babiesCollected, int level)
    {
        this.babiesCollected[level - 1] = babiesCollected;   
    }

    public int GetTotalTrash()
    {
        return (totalTrash[0] + totalTrash[1] + totalTrash[2]);
    }

    public int GetTrashCollected()
    {
        return (trashCollected[0] + trashCollected[1] + trashCollected[2]);
    }

    /// <summary>
    /// Follows from totalBabies: 3 levels x 3 babies = 9.
    /// </summary>
    public int GetTotalBabies()
    {
        // There are 3 babies per level and three levels, so the total
        // is hardcoded.
        return 9;
    }

    public int GetBabiesCollected()
    {
        return (babiesCollected[0] + babiesCollected[1] + babiesCollected[2]);
    }
}
