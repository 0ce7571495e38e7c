/*
 * Scrolls a queue of pooled level segments backward at the character's forward speed and recycles
 * each segment once it is a full length behind the origin. Start lays segmentCount random
 * prototypes end to end along z. Update moves them all and hands the overshoot to UpdateSegments,
 * which despawns the front segment and appends a new one after the last.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelStreamer : SingletonBehaviour<LevelStreamer>
{
    [SerializeField] private Character character;
    
    [SerializeField] private Transform[] segmentPrototypes;

    [SerializeField] private int segmentCount = 3;

    [SerializeField] private float segmentLength = 100f;

    [SerializeField] private float segmentWidth = 30f;

    [SerializeField] private float fieldWidth = 26f;

    private Queue<Transform> segments;

    private float worldSpeed;

    public float WorldSpeed
    {
        get { return worldSpeed; }
    }

    public float SegmentWidth
    {
        get { return segmentWidth;  }
    }

    public float FieldWidth
    {
        get { return fieldWidth; }
    }

    private void Start()
    {
        segments = new Queue<Transform>();

        for (int i = 0; i < segmentCount; ++i)
        {
            Vector3 position = Vector3.forward * (i * segmentLength);
            // Random.value can return 1, which would index one past the end; the clamp keeps the
            // index on the last prototype.
            int randomPrototype = Mathf.FloorToInt(Random.value * segmentPrototypes.Length);
            Transform random = segmentPrototypes[Mathf.Clamp(randomPrototype, 0, segmentPrototypes.Length - 1)];

            Transform segmentInstance = PoolManager.Pools["LevelSegments"].Spawn(random, position, Quaternion.identity);

            segments.Enqueue(segmentInstance.transform);
        }
    }

    private void Update()
    {
        worldSpeed = -character.Velocity.z;

        foreach (Transform segment in segments)
        {
            segment.Translate(Vector3.forward * worldSpeed * Time.deltaTime);
        }

        Transform front = segments.Peek();

        if (front.position.z < -segmentLength)
        {
            // The offset is the negative overshoot past -segmentLength. With length 100 and three
            // segments, a front at -101 gives -1; the other two sit at -1 and 99, so the new one
            // lands at -1 + 2 * 100 = 199.
            float offset = front.position.z - -segmentLength;
            UpdateSegments(offset);
        }
    }

    private void UpdateSegments(float offset)
    {
        Transform first = segments.Dequeue();
        PoolManager.Pools["LevelSegments"].Despawn(first);

        int randomPrototype = Mathf.FloorToInt(Random.value * segmentPrototypes.Length);
        Transform random = segmentPrototypes[Mathf.Clamp(randomPrototype, 0, segmentPrototypes.Length - 1)];
        Vector3 position = Vector3.forward * (offset + segments.Count * segmentLength);

        Transform segmentInstance = PoolManager.Pools["LevelSegments"].Spawn(random, position, Quaternion.identity);

        segments.Enqueue(segmentInstance.transform);
    }
}
