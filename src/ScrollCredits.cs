/*
 * Plays the Animator's ScrollingAnim state each time the object is enabled; isPlaying is reset on
 * disable, so re-enabling restarts the scroll.
 */
using UnityEngine;

public class ScrollCredits : MonoBehaviour
{
    bool isPlaying;
    void Start()
    {

    }
    private void OnEnable()
    {
        if (!isPlaying)
        {
            isPlaying = true;
            BeginCreditsScroll();
        }
    }
    private void OnDisable()
    {
        isPlaying = false;
    }

    public void BeginCreditsScroll()
    {
        GetComponent<Animator>().Play("ScrollingAnim");
    }
}
