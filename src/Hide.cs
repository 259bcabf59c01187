/*
 * Moves the player into and out of boxes. HideInNearestBox and JumpOutOfBox only flip isHiding,
 * and Update applies that state every frame. While hidden, the player is frozen, invisible,
 * without collider or gravity, and the three baby sprites move to hidden sorting layers. When not
 * hidden, Update restores the layers, collider, sprite and gravity, deferring to the dying,
 * end-level and climbing states.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody2D))]
[RequireComponent (typeof(Collider2D))]
[RequireComponent (typeof(Move))]
[RequireComponent (typeof(SpriteRenderer))]
public class Hide : MonoBehaviour
{
    public AudioSource jumpInBoxAudio;
    public AudioSource jumpOutOfBoxAudio;
    public float hideRange = 1;
    public bool isHiding = false;
    private SpriteRenderer pennySprite;
    private SpriteRenderer baby1Sprite;
    private SpriteRenderer baby2Sprite;
    private SpriteRenderer baby3Sprite;
    private Collider2D pennyCollider;
    private Rigidbody2D pennyRB;
    private Move pennyMove;
    private Animator pennyAnimator;
    private SpawnAtCheckpoint pennySpawn;

    private void Start() 
    {
        pennySprite = GetComponent<SpriteRenderer>();
        // Objects named Baby1, Baby2 and Baby3 with SpriteRenderers must exist when Start runs;
        // otherwise Find returns null and the GetComponent call throws.
        baby1Sprite = GameObject.Find("Baby1").GetComponent<SpriteRenderer>();
        baby2Sprite = GameObject.Find("Baby2").GetComponent<SpriteRenderer>();
        baby3Sprite = GameObject.Find("Baby3").GetComponent<SpriteRenderer>();
        pennyCollider = GetComponent<Collider2D>();
        pennyRB = GetComponent<Rigidbody2D>();
        pennyMove = GetComponent<Move>();
        pennySpawn = GetComponent<SpawnAtCheckpoint>();
        pennyAnimator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (isHiding)
        {
            pennyRB.velocity = new Vector3(0, 0, 0);
            pennySprite.sortingLayerName = "PlayerHidden";
            baby1Sprite.sortingLayerName = "PennyBabyHidden";
            baby2Sprite.sortingLayerName = "PennyBabyHidden";
            baby3Sprite.sortingLayerName = "PennyBabyHidden";
            pennyCollider.enabled = false;
            pennySprite.enabled = false;
            pennyRB.gravityScale = 0;
            // Returning here skips the sprite and gravity restore below, which must only run when
            // not hiding.
            return;
        }
        else
        {
            pennySprite.sortingLayerName = "PlayerNotHidden";
            baby1Sprite.sortingLayerName = "PennyBabyNotHidden";
            baby2Sprite.sortingLayerName = "PennyBabyNotHidden";
            baby3Sprite.sortingLayerName = "PennyBabyNotHidden";
            // A dying player keeps the collider off, as FallToDeath left it.
            if (!pennySpawn.isDying)
            {
                pennyCollider.enabled = true;
            }
        }

        // Between 0 and 0.5 exclusive, the sprite is left as the end-of-level animation set it.
        if (pennyAnimator.GetFloat("endLevelTimer") >= 0.5f || pennyAnimator.GetFloat("endLevelTimer") <= 0)
        {
            pennySprite.enabled = true;
        }

        // While climbing, gravity stays at whatever the climbing code set.
        if (!pennyMove.m_isClimbing)
        {
            pennyRB.gravityScale = 1;
        }
    }

    public void HideInNearestBox()
    {
        // Every call with a box in range sets isHiding and plays the sound, even when the player
        // is already hiding.
        if (GetNearestBoxInRange())
        {
            isHiding = true;
            jumpInBoxAudio.Play();
        }


    }

    public void JumpOutOfBox()
    {
        if (isHiding)
        {
            isHiding = false;
            jumpOutOfBoxAudio.Play();
        }
    }

    /// <summary>
    /// Returns the closest box within hideRange; null when none is in range.
    /// </summary>
    public Box GetNearestBoxInRange()
    {
        // Starting minDist at hideRange and comparing strictly excludes boxes at or beyond the
        // range; when two boxes are equally close, the first one found wins.
        float minDist = hideRange;
        Box nearestBox = null;

        Box[] boxes = FindObjectsOfType<Box>();
        foreach (Box box in boxes)
        {
            Vector3 boxPos = box.transform.position;
            Vector3 pennyPos = transform.position;
            float dist = (boxPos - pennyPos).magnitude;

            if (dist < minDist)
            {
                nearestBox = box;
                minDist = dist;
            }
        }

        return nearestBox;
    }
}
