using UnityEngine;

/// <summary>
/// Marker component; Fight checks for it to tell a cat from an animal.
/// </summary>
public class Cat : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
