/*
 * Adapts the NGUI interface to the device. Awake points every atlas whose name contains "_rf" at
 * an "_hd" or "_sd" atlas loaded from Resources, and Start sets UIRoot's manual height from the
 * shorter screen side times a multiplier.
 */
using UnityEngine;

public class GuiInitializer : MonoBehaviour 
{
    // Scaling
    [SerializeField]
    private UIRoot _root = null;
    [SerializeField]
    private float baseGuiVerticalSize = 768f;

    [SerializeField]
    private float _uiScaleMultiplier = 1f;

    private const string postfixSd = "_sd";
    private const string postfixHd = "_hd";

    void Awake()
    {
        LoadUiAtlas();
    }

    void Start()
    {
        SetGuiResolution();
    }


    private void SetGuiResolution()
    {
        // Screen DPI relative to 264, times the multiplier, or 1 when Unity reports no DPI; the
        // value is written to the log.
        float dpiScale = (Screen.dpi > 0) ? Screen.dpi / 264.0f * _uiScaleMultiplier : 1;
        Debug.Log("The DPI of the screen is: " + Screen.dpi + " dpiScale: " + dpiScale);

        // For example, a 1280x720 screen with multiplier 1 gives a manual height of 720.
        _root.manualHeight = (int)(Mathf.Min(Screen.width, Screen.height) * _uiScaleMultiplier);        

        Debug.Log("GUI scaled to screen height: " + _root.manualHeight);
    }

    private void LoadUiAtlas()
    {
        // Load all uiatlasses to adjust to the right resolution
        UIAtlas[] uiAtlasses = Resources.FindObjectsOfTypeAll(typeof(UIAtlas)) as UIAtlas[];
        foreach (UIAtlas atlas in uiAtlasses)
        {
            if (atlas.name.Contains("_rf"))
            {
                UIAtlas replacementAtlas = GetAtlasForCurrentResolution(atlas);
                atlas.replacement = replacementAtlas;
            }
        }
    }

    private UIAtlas GetAtlasForCurrentResolution(UIAtlas atlasRef)
    {
        string postfix = string.Empty;
        // Screens at least 640 pixels high get the HD variant; for example, an atlas named UI_rf
        // on a 768-high screen loads Atlasses/UI_hd.
        if (Screen.height >= 640)
        {
            postfix = postfixHd;
        }
        else
        {
            postfix = postfixSd;
        }

        string p = "Atlasses/" + atlasRef.name.Replace("_rf", postfix);
        Debug.Log("path: " + p);


        UIAtlas returnAtlas = Resources.Load(p, typeof(UIAtlas)) as UIAtlas;
        return returnAtlas;
    }

}
