using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads.
/// </summary>
public class AppController : MonoBehaviour {
	public void Awake()
	{
		// stop the destroying of this object between level loads.
		DontDestroyOnLoad(gameObject);
	}
}
