using UnityEngine;

public static class Mathx {
	/// <summary>
	/// Removes the part of the vector that lies along the plane's normal.
	/// </summary>
	public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 normal) {
		return vector - normal * (Vector3.Dot(vector, normal) / normal.sqrMagnitude);
	}
}
