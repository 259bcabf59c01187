using UnityEngine;

/// <summary>
/// Shows the first child, a sleep indicator, only while the enemy is Static.
/// </summary>
[RequireComponent(typeof(Patrol))]
public class ShowZZZIfStatic : MonoBehaviour
{
    private Patrol myPatrol;
    private GameObject myZZZs;
    // Start is called before the first frame update
    void Start()
    {
        myPatrol = GetComponent<Patrol>();
        // The first child must exist, or Start throws.
        myZZZs = transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (myPatrol.state == Patrol.EnemyState.Static)
        {
            myZZZs.SetActive(true);
        }
        else
        {
            myZZZs.SetActive(false);
        }
    }
}
