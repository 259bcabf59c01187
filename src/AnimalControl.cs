/*
 * Empty MonoBehaviour: its Start and Update do nothing when attached.
 */
using UnityEngine;

public class AnimalControl : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }
}
