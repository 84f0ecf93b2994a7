/*
 * On click, loads the previous scene through the Loading scene, unless disabled.
 */
using UnityEngine;

public class BackLevelButton : MonoBehaviour
{

	void OnClick()
	{
		if (!enabled) {
			return;
		}
        LoaderVFX.SceneToLoad = WindowsStack.PreviousScene;
		Application.LoadLevel("Loading");
    }
}
