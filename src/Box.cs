using UnityEngine;

/// <summary>
/// Empty component; its presence on a GameObject is the only effect it has.
/// </summary>
public class Box : MonoBehaviour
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
