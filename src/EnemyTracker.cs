/*
 * Collects the Enemy objects found at Start into a list. On RespawnAllEnemies it resets each one
 * and clears its Patrol state, so each re-chooses Patrolling or Static.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyTracker : MonoBehaviour
{
    public List<Enemy> enemies;

    void Start()
    {
        Enemy[] enemiesArray = FindObjectsOfType<Enemy>();
        foreach (Enemy enemy in enemiesArray)
        {
            enemies.Add(enemy);
        }
    }

    public void RespawnAllEnemies()
    {
        if (enemies.Count == 0)
        {
            return;
        }

        foreach (Enemy enemy in enemies)
        {
            enemy.Reset();
            enemy.GetComponent<Patrol>().ResetState();
        }
    }
}
