/*
 * Applies a car's chosen paint and vinyl to its body when Init is called. Init stores the ids,
 * takes the vinyl object, diffuse texture and nitro object from the CarController on the same
 * object, then runs SetColor and SetVinyl. SetColor copies the color and a two-level reflection
 * value from a material in Resources into the body's paint material. SetVinyl queues an asset
 * bundle download whose callback shows the vinyl with the downloaded texture or hides it.
 */
using System;
using System.Linq;
using DataModel.DataSpace;
using ME;
using UnityEngine;

public class CarViewSettings : MonoBehaviour
{
	public CarId car;
	public ColorId color;
	public VinylId vinyl;
	public DisksId disk;

	[SerializeField] private Renderer carBody;
	private Material carPaint;
	private GameObject vinylObject;
	private Texture2D diffuseTexture;
	public GameObject nitro;

	public void Init(CarId carId, ColorId colorId, VinylId vinylId, DisksId diskId)
	{
		car = carId;
		color = colorId;
		vinyl = vinylId;
		disk = diskId;

		vinylObject = GetComponent<CarController>().vinylObject;
		diffuseTexture = GetComponent<CarController>().diffuseTexture;
		nitro = GetComponent<CarController>().NitroVFX.gameObject;

		// SetColor needs diffuseTexture and the download callback needs vinylObject, so both must
		// be read from the CarController before these calls.
		SetColor();
		SetVinyl();
	}

	void SetVinyl()
	{
		// An id whose byte value is 0 loads the asset named "diffuse"; any other id loads its
		// lowercased enum name.
		var vinylName = (byte) vinyl == 0 ? "diffuse" : vinyl.ToString().ToLower();
		var vinyl_asset = new AssetInfo(CarClientOptions.GetVinilResourcePath(vinyl), vinylName, 1);
		vinyl_asset.DownloadCallback += obj => AssetInfoOnDownloadCallback(obj);
		AssetBundleManager.Instance.AddToDownload(vinyl_asset);
	}

	void SetColor()
	{
		carBody = GetComponent<SmoothFollow>().carBody.renderer;
		// First throws if no material name contains "body".
		carPaint = carBody.materials.First(mat => mat.name.ToLower().Contains("body"));
		carPaint.mainTexture = diffuseTexture;

		// MATERIAL COLOR SETUP
		var colorString = color.ToString().ToLower();
		var targetMaterial = Resources.Load("CarpaintMaterials/" + colorString) as Material;
		carPaint.color = (Color) targetMaterial.GetVector("_RaceColor");
		var reflection = targetMaterial.GetFloat("_Reflection_pow");
		// Collapses the source reflection to two levels: 0.4 becomes 0.05, while 0.5 or 0.8
		// becomes 0.3.
		reflection = reflection < 0.5f ? 0.05f : 0.3f;
		carPaint.SetFloat("_Reflection_pow", reflection);
		// Materials whose name contains "absmet" override that with -0.25.
		if (targetMaterial.name.ToLower().Contains("absmet")) carPaint.SetFloat("_Reflection_pow", -0.25f);
		vectorSet.instance.mats.Add(carPaint);
	}

	public void AssetInfoOnDownloadCallback(UnityEngine.Object obj)
	{
		var texture = obj as Texture;
		// A null result or a non-texture object hides the vinyl instead.
		if (vinylObject != null && texture != null)
		{
			vinylObject.renderer.material.mainTexture = texture;
			vinylObject.SetActive(true);
		}
		else if (vinylObject != null) vinylObject.SetActive(false);
	}
}
