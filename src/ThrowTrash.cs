/*
 * Pressing E spawns the projectile prefab at the TrashYeeter child's position and launches it
 * upward and in the player's facing direction.
 */
using UnityEngine;

public class ThrowTrash : MonoBehaviour
{
    private GameObject possum;
    private TrashYeeter trashYeeter;
    public GameObject bulletPrefab;
    public float bulletXVelocity = 10;
    public float bulletYVelocity = 10;

    private void Start()
    {
        Hide penny = FindObjectOfType<Hide>();
        possum = penny.gameObject;
        trashYeeter = GetComponentInChildren<TrashYeeter>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            GameObject bullet = Instantiate(bulletPrefab, trashYeeter.transform.position, Quaternion.identity);
            Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
            // Scale x divided by its absolute value is plus or minus one, so a player scale of -2
            // gives a horizontal speed of -10.
            float bulletDirection = bulletXVelocity * possum.transform.localScale.x / Mathf.Abs(possum.transform.localScale.x);
            rb.velocity = new Vector3(bulletDirection, bulletYVelocity, 0);
        }
    }
}
