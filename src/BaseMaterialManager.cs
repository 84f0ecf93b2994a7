/*
 * Manages how a car's paint and vinyl look, writing paint parameters into the instanced body
 * material and, when present, the vinyl overlay material. Start must run first: it finds the body
 * and light materials and prepares the vinyl object. A paint change either copies a reference
 * material's values at once (force) or animates the public parameter fields with HOTween. While
 * the animation runs, Update copies those fields into the materials each frame. Vinyl textures
 * arrive asynchronously through AssetBundleManager, and a request counter makes sure only the most
 * recent request is applied.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class BaseMaterialManager : MonoBehaviour 
{
	[SerializeField] protected DataModel.DataSpace.CarId curVisibleCar;
	public GameObject bodyObject;
    public GameObject vinylObject;
    public Texture mainTexture;
    public Texture AoTexture;
	public Renderer goundAO_plane;
	public Texture groundAOtex;
    protected Material bodyMaterial;
    protected Material currentMaterial;
    protected Material lightsMaterial;

    /// <summary>
    /// Set when a non-forced paint change starts its tweens and cleared by the first tween's
    /// completion callback. While it is true, Update pushes the fields below into the materials
    /// every frame.
    /// </summary>
    protected bool isTweening;

    /// <summary>
    /// HOTween writes these fields through Prop by field name, so renaming one breaks the matching
    /// string in SetColorToChangeTo.
    /// </summary>
    [HideInInspector]
    public Color mainColor;
    [HideInInspector]
    public float fresnel_pow;
    [HideInInspector]
    public float fresnel_scale;
    [HideInInspector]
    public float reflection_pow;
    [HideInInspector]
    public float metall_pow;
    [HideInInspector]
    public Color candyColor;
    [HideInInspector]
    public float cfresnel_pow;
    [HideInInspector]
    public float cfresnel_scale;

    protected List<Tweener> tweens;

    public Material defaultShopMaterial;

    public List<Material> allowedMaterials;    //materials that will be displayed in menu

    public List<Texture> vinyls;

    protected DataModel.DataSpace.VinylId currentVinyl;

    /// <summary>
    /// Every PlaceVinyl call increments this, including calls for None. A download callback applies
    /// its texture only if the number it captured still matches, so an older download that finishes
    /// late is dropped.
    /// </summary>
    private int vinylRequest;

    public float timeToTween = 1;

    [HideInInspector]
    public bool saveResult = true;

	/// <summary>
	/// Resets the paint to the default shop material immediately, with no tween, and then reapplies
	/// the stored currentVinyl. The material name must already be lower case for getColorId to find
	/// it.
	/// </summary>
	public void SetCar(DataModel.DataSpace.CarId car)
	{
		curVisibleCar = car;
		PlaceColor(getColorId(defaultShopMaterial.name), true);
		PlaceVinyl(currentVinyl);
	}

    protected virtual void Start()
    {
		// Reading renderer.materials returns per-renderer material instances, so the edits below
		// affect only this car. Materials are matched by substring, and a later match overwrites
		// an earlier one.
		foreach (Material _material in bodyObject.renderer.materials)
        {
			if (_material.name.Contains("body")) bodyMaterial = _material;
			if (_material.name.Contains("light")) lightsMaterial = _material;
        }

        if (vinylObject != null)
        {
            // The vinyl stays hidden until a download callback supplies a texture.
            vinylObject.SetActive(false);
            currentMaterial = vinylObject.renderer.material;
        }


        
        tweens = new List<Tweener>();
        
        if(lightsMaterial!=null) lightsMaterial.mainTexture = mainTexture;
        // Unlike the lights, bodyMaterial is used without a null check, so the body renderer needs
        // a material whose name contains "body".
        bodyMaterial.SetTexture("_AOTex", AoTexture);
		goundAO_plane.material.mainTexture = groundAOtex;
    }

    protected virtual void Update()
    {
        if (isTweening)
            setColorParams();
    }

    /// <summary>
    /// The body receives every parameter. The vinyl material gets the same shading values but a
    /// fixed black _Color, so only the vinyl texture supplies its colour.
    /// </summary>
    protected void setColorParams()
    {
            bodyMaterial.SetVector("_Color", mainColor);
            bodyMaterial.SetFloat("_Fresnel_pow", fresnel_pow);
            bodyMaterial.SetFloat("_Fresnel_scale", fresnel_scale);
            bodyMaterial.SetFloat("_Reflection_pow", reflection_pow);
            bodyMaterial.SetFloat("_Metall_pow", metall_pow);
            bodyMaterial.SetVector("_CandyColor", candyColor);
            bodyMaterial.SetFloat("_CFresnel_pow", cfresnel_pow);
            bodyMaterial.SetFloat("_CFresnel_scale", cfresnel_scale);


        if (currentMaterial != null)
        {
            currentMaterial.SetVector("_Color", Color.black);
            currentMaterial.SetFloat("_Fresnel_pow", fresnel_pow);
            currentMaterial.SetFloat("_Fresnel_scale", fresnel_scale);
            currentMaterial.SetFloat("_Reflection_pow", reflection_pow);
            currentMaterial.SetFloat("_Metall_pow", metall_pow);
            currentMaterial.SetVector("_CandyColor", candyColor);
            currentMaterial.SetFloat("_CFresnel_pow", cfresnel_pow);
            currentMaterial.SetFloat("_CFresnel_scale", cfresnel_scale);
        }

        
    }

    public void PlaceVinyl(DataModel.DataSpace.VinylId vinylId)
    {
        var vinyl = vinylId.ToString().ToLower();
        // The counter is bumped before the None check, so choosing None also cancels any download
        // still in flight.
        var request = ++vinylRequest;

        if (vinylId == DataModel.DataSpace.VinylId.None)
        {
            if (vinylObject != null)
            {
                vinylObject.SetActive(false);
            }
            return;
        }

        var vinylResource = new AssetInfo(CarClientOptions.GetVinilResourcePath(vinylId), vinyl, 1);
        // The lambda captures this call's request number. Example: calls numbered 3 and then 4 are
        // made, and 3 finishes last. Its number no longer equals vinylRequest (4), so it is
        // ignored.
        vinylResource.DownloadCallback += obj => { if (request == vinylRequest) AssetInfoOnDownloadCallback(obj); };
        AssetBundleManager.Instance.AddToDownload(vinylResource);
    }

    void AssetInfoOnDownloadCallback(UnityEngine.Object obj)
    {
        if (currentMaterial == null) return;
        var vinylTexture = obj as Texture;
        currentMaterial.mainTexture = vinylTexture;
        vinylObject.SetActive(true);
        Resources.UnloadUnusedAssets();
    }

    public virtual void PlaceColor(DataModel.DataSpace.ColorId colorId, bool force = false)
    {
        var color = colorId.ToString().ToLower();

        Material referalMaterial;
        // The garage and the shop load different material sets under the same lower-case colour
        // name. The loaded material must exist, because SetColorToChangeTo reads from it without a
        // null check.
        if (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE)
        {
            referalMaterial = Resources.Load("CarpaintMaterials/" + color) as Material;
        } else {
            referalMaterial = Resources.Load("CarpaintMaterials/Shop/" + color) as Material;
        }

		SetColorToChangeTo(referalMaterial, force);

        Resources.UnloadUnusedAssets();
    }

    protected void SetColorToChangeTo(Material referalMaterial, bool force = false)
    {
        // Killing the running tweens before clearing the list stops a new paint change from
        // fighting an unfinished one over the same fields.
        if (tweens.Count > 0)
        {
            if (tweens.Count > 0)
            {
                foreach (var twn in tweens)
                {
                    twn.Kill();
                }
            }
        }
        tweens.Clear();

        Color mtrMainColor = referalMaterial.GetVector("_Color");
        Color mtrCandyColor;

        // A forced change copies all values and writes them at once, with isTweening left as it
        // was.
        if (force)
        {
            mainColor = mtrMainColor;
            fresnel_pow = referalMaterial.GetFloat("_Fresnel_pow");
            fresnel_scale = referalMaterial.GetFloat("_Fresnel_scale");
            reflection_pow = referalMaterial.GetFloat("_Reflection_pow");
            metall_pow = referalMaterial.GetFloat("_Metall_pow");
            mtrCandyColor = referalMaterial.GetVector("_CandyColor");
            candyColor = mtrCandyColor;
            cfresnel_pow = referalMaterial.GetFloat("_CFresnel_pow");
            cfresnel_scale = referalMaterial.GetFloat("_CFresnel_scale");

            setColorParams();
        }
        else
        {
            // Only this first tween carries OnComplete. All tweens share timeToTween, so its
            // completion marks the end of the whole change.
            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("mainColor", mtrMainColor, false).Ease(EaseType.EaseInOutCubic).OnComplete(OnTweenComplete)));


            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("fresnel_pow", referalMaterial.GetFloat("_Fresnel_pow"), false).Ease(EaseType.EaseInOutCubic)));
            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("fresnel_scale", referalMaterial.GetFloat("_Fresnel_scale"), false).Ease(EaseType.EaseInOutCubic)));
            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("reflection_pow", referalMaterial.GetFloat("_Reflection_pow"), false).Ease(EaseType.EaseInOutCubic)));
            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("metall_pow", referalMaterial.GetFloat("_Metall_pow"), false).Ease(EaseType.EaseInOutCubic)));

            mtrCandyColor = referalMaterial.GetVector("_CandyColor");
            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("candyColor", mtrCandyColor, false).Ease(EaseType.EaseInOutCubic)));

            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("cfresnel_pow", referalMaterial.GetFloat("_CFresnel_pow"), false).Ease(EaseType.EaseInOutCubic)));
            tweens.Add(HOTween.To(this, timeToTween, new TweenParms().Prop("cfresnel_scale", referalMaterial.GetFloat("_CFresnel_scale"), false).Ease(EaseType.EaseInOutCubic)));

            isTweening = true;
        }
    }

    void OnTweenComplete()
    {
        isTweening = false;
    }

    /// <summary>
    /// Matches the lower-cased enum names against materialName as given, without lowering it.
    /// Example: "red" matches ColorId.Red, but "Red" matches nothing and returns Silver.
    /// </summary>
    public static DataModel.DataSpace.ColorId getColorId(string materialName)
    {
        foreach (DataModel.DataSpace.ColorId item in System.Enum.GetValues(typeof(DataModel.DataSpace.ColorId)))
        {
            if(item.ToString().ToLower() == materialName)
            {
                return item;
            }            
        }
        return DataModel.DataSpace.ColorId.Silver;
    }
}
