using UnityEngine;

[RequireComponent (typeof(Move))]

public class Teleport : MonoBehaviour
{
    public float touchTeleporterRange = 1;
    public AudioSource teleportAudio;

    /// <summary>
    /// Uses any teleporter within touchTeleporterRange, not necessarily the closest.
    /// </summary>
    public void TakeNearestTeleporter()
    {
        Teleporter nearestTeleporter = GetNearestTeleporterInRange();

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
    /// minDist is never lowered, so the last teleporter found in range wins.
    /// </summary>
    public Teleporter GetNearestTeleporterInRange()
    {
        Teleporter nearestTeleporter = null;
        float minDist = touchTeleporterRange;

        Teleporter[] teleporters = FindObjectsOfType<Teleporter>();
        foreach (Teleporter tp in teleporters)
        {
            Vector3 tpPos = tp.transform.position;
            Vector3 toyPos = transform.position;
            float dist = (tpPos - toyPos).magnitude;

            if (dist < minDist)
            {
                nearestTeleporter = tp;
            }
        }

        return nearestTeleporter;
    }
}
