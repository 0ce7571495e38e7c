using UnityEngine;

public static class GameplayEvents {
	public delegate void SpawnHandler(Transform spawned);
}
