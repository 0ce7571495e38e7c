/*
 * Applies a maximum shader LOD globally and to each listed shader; QualitySettingsController
 * passes the numeric value of its Quality setting.
 */
using UnityEngine;

public class ShaderManager : MonoBehaviour {

    [SerializeField]
    private Shader[] shaders;
	
	void Awake () 
	{
	}

    public void setMaximumLODValue(int maximumLOD)
    {
        Shader.globalMaximumLOD = maximumLOD;
        if (shaders != null)
        {
            foreach (Shader shader in shaders)
            {
                shader.maximumLOD = maximumLOD;
            }
        }
    }	
}
