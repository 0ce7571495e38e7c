using UnityEngine;

/// <summary>
/// Logs the instance fields of the attached trail renderer.
/// </summary>
public class ScrollingTrailRenderer : MonoBehaviour {

	private TrailRenderer trail;
	private const System.Reflection.BindingFlags flags =
		System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
	
	private void Start() {
		trail = GetComponent<TrailRenderer>();
		// Lists the public and non-public instance fields.
		var type = trail.GetType();
		var members = type.GetFields(flags);
		string memberString = string.Empty;
		for (int i = 0; i < members.Length; i++) {
			memberString += members[i].Name + "\n";
		}
		
		Debug.Log(memberString);
	}

	private void Update() {
		
	}
}
