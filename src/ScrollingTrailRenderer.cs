using UnityEngine;

/// <summary>
/// Logs the instance fields of the attached trail renderer.
/// </summary>
public class ScrollingTrailRenderer : MonoBehaviour {

	private TrailRenderer trail;
	private const System.Reflection.BindingFlags flags =
		System.Reflection.BindingFlags.Instance;
	
	private void Start() {
		trail = GetComponent<TrailRenderer>();
		// Only instance fields are listed; declared public and non-public flags are not given.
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
