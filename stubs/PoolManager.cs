// Stand-in for the PoolManager plug-in (not available here): named pools that reuse despawned
// copies of a prefab, telling them OnSpawned and OnDespawned.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    /// <summary>
    /// The pools of the loaded scene by name; an unknown name throws.
    /// </summary>
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
}

public class SpawnPool : MonoBehaviour
{
    public string poolName;

    private readonly Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>();
    private readonly List<Transform> despawned = new List<Transform>();

    private void Awake()
    {
        PoolManager.Pools[poolName] = this;
    }

    private void OnDestroy()
    {
        SpawnPool pool;
        if (PoolManager.Pools.TryGetValue(poolName, out pool) && pool == this)
        {
            PoolManager.Pools.Remove(poolName);
        }
    }

    public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
    {
        Transform instance = despawned.Find(t => prefabs[t] == prefab);
        if (instance == null)
        {
            instance = (Transform)Instantiate(prefab, position, rotation);
            prefabs[instance] = prefab;
            instance.parent = transform;
        }
        else
        {
            despawned.Remove(instance);
            instance.parent = transform;
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActiveRecursively(true);
        }
        instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
        return instance;
    }

    public void Despawn(Transform instance)
    {
        // An instance this pool never spawned, or one already despawned, is skipped silently here,
        // whereas the real SpawnPool logs an error for an instance it does not hold as spawned.
        if (!prefabs.ContainsKey(instance) || despawned.Contains(instance))
        {
            return;
        }
        instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
        instance.gameObject.SetActiveRecursively(false);
        instance.parent = transform;
        despawned.Add(instance);
    }
}
