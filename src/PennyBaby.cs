/*
 * Plays the crying sound once each time the player comes within audioPlayDistance while this baby
 * is visible. Pickup registers the baby with Collectibles and hides it. Respawn unregisters it and
 * shows it again.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class PennyBaby : MonoBehaviour
{

    public AudioSource cryingAudio;

    public float audioPlayDistance = 10f;

    bool hasPlayedAudio = false;

    Move penny;
    SpriteRenderer sprite;

    // Use this for initialization
    void Awake()
    {
        penny = FindObjectOfType<Move>();
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {


        Vector2 pos = transform.position;
        // Distance is measured in 2D, so z offsets are ignored.
        var dist = ((Vector2)penny.transform.position - pos).magnitude;

        // A time scale of 0 stops the crying.
        if(Time.timeScale == 0 && cryingAudio)
        {
            cryingAudio.Stop();
        }


        if (dist < audioPlayDistance)
        {
            if(!hasPlayedAudio && cryingAudio && sprite.enabled)
            {
                cryingAudio.Play();
                hasPlayedAudio = true;
            }
        }

        else
        {
            // Leaving the radius resets the flag, so coming back plays the cry again.
            hasPlayedAudio = false;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        var collectibles = FindObjectOfType<Collectibles>();

        FindObjectOfType<AudioOnPickup>().PlayBabyPickupAudio();
        collectibles.AddBaby(this);
        // Turning the collider off stops a second pickup until Respawn turns it back on.
        GetComponent<Collider2D>().enabled = false;
        sprite.enabled = false;
    }

    public void Respawn()
    {
        FindObjectOfType<Collectibles>().RemoveBaby(this);
        GetComponent<Collider2D>().enabled = true;
        sprite.enabled = true;
    }

}
