/*
 * Static helpers that create car objects from Resources prefabs and apply rims, paint and vinyl to
 * them. Full-detail cars are set up through their BaseWheelChanger and BaseMaterialManager
 * children. Road cars load an LOD prefab and hand the settings to CarViewSettings.
 */
using Assets.Scripts.Common.Sound;
using DataModel.DataSpace;
using UnityEngine;

public static class CarInitializer
{
	public static GameObject GetCarPrefab(CarId carId)
	{
		string resourcePath = CarClientOptions.GetResourcePath(carId);
		return Resources.Load(resourcePath) as GameObject;
	}

	public static GameObject InitializeCar(CarId car, ColorId color, VinylId vinyl, DisksId disk)
    {
        // Rims are placed before the paint. The car prefab must contain both manager components in
        // its children, or the calls below throw on null.
        GameObject carObject = InitializeCar(car);
		ApplyWheel(carObject, disk);
		ApplyVisual(carObject, car, color, vinyl);
		return carObject;
    }

    public static GameObject InitializeCar(CarId carId)
    {
		GameObject prefab = GetCarPrefab(carId);

        return Object.Instantiate(prefab) as GameObject;
    }

	public static void ApplyVisual(GameObject car, CarId carId, ColorId color, VinylId vinyl)
	{
		BaseMaterialManager materialManager = car.GetComponentInChildren<BaseMaterialManager>();
		materialManager.SetCar(carId);
		materialManager.PlaceColor(color, true);
		materialManager.PlaceVinyl(vinyl);
	}

	public static void ApplyWheel(GameObject car, DisksId diskId)
	{
		BaseWheelChanger wheelChanger = car.GetComponentInChildren<BaseWheelChanger>();
		wheelChanger.placeRims(diskId);
	}

	public static GameObject InitializeRoadCar(CarId car, ColorId color, VinylId vinyl, DisksId disk)
	{
		string prefabPath = CarClientOptions.GetResourceLODPath(car);
		// The loaded LOD prefab is instantiated right away, so "prefab" holds the scene instance,
		// and a CarViewSettings component is added if it lacks one.
		GameObject prefab = Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
	    CarViewSettings viewSettings = prefab.GetComponent<CarViewSettings>();
		if (viewSettings == null)
			viewSettings = prefab.AddComponent<CarViewSettings>();

		viewSettings.Init(car, color, vinyl, disk);
		return prefab;
	}
}
