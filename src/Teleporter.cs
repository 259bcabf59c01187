/*
 * One-way link: PennyTakeTeleporter moves the object carrying Move to the linked teleporter and
 * plays that teleporter's splash particles.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Teleporter teleportsTo;
    public ParticleSystem waterSploosh;
    
    void Start()
    {
        if (!teleportsTo)
        {
            Debug.LogError("Teleporter: Please set the connection to teleporter in the inspector.");
        }
        // The splash reference is replaced by the first ParticleSystem found on this object or its
        // children.
        waterSploosh = GetComponentInChildren<ParticleSystem>();
    }

    public void PennyTakeTeleporter()
    {
        FindObjectOfType<Move>().transform.position = teleportsTo.transform.position;
        teleportsTo.waterSploosh.Play();
    }
}
