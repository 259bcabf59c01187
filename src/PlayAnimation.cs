using UnityEngine;

/// <summary>
/// Plays the assigned Animation once when the object starts.
/// </summary>
public class PlayAnimation : MonoBehaviour
{
    public Animation anim;
    // Start is called before the first frame update
    void Start()
    {
        anim.Play();
    }
}
