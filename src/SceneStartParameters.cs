/*
 * Applies this object's fog, ambient light and camera background settings to the scene once at
 * start.
 */
using UnityEngine;

public class SceneStartParameters : MonoBehaviour
{
	public float fogStart;
	public float fogEnd;
	public Color fogColor;
	public Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	public float fogDensity;
	public FogMode fogMode = FogMode.ExponentialSquared;

	void Start ()
	{
        // Zero or negative density turns fog off for every mode, including linear.
        if(fogDensity <= 0.0f)
        {
            RenderSettings.fog = false;
            return;
        }

	    // Linear fog with both distances at zero leaves the render settings unchanged.
	    if (fogMode == FogMode.Linear && 
            fogEnd == 0f && 
            fogStart == 0f)
	    {
	        return;
	    }

		RenderSettings.fogMode = fogMode;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogEndDistance = fogEnd;
		RenderSettings.fogStartDistance = fogStart;
		RenderSettings.fog = true;
		RenderSettings.ambientLight = ambientLight;
		Camera.main.backgroundColor = fogColor;
	}
}
