/*
 * Tracks collection progress for a level: Start counts the trash items present, AddTrash and
 * AddBaby raise counters as items are picked up, and three baby slots remember which babies are
 * held. Per-slot flags mark babies taken since the last checkpoint, so NewCheckpointEntered
 * commits them, and Restart, which the spawn code calls on every spawn, sends only uncommitted
 * babies back. The two string methods format the counts for display.
 */
using UnityEngine;

public class Collectibles : MonoBehaviour
{
    public int totalTrashOnLevel = 0;
    public int trashCollected = 0;
    public int trashCollectedSinceLastCheckpoint = 0;

    public PennyBaby babyPickup1;
    public PennyBaby babyPickup2;
    public PennyBaby babyPickup3;

    private bool baby1PickedUpThisCheckpoint = false;
    private bool baby2PickedUpThisCheckpoint = false;
    private bool baby3PickedUpThisCheckpoint = false;

    public int babiesCollected = 0;
    public int babiesCollectedSinceLastCheckpoint = 0;


    private void Start()
    {
        // Only objects that exist when Start runs are counted, so the total stays fixed for the
        // level; for example, ten Collectible objects give a total of 10.
        Collectible[] collectibles = FindObjectsOfType<Collectible>();
        foreach (Collectible collectible in collectibles)
        {
            totalTrashOnLevel++;
        }
    }

    private void Update()
    {
        // This runs every frame while the static restart flag is set, so the count is held at zero
        // until the flag clears.
        if (CompleteLevel.levelRestarting)
        {
            trashCollected = 0;
        }
    }

    public void AddTrash(int nTrash)
    {
        // Each call adds exactly one to both counters.
        trashCollected += 1;
        trashCollectedSinceLastCheckpoint += 1;
    }

    public void AddBaby(PennyBaby baby)
    {
        babiesCollected++;
        babiesCollectedSinceLastCheckpoint += 1;
        // A baby goes into the first empty slot. Once all three slots are full, further babies
        // still raise the counters but are not stored.
        if (!babyPickup1)
        {
            babyPickup1 = baby;
            baby1PickedUpThisCheckpoint = true;
        }
        else if (!babyPickup2)
        {
            babyPickup2 = baby;
            baby2PickedUpThisCheckpoint = true;
        }
        else if (!babyPickup3)
        {
            babyPickup3 = baby;
            baby3PickedUpThisCheckpoint = true;
        }
    }

    public void RemoveBaby(PennyBaby baby)
    {
        babiesCollected--;
        babiesCollectedSinceLastCheckpoint--;
        // Any slot holding this baby is cleared; a baby that sits in no slot only lowers the
        // counters.
        if (babyPickup1 == baby)
        {
            babyPickup1 = null;
        }
        if (babyPickup2 == baby)
        {
            babyPickup2 = null;
        }
        if (babyPickup3 == baby)
        {
            babyPickup3 = null;
        }
    }

    public void NewCheckpointEntered()
    {
        // The slots stay filled, so babies picked up before this checkpoint survive a later
        // restart.
        baby1PickedUpThisCheckpoint = false;
        baby2PickedUpThisCheckpoint = false;
        baby3PickedUpThisCheckpoint = false;
    }

    public void Restart()
    {
        // Only babies that are both held and picked up since the last checkpoint are respawned.
        if (babyPickup1 && baby1PickedUpThisCheckpoint)
        {
            babyPickup1.Respawn();
        }
        if (babyPickup2 && baby2PickedUpThisCheckpoint)
        {
            babyPickup2.Respawn();
        }
        if (babyPickup3 && baby3PickedUpThisCheckpoint)
        {
            babyPickup3.Respawn();
        }
    }

    public string GetBabiesCollectedToString()
    {
        // This counts filled slots, so the result is between 0 and 3 and can differ from
        // babiesCollected.
        int babiesPickedUp = 0;
        if (babyPickup1)
        {
            babiesPickedUp++;
        }
        if (babyPickup2)
        {
            babiesPickedUp++;
        }
        if (babyPickup3)
        {
            babiesPickedUp++;
        }

        return babiesPickedUp.ToString();
    }

    public string GetTrashCollectedToString()
    {
        // Produces text such as "3/10" when three of ten items have been collected.
        return trashCollected.ToString() + "/" + totalTrashOnLevel.ToString();
    }
}
