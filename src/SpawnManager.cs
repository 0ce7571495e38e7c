/*
 * Spawns a random prototype every spawnInterval seconds at a random x across the field,
 * spawnDistance ahead of the player. It returns each one to the pool once it falls despawnDistance
 * behind the player, and all of them at each round start. Only instances in the spawned list are
 * ever returned. Enemies get the player as their target, and goals are tied to the score's goal
 * handler.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns random prototypes ahead of the player and takes them back once they are behind it.
/// </summary>
public class SpawnManager : SingletonBehaviour<SpawnManager>
{
    [SerializeField] private string poolName = "Spawns";

    [SerializeField] private Transform[] prototypes;

    [SerializeField] private Player player;

    [SerializeField] private float spawnInterval = 2f;

    [SerializeField] private float spawnDistance = 80f;

    [SerializeField] private float despawnDistance = 10f;

    private readonly List<Transform> spawned = new List<Transform>();

    /// <summary>
    /// Pooled goals come back with their subscription, so each one is joined only once.
    /// </summary>
    private readonly HashSet<Goal> joinedGoals = new HashSet<Goal>();

    private float spawnTimer;

    private void Start()
    {
        SingletonBehaviour<GameManager>.Instance.OnRoundStart += DespawnAll;
    }

    private void Update()
    {
        spawnTimer += Time.deltaTime;
        if (spawnTimer >= spawnInterval)
        {
            // Subtracting keeps the leftover time, so the pace holds: with an interval of 2, a
            // timer of 2.3 leaves 0.3. Only one spawn happens per frame, even after a long frame.
            spawnTimer -= spawnInterval;
            Spawn(prototypes[Random.Range(0, prototypes.Length)]);
        }

        float behind = player.transform.position.z - despawnDistance;
        // The loop runs backwards because Despawn removes entries from the list.
        for (int i = spawned.Count - 1; i >= 0; --i)
        {
            if (spawned[i].position.z < behind)
            {
                Despawn(spawned[i]);
            }
        }
    }

    private void Spawn(Transform prototype)
    {
        float halfWidth = SingletonBehaviour<LevelStreamer>.Instance.FieldWidth * 0.5f;
        // A field width of 20 gives an x between -10 and 10.
        Vector3 position = new Vector3(Random.Range(-halfWidth, halfWidth), 0f, player.transform.position.z + spawnDistance);
        Transform instance = PoolManager.Pools[poolName].Spawn(prototype, position, Quaternion.identity);
        spawned.Add(instance);

        Enemy enemy = instance.GetComponent<Enemy>();
        if (enemy)
        {
            enemy.SetTarget(player);
        }

        Goal goal = instance.GetComponent<Goal>();
        // HashSet.Add returns false for a goal that was joined before, so the handler is added
        // only once.
        if (goal && joinedGoals.Add(goal))
        {
            goal.OnGoal += SingletonBehaviour<ScoreManager>.Instance.OnGoal;
        }
    }

    /// <summary>
    /// Takes back something this manager spawned; anything else is left alone.
    /// </summary>
    public void Despawn(Transform instance)
    {
        if (spawned.Remove(instance))
        {
            PoolManager.Pools[poolName].Despawn(instance);
        }
    }

    private void DespawnAll()
    {
        for (int i = spawned.Count - 1; i >= 0; --i)
        {
            Despawn(spawned[i]);
        }
    }
}
