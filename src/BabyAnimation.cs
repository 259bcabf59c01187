/*
 * Shakes the object around its start position, jumping to a random offset of up to animDistance
 * per axis whenever the countdown runs out.
 */
using UnityEngine;

public class BabyAnimation : MonoBehaviour
{
    public float animDuration = 0.1f;
	public float animTimerRemaining;
    public float animDistance = 0.01f;
    public Vector2 originalPosition;
    void Start()
    {
        originalPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
		animTimerRemaining -= Time.deltaTime;
		if (animTimerRemaining < 0.0f)
		{
			// A Vector2 here sets local z to zero.
			transform.localPosition = new Vector2(originalPosition.x + Random.Range(-animDistance, animDistance), originalPosition.y + Random.Range(-animDistance, animDistance));
			animTimerRemaining = animDuration;
		}
	}
}
