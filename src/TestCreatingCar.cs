/*
 * Runs in edit mode. Its context-menu commands build a car, full or road variant, from the chosen
 * car, color, vinyl and disk ids, first destroying the car the previous command built.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestCreatingCar : MonoBehaviour
{
    public DataModel.DataSpace.CarId carid;
    public DataModel.DataSpace.ColorId colorId;
    public DataModel.DataSpace.DisksId diskId;
    public DataModel.DataSpace.VinylId vinylId;
    /// <summary>
    /// Static, so the last car is shared by every instance of this component.
    /// </summary>
    static GameObject lastCar = null;

    [ContextMenu("Update Configuration")]
    public void CreateCar()
    {
        if (lastCar != null)
        {
            NGUITools.Destroy(lastCar);
        }
        lastCar = CarInitializer.InitializeCar(carid, colorId, vinylId, diskId);
    }

    [ContextMenu("Update Lod Configuration")]
    public void CreateLodCar()
    {
        if (lastCar != null)
        {
            NGUITools.Destroy(lastCar);
        }
        lastCar = CarInitializer.InitializeRoadCar(carid, colorId, vinylId, diskId);
    }
}
