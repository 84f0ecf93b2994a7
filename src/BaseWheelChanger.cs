/*
 * Builds a car's wheels at runtime under four wheel-anchor transforms. Start runs only when all
 * four anchors are set. It puts a tyre and a rim on each anchor and then attaches a brake to each
 * rim. The rim model comes from a default prefab or, for a chosen DisksId, from Resources.
 * Changing rims destroys the four rim instances and rebuilds them, brakes included; the tyres are
 * left as they are.
 */
using UnityEngine;

public class BaseWheelChanger : MonoBehaviour
{
    public GameObject tirePrefab;
    public GameObject brakesPrefab;
    
    private GameObject currentRim_instance;
    public GameObject defaultRim_prefab;
    public DataModel.DataSpace.DisksId currentRimId;

    public Transform frontRight;
    public Transform frontLeft;
    public Transform rearRight;
    public Transform rearLeft;

    /// <summary>
    /// These are never assigned in this class, so insertBrake receives null for each one and
    /// instantiates a new brake.
    /// </summary>
    private readonly GameObject frontRight_brake;
    private readonly GameObject frontLeft_brake;
    private readonly GameObject rearRight_brake;
    private readonly GameObject rearLeft_brake;

    private GameObject frontRight_rim;
    private GameObject frontLeft_rim;
    private GameObject rearRight_rim;
    private GameObject rearLeft_rim;

    // Use this for initialization
    protected virtual void Start()
    {
        // If any anchor is missing, no wheel parts are created, and later rim updates would
        // dereference null anchors.
        if (frontLeft && frontRight && rearLeft && rearRight)
        {
            InstantiateTyres();
            InstantiateRims();
            PlaceBreakes();
        }
    }

    private void InstantiateTyres()
    {
        GameObject temptyre = Instantiate(tirePrefab, frontLeft.position, frontLeft.rotation) as GameObject;
        temptyre.transform.parent = frontLeft;
        // Reset after parenting so the part keeps the prefab's own size instead of one that
        // compensates for the anchor's scale.
        temptyre.transform.localScale = Vector3.one;

        temptyre = Instantiate(tirePrefab, frontRight.position, frontRight.rotation) as GameObject;
        temptyre.transform.parent = frontRight;
        temptyre.transform.localScale = Vector3.one;

        temptyre = Instantiate(tirePrefab, rearLeft.position, rearLeft.rotation) as GameObject;
        temptyre.transform.parent = rearLeft;
        temptyre.transform.localScale = Vector3.one;

        temptyre = Instantiate(tirePrefab, rearRight.position, rearRight.rotation) as GameObject;
        temptyre.transform.parent = rearRight;
        temptyre.transform.localScale = Vector3.one;
    }

    private void InstantiateRims()
    {
        // Frees a previously loaded non-default rim asset before a different one is loaded.
        if (currentRim_instance != defaultRim_prefab)
            Resources.UnloadUnusedAssets();

		// None means the prefab assigned in the inspector. Any other id is loaded from the path
		// CarClientOptions gives for it.
		if (currentRimId == DataModel.DataSpace.DisksId.None)
        {
            currentRim_instance = defaultRim_prefab;
        }
        else 
		{
			string resourcePath = CarClientOptions.GetDiskResourcePath(currentRimId);
			currentRim_instance = Resources.Load(resourcePath) as GameObject;
		}

        frontLeft_rim = Instantiate(currentRim_instance, frontLeft.position, frontLeft.rotation) as GameObject;
        frontLeft_rim.transform.parent = frontLeft;
        frontLeft_rim.transform.localScale = Vector3.one;

        frontRight_rim = Instantiate(currentRim_instance, frontRight.position, frontRight.rotation) as GameObject;
        frontRight_rim.transform.parent = frontRight;
        frontRight_rim.transform.localScale = Vector3.one;

        rearLeft_rim = Instantiate(currentRim_instance, rearLeft.position, rearLeft.rotation) as GameObject;
        rearLeft_rim.transform.parent = rearLeft;
        rearLeft_rim.transform.localScale = Vector3.one;

        rearRight_rim = Instantiate(currentRim_instance, rearRight.position, rearRight.rotation) as GameObject;
        rearRight_rim.transform.parent = rearRight;
        rearRight_rim.transform.localScale = Vector3.one;
    }

    private void insertBrake(GameObject brake, GameObject wheel, Transform placer)
    {
        if (brake == null)
        {
            // The brake is placed at the rim's first child, so every rim prefab needs at least one
            // child transform.
            brake = Instantiate(brakesPrefab, wheel.transform.GetChild(0).transform.position, placer.rotation) as GameObject;
        }
        else
        {
            brake.transform.position = wheel.transform.GetChild(0).transform.position;
            brake.transform.rotation = placer.rotation;
        }
        
        // Parenting the brake to the rim means destroying the rim in updateRims also removes its
        // brake.
        brake.transform.parent = wheel.transform;
    }

    private void PlaceBreakes()
    {
        insertBrake(frontLeft_brake, frontLeft_rim, frontLeft);
        insertBrake(frontRight_brake, frontRight_rim, frontRight);
        insertBrake(rearLeft_brake, rearLeft_rim, rearLeft);
        insertBrake(rearRight_brake, rearRight_rim, rearRight);
    }

    [ContextMenu("Update RIMs")]
    public void updateRims()
    {
        // DestroyImmediate removes the rims at once, so the rebuild below does not run alongside
        // the old objects, and it also works from the editor context menu.
        DestroyImmediate(frontLeft_rim);
        frontLeft_rim = null;
        DestroyImmediate(frontRight_rim);
        frontRight_rim = null;
        DestroyImmediate(rearLeft_rim);
        rearLeft_rim = null;
        DestroyImmediate(rearRight_rim);
        rearRight_rim = null;

        InstantiateRims();
        PlaceBreakes();
    }

    public void placeRims(DataModel.DataSpace.DisksId newRimsId)
    {
        // Choosing the current id again does nothing, which avoids destroying and rebuilding
        // identical rims.
        if (currentRimId == newRimsId)
            return;

        currentRimId = newRimsId;
        updateRims();
    }
}
