// Stand-in for NGUI's UITexture: a widget showing a texture through its material.
using UnityEngine;

public class UITexture : UIWidget
{
	public Material material;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	Texture mTexture;

	public Texture mainTexture
	{
		get { return (material != null && material.mainTexture != null) ? material.mainTexture : mTexture; }
		set
		{
			mTexture = value;
			if (material != null) material.mainTexture = value;
		}
	}
}
