/*
 * On each enable, puts alphaTexture into the UITexture on the same GameObject, if it has one.
 */
using UnityEngine;

public class avatarAlphaSetter : MonoBehaviour
{
    public Texture alphaTexture;
    UITexture ui_texture;

	void OnEnable () {
        	ui_texture = GetComponent<UITexture>();
		if (ui_texture != null) {
            ui_texture.mainTexture = alphaTexture;
		}
	}	
}
