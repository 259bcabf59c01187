/*
 * Component whose per-frame Update has an empty body, so it does nothing.
 */
using UnityEngine;

public class JumpTablet : MonoBehaviour
{
    void Update()
    {
        
    }
}
