/*
 * Finds the nearest Teleporter within range of this player and asks it to move the player, playing
 * the teleport sound when a teleport happens.
 */
using UnityEngine;

[RequireComponent (typeof(Move))]

public class Teleport : MonoBehaviour
{
    public float touchTeleporterRange = 1;
    public AudioSource teleportAudio;

    /// <summary>
    /// Uses the closest teleporter within touchTeleporterRange.
    /// </summary>
    public void TakeNearestTeleporter()
    {
        Teleporter nearestTeleporter = GetNearestTeleporterInRange();

        // When no teleporter is in range, nothing happens, including the sound.
        if (nearestTeleporter)
        {
            nearestTeleporter.PennyTakeTeleporter();

            if (teleportAudio)
            {
                teleportAudio.Play();
            }
        }
    }

    /// <summary>
    /// minDist drops to each closer teleporter found, so the nearest in range wins.
    /// </summary>
    public Teleporter GetNearestTeleporterInRange()
    {
        Teleporter nearestTeleporter = null;
        float minDist = touchTeleporterRange;

        Teleporter[] teleporters = FindObjectsOfType<Teleporter>();
        foreach (Teleporter tp in teleporters)
        {
            Vector3 tpPos = tp.transform.position;
            Vector3 pennyPos = transform.position;
            float dist = (tpPos - pennyPos).magnitude;

            // The comparison is strict, so a teleporter exactly touchTeleporterRange away is out
            // of range; when two are equally close, the first one found is kept.
            if (dist < minDist)
            {
                nearestTeleporter = tp;
                minDist = dist;
            }
        }

        return nearestTeleporter;
    }
}
