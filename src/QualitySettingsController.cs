using UnityEngine;

[ExecuteInEditMode]
public class QualitySettingsController : MonoBehaviour {
	
	/// <summary>
	/// These values double as shader LOD limits, so their numeric order matters.
	/// </summary>
	public enum Quality {
		Lowest = 100,
		Poor = 190,
		Low = 200,
		Medium = 210,
		High = 300,
		Highest = 500
	}
	
	public bool AutoChoseQualityOnStart = true;
	public Quality CurrentQuality = Quality.Highest;
	
    [SerializeField]
    private ShaderManager shaderManager = null;	
	
	/// <summary>
	/// CurrentQuality is the public setting read from outside; this private field only mirrors the
	/// last applied value.
	/// </summary>
	private Quality currentQuality=Quality.Highest;
	
	public static QualitySettingsController DefaultController;
	
	void Awake()
	{
		// if AutoChoseQualityOnStart is set, controller will set quality setting depending on actual hardware	
		if (AutoChoseQualityOnStart)
			AutoDetectQuality();
		
		// apply and set actual quality setting
		ApplyAndSetQuality(CurrentQuality);
		
		DefaultController = this;
	}

    void Start()
    {
    }
	
	private void AutoDetectQuality()
	{
		// default
		Debug.Log ("Quality set to 'Low' (current default for all Android)");
		CurrentQuality = Quality.Low;
	}
	
	private void ApplyAndSetQuality(Quality newQuality)
	{
		currentQuality = newQuality;
		// For example, Low applies a global LOD limit of 200, and subshaders above that are
		// skipped.
		Shader.globalMaximumLOD = (int)currentQuality;
		
        // Shaders are not global but need to get told by the QualitySettingsController
        if (shaderManager != null)
        {
            shaderManager.setMaximumLODValue((int)currentQuality);
        }

		// Fog is always set the same way, whatever the quality level.
		RenderSettings.fog = true;
		RenderSettings.fogMode = FogMode.Exponential;
		RenderSettings.fogDensity = 0.04f;
	}
}
