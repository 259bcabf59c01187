/*
 * Shows one baby sprite for each baby counted by Collectibles, up to three, and hides them all
 * while the Move character is asleep, dying or hiding, or once HideBabies is called. Start finds
 * the sprites by object name and the components by type. Update re-finds any lost references, then
 * recomputes visibility every frame. The Animator is read from this object, not from the Move
 * object.
 */
using UnityEngine;

public class SingleMotherOfThree : MonoBehaviour
{
    private SpriteRenderer baby1Sprite;
    private SpriteRenderer baby2Sprite;
    private SpriteRenderer baby3Sprite;

    private Move penny;
    private Hide pennyHide;
    private Collectibles collectibles;

    private Animator pennyAnimator;

    void Start()
    {
        baby1Sprite = GameObject.Find("Baby1").GetComponent<SpriteRenderer>();
        baby2Sprite = GameObject.Find("Baby2").GetComponent<SpriteRenderer>();
        baby3Sprite = GameObject.Find("Baby3").GetComponent<SpriteRenderer>();

        penny = FindObjectOfType<Move>();
        pennyHide = penny.GetComponent<Hide>();

        collectibles = FindObjectOfType<Collectibles>();
        pennyAnimator = GetComponent<Animator>();
    }
    /// <summary>
    /// Only HideBabies changes this, and nothing here sets it back to true.
    /// </summary>
    private bool isVisible = true;

    public void HideBabies()
    {
        isVisible = false;
    }
    void Update()
    {
        // Destroyed or missing renderers test false, so all three are looked up again by name.
        if (!baby1Sprite || !baby2Sprite || !baby3Sprite)
        {
            baby1Sprite = GameObject.Find("Baby1").GetComponent<SpriteRenderer>();
            baby2Sprite = GameObject.Find("Baby2").GetComponent<SpriteRenderer>();
            baby3Sprite = GameObject.Find("Baby3").GetComponent<SpriteRenderer>();
        }

        if (!collectibles)
        {
            collectibles = FindObjectOfType<Collectibles>();
        }

        // All sprites are switched off each frame, so only the checks below can show them.
        baby1Sprite.enabled = false;
        baby2Sprite.enabled = false;
        baby3Sprite.enabled = false;

        float timeIdle = pennyAnimator.GetFloat("timeIdle");
        bool isDead = pennyAnimator.GetBool("isDying");
        // Idle 3 seconds or more counts as asleep unless climbing; with timeIdle 3.5 while
        // climbing, the babies stay visible.
        bool hasSlept = timeIdle >= 3.0f && !penny.m_isClimbing;
        bool isHiding = pennyHide.isHiding;

        if (!hasSlept && !isDead && isVisible && !isHiding)
        {
            // Thresholds stack: babiesCollected 2 shows Baby1 and Baby2 only.
            if (collectibles.babiesCollected >= 1)
            {
                baby1Sprite.enabled = true;
            }
            if (collectibles.babiesCollected >= 2)
            {
                baby2Sprite.enabled = true;
            }
            if (collectibles.babiesCollected >= 3)
            {
                baby3Sprite.enabled = true;
            }

        }
    }
}
