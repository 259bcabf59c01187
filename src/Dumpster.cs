/*
 * Runs the end-of-level sequence for the player object that carries Move. On the first trigger
 * entry it plays the exit sound, disables controls, sets the animator float endLevelTimer to 2,
 * sets isJumping and launches the player. Update counts that timer down each frame, hides the
 * player and her babies near the end, and at zero calls EndLevel once. EndLevel writes completion,
 * trash and baby stats for the active scene into TotalProgressTracker. The animator parameters
 * endLevelTimer and isJumping serve as this sequence's state, shared between OnTriggerEnter2D and
 * Update.
 */
using UnityEngine;

public class Dumpster : MonoBehaviour
{
    public AudioSource completeLevelAudio;
    public AudioSource gameCompleteAudio;
    /// <summary>
    /// Static, so every Dumpster shares it and it outlives a scene load until the next Start sets
    /// it back to false.
    /// </summary>
    public static bool levelComplete;
    Animator pennyAnimator;
    Move pennyMove;
    Rigidbody2D pennyRB;
    SpriteRenderer pennySprite;
    Collider2D pennyCollider;
    SingleMotherOfThree pennySingleMom;

    TotalProgressTracker totalProgressTracker;
    Collectibles collectibles;

    // Use this for initialization
    void Start()
    {
        pennyMove = FindObjectOfType<Move>();
        pennyAnimator = pennyMove.GetComponent<Animator>();
        pennyRB = pennyMove.GetComponent<Rigidbody2D>();
        pennySprite = pennyMove.GetComponent<SpriteRenderer>();
        pennyCollider = pennyMove.GetComponent<Collider2D>();
        pennySingleMom = pennyMove.GetComponent<SingleMotherOfThree>();
        collectibles = FindObjectOfType<Collectibles>();
        levelComplete = false;
    }

    // Update is called once per frame
    void Update()
    {
        //Locate Total Progress Tracker if needed
        if (!totalProgressTracker)
        {
            // Searched for every frame until found; EndLevel dereferences it, so a tracker must
            // exist before the timer runs out.
            totalProgressTracker = FindObjectOfType<TotalProgressTracker>();
        }

        // Counts down every frame, even before the jump starts; while isJumping is false the
        // checks below ignore the negative value.
        pennyAnimator.SetFloat("endLevelTimer", pennyAnimator.GetFloat("endLevelTimer") - Time.deltaTime);

        // Starting from the 2.0 set on entry, this holds after about 1.5 seconds, keeping the
        // player and babies hidden for the last half second.
        if (pennyAnimator.GetFloat("endLevelTimer") <= 0.5f && pennyAnimator.GetBool("isJumping"))
        {
            pennySprite.enabled = false;
            pennySingleMom.HideBabies();
        }

        // Once the timer passes zero the level ends, once: levelComplete stays set after that.
        if (pennyAnimator.GetFloat("endLevelTimer") <= 0 && pennyAnimator.GetBool("isJumping") && !levelComplete)
        {
            EndLevel();

            //Play game complete audio if in last scene
            if (gameCompleteAudio)
            {
                // gameCompleteAudio plays only when the active scene is at build index 3.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3)
                {
                    gameCompleteAudio.Play();
                }
            }
            
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // isJumping also marks that the sequence has started, so later trigger entries during the
        // jump do nothing.
        if (!pennyAnimator.GetBool("isJumping"))
        {
            if(completeLevelAudio)
            {
                completeLevelAudio.Play();
            }

            //Disables the control inputs so she can't walk by herself
            pennyMove.ToggleControls(false);
            pennyAnimator.SetFloat("endLevelTimer", 2.0f);
            pennyAnimator.SetBool("isJumping", true);
            // Sets a rightward speed of 2, then adds an upward impulse of 10, giving the arc out
            // of the dumpster.
            pennyRB.velocity = new Vector3(2, 0, 0);
            pennyRB.AddForce(new Vector2(0, 10), ForceMode2D.Impulse);
            pennySprite.enabled = false;
        }
    }

    public void EndLevel()
    {
        levelComplete = true;
        //Enable level complete
        var currentSceneIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

        //Set level complete
        totalProgressTracker.hasCompletedLevel[currentSceneIndex - 1] = true;

        //Set other stats
        totalProgressTracker.AddTrashForLevel(collectibles.trashCollected, collectibles.totalTrashOnLevel, currentSceneIndex);
        totalProgressTracker.AddBabiesForLevel(collectibles.babiesCollected, currentSceneIndex);
    }
}
