/*
 * Turns the global fog setting on or off to match this component's enabled flag for one camera's
 * render, then restores it.
 */
using UnityEngine;

public class fogEnabler : MonoBehaviour {

	private bool revertFogState;
	
	private void OnPreRender()
	{
		// The saved value is put back in OnPostRender, so other cameras keep the scene's own fog
		// setting.
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = enabled;
	}
	
	private void OnPostRender()
	{
		RenderSettings.fog = revertFogState;
	}
}
