/*
 * Shows frame rate and frame time about once per second of real time, in a GUIText object created
 * on first use and destroyed when the component is disabled.
 */
using UnityEngine;
using System.Text;

public class ShowFPS : MonoBehaviour
{
	private GUIText gui;
	
	private float lastInterval = 0;
    private int frames = 0;
    private float updateInterval = 1.0F;
	
	void Start() {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}	
	
	void Update() {
	    ++frames;
        float timeNow = Time.realtimeSinceStartup;
		
	    // Counts frames until more than updateInterval real seconds pass; for example, 58 frames
	    // over 1.02 s give about 56.86 FPS and 17.6 ms.
	    if (timeNow > lastInterval + updateInterval) 
		{
			if (!gui)
			{
				GameObject go = new GameObject ("FPS Display");
				go.AddComponent(typeof (GUIText));
				go.guiText.material.color = Color.black;
				// HideAndDontSave keeps the object out of the hierarchy and the saved scene, so
				// OnDisable destroys it explicitly.
				go.hideFlags = HideFlags.HideAndDontSave;
				go.transform.position = Vector3.zero;
				gui = go.guiText;
				
				gui.pixelOffset = new Vector2 (4, 16);
			}
			
			float fps = frames / (timeNow - lastInterval);
			// The floor keeps a zero frame rate from dividing by zero.
			float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(ms.ToString("f1")).Append("ms ").Append(fps.ToString("f2")).Append("FPS");
			
			gui.text = sb.ToString();
			sb = null;
			
			frames = 0;
			lastInterval = timeNow;
	    }
	}
	
	void OnDisable() {
		if (gui)
			DestroyImmediate(gui.gameObject);
	}
}
