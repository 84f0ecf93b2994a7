/*
 * Maps car, rim and vinyl identifiers to the strings the client uses to find their art: logo
 * names, texture paths under GUI/Textures, and prefab paths under the car folders. Each lookup is
 * a read-only static dictionary filled once at type initialization. Each public getter reads one
 * dictionary with the indexer, so an identifier with no entry in that table throws
 * KeyNotFoundException rather than returning null. The tables do not all cover the same
 * identifiers, so one getter can succeed for an id while another fails for the same id.
 */
using UnityEngine;
using System.Collections.Generic;
using DataModel.DataSpace;
public static class CarClientOptions
{
#region Icons
    /// <summary>
    /// Logo names keyed by car. Several cars share one name: Audi, Subaru, Jaguar and Pagani all
    /// give logo_r8, and Viper and Toyota both give logo_challenger. LockedCar has no entry here.
    /// </summary>
    private static readonly Dictionary<CarId, string> iconDictionary = new Dictionary<CarId, string>(){
	    {CarId.Golf, "logo_golf"},
		{CarId.Z350, "logo_350z"}, 
		{CarId.Audi, "logo_r8"},
		{CarId.Subaru, "logo_r8"},
        {CarId.Jaguar, "logo_r8"},
        {CarId.Pagani, "logo_r8"},
        {CarId.Corvette1, "logo_corvette"},
        {CarId.Dolorean, "logo_corvette"},
        {CarId.Viper, "logo_challenger"},
        {CarId.Toyota, "logo_challenger"},
		{CarId.BMW, "logo_bmw"}, 
		{CarId.BMWz4, "logo_bmwz4"},
		{CarId.Camaro, "chevrolet_logo"},
		{CarId.Corvette, "logo_corvette"},
		{CarId.Challenger, "logo_challenger"},
		{CarId.Ferrari, "logo_ferrari"},
        {CarId.Buffalo, "shelby_logo"},
		{CarId.Aventador, "logo_aventador"},
        {CarId.LancerX, "logo_lancer"},
        {CarId.Skyline, "logo_gtr"},
        {CarId.GTO, "logo_pontiac"},
        {CarId.Koenigsegg, "logo_koeniggsegg"},
		{CarId.SLS_AMG, "logo_mercedes"}
};

	/// <summary>
	/// Returns the logo name for the car and throws KeyNotFoundException for any CarId missing from
	/// the table above, LockedCar included.
	/// </summary>
	public static string GetIconName(CarId carId)
	{
		return iconDictionary[carId];
	}
#endregion

#region CarIcons

    /// <summary>
    /// Brand badge texture paths keyed by car. Cars of one brand share a path, so BMW and BMWz4
    /// both give GUI/Textures/CarBrandIcons/bmw.
    /// </summary>
    private static readonly Dictionary<CarId, string> carIconDictionary = new Dictionary<CarId, string>()
    {
        {CarId.Golf, "GUI/Textures/CarBrandIcons/volkswagen"},
        {CarId.Z350, "GUI/Textures/CarBrandIcons/nissan"}, 
        {CarId.Audi, "GUI/Textures/CarBrandIcons/audi"},
        {CarId.Subaru, "GUI/Textures/CarBrandIcons/subaru"},
        {CarId.Jaguar, "GUI/Textures/CarBrandIcons/jaguar"},
        {CarId.Pagani, "GUI/Textures/CarBrandIcons/pagani"},
        {CarId.Corvette1, "GUI/Textures/CarBrandIcons/corvette"},
        {CarId.Dolorean, "GUI/Textures/CarBrandIcons/dolorean"},
        {CarId.Viper, "GUI/Textures/CarBrandIcons/dodge_viper"},
        {CarId.Toyota, "GUI/Textures/CarBrandIcons/toyota"},
        {CarId.BMW, "GUI/Textures/CarBrandIcons/bmw"}, 
        {CarId.BMWz4, "GUI/Textures/CarBrandIcons/bmw"},
        {CarId.Camaro, "GUI/Textures/CarBrandIcons/chevrolet"},
        {CarId.Corvette, "GUI/Textures/CarBrandIcons/corvette"},
        {CarId.Challenger, "GUI/Textures/CarBrandIcons/dodge"},
        {CarId.Ferrari, "GUI/Textures/CarBrandIcons/ferrari"},
        {CarId.Buffalo, "GUI/Textures/CarBrandIcons/ford"},
        {CarId.Aventador, "GUI/Textures/CarBrandIcons/lamborghini"},
        {CarId.LancerX, "GUI/Textures/CarBrandIcons/mitsubishi"},
        {CarId.Skyline, "GUI/Textures/CarBrandIcons/nissan"},
        {CarId.GTO, "GUI/Textures/CarBrandIcons/pontiac"},
        {CarId.Koenigsegg, "GUI/Textures/CarBrandIcons/koenigsegg"},
        {CarId.SLS_AMG, "GUI/Textures/CarBrandIcons/mercedes"}
    };

    /// <summary>
    /// Returns the brand texture path with no fallback, so LockedCar throws here.
    /// </summary>
    public static string GetCarIconResourcePath(CarId carId)
    {
        return carIconDictionary[carId];
    }

#endregion

#region Car Prefabs
    /// <summary>
    /// Prefab paths keyed by car, each made of the car's folder followed by a file name ending in
    /// prefab_. This table and the common path table are the only two with a LockedCar entry, so a
    /// locked car can be spawned but has no icon or LOD path.
    /// </summary>
    private static readonly Dictionary<CarId, string> resourcePathDictionary = new Dictionary<CarId, string>()
    {
	    {CarId.Golf, "Golf/golf_prefab_"},
	    {CarId.Z350, "350Z/350z_prefab_"}, 
	    {CarId.Audi, "AudiR8/audi_r8_prefab_"},
        {CarId.Subaru, "Subaru_STI/subaru_sti_prefab_"},
        {CarId.Jaguar, "Jaguar_FType/jaguar_ftype_prefab_"},
        {CarId.Pagani, "Pagani_Huayra/car_pagani_huayra_prefab_"},
        {CarId.Corvette1, "CorvetteC6/car_corvette_c6_prefab_"},
        {CarId.Dolorean, "Dolorean/car_dmc_delorean_prefab_"},
        {CarId.Viper, "Dodge_Viper_SRT/dodge_viper_srt_prefab_"},
        {CarId.Toyota, "Toyota_Supra/car_toyota_supra_prefab_"},
	    {CarId.BMW, "BMWm6/Bmw6_prefab_"}, 
	    {CarId.BMWz4, "Z4/z4_prefab_"},
	    {CarId.Camaro, "Camaro/camaro_prefab_"},
	    {CarId.Corvette, "Corvette/corvette_c7_prefab_"},
	    {CarId.Challenger, "Challenger/car_changer_prefab_"},
	    {CarId.Ferrari, "Ferrari/ferrari458_prefab_"},
        {CarId.Buffalo, "Buffalo/car_buffalo_prefab_"},
	    {CarId.Aventador, "Lamborghini/aventador_prefab_"},
        {CarId.LancerX, "LancerX/lancerX_prefab_"},
        {CarId.Skyline, "GTR/Nissan_GTR_prefab_"},
        {CarId.GTO, "Pontiac/Pontiac_firebird_prefab_"},
        {CarId.Koenigsegg, "Koenigsegg/koeniggsegg_prefab_"},
	    {CarId.SLS_AMG, "MercedesSLS/sls_amg_prefab_"},
        {CarId.LockedCar, "LockedCar/Cloth_prefab_"}
    };

    /// <summary>
    /// Holds the folder part of each prefab path, ending in a slash; for Golf it is Golf/, the
    /// leading part of Golf/golf_prefab_. When adding a car, keep this table in step with the
    /// prefab table above.
    /// </summary>
    private static readonly Dictionary<CarId, string> resourceCommonPathDictionary = new Dictionary<CarId, string>(){
	    {CarId.Golf, "Golf/"},
	    {CarId.Z350, "350Z/"}, 
	    {CarId.Audi, "AudiR8/"},
        {CarId.Subaru, "Subaru_STI/"},
        {CarId.Jaguar, "Jaguar_FType/"},
        {CarId.Pagani, "Pagani_Huayra/"},
        {CarId.Corvette1, "CorvetteC6/"},
        {CarId.Dolorean, "Dolorean/"},
        {CarId.Viper, "Dodge_Viper_SRT/"},
        {CarId.Toyota, "Toyota_Supra/"},
	    {CarId.BMW, "BMWm6/"}, 
	    {CarId.BMWz4, "Z4/"},
	    {CarId.Camaro, "Camaro/"},
	    {CarId.Corvette, "Corvette/"},
	    {CarId.Challenger, "Challenger/"},
	    {CarId.Ferrari, "Ferrari/"},
        {CarId.Buffalo, "Buffalo/"},
	    {CarId.Aventador, "Lamborghini/"},
        {CarId.LancerX, "LancerX/"},
        {CarId.Skyline, "GTR/"},
        {CarId.GTO, "Pontiac/"},
        {CarId.Koenigsegg, "Koenigsegg/"},
	    {CarId.SLS_AMG, "MercedesSLS/"},
        {CarId.LockedCar, "LockedCar/"}
};

	/// <summary>
	/// Level-of-detail prefab names keyed by car, each starting with _LODs/ and carrying no car
	/// folder of its own. LockedCar is absent.
	/// </summary>
	private static readonly Dictionary<CarId, string> resourceLODPathDictionary = new Dictionary<CarId, string>(){
	    {CarId.Golf, "_LODs/car_vwgolf_LOD_prefab"},
	    {CarId.Z350, "_LODs/car_nissan350z_LOD_prefab"}, 
	    {CarId.Audi, "_LODs/car_audi_LOD_prefab"},
        {CarId.Subaru, "_LODs/car_subaru_sti_LOD_prefab"},
        {CarId.Jaguar, "_LODs/car_jaguar_ftype_LOD_prefab"},
        {CarId.Pagani, "_LODs/car_pagani_LOD_prefab"},
        {CarId.Corvette1, "_LODs/car_corvette_c6_LOD_prefab"},
        {CarId.Dolorean, "_LODs/car_dmc_dolorean_LOD_prefab"},
        {CarId.Viper, "_LODs/car_viper_LOD_prefab"},
        {CarId.Toyota, "_LODs/car_toyota_LOD_prefab"},
	    {CarId.BMW, "_LODs/car_bmwM6_LOD_prefab"}, 
	    {CarId.BMWz4, "_LODs/car_bmwZ4_LOD_prefab"},
	    {CarId.Camaro, "_LODs/car_camaro_LOD_prefab"},
	    {CarId.Corvette, "_LODs/car_corvette_LOD_prefab"},
	    {CarId.Challenger, "_LODs/car_dodge_challenger_LOD_prefab"},
	    {CarId.Ferrari, "_LODs/car_ferrari_LOD_prefab"},
        {CarId.Buffalo, "_LODs/car_buffalo_LOD_prefab"},
	    {CarId.Aventador, "_LODs/car_aventador_LOD_prefab"},
        {CarId.LancerX, "_LODs/car_lancerx_LOD_prefab"},
        {CarId.Skyline, "_LODs/car_nissangtr_LOD_prefab"},
        {CarId.GTO, "_LODs/car_pontiac_LOD_prefab"},
        {CarId.Koenigsegg, "_LODs/car_konigsegg_LOD_prefab"},
	    {CarId.SLS_AMG, "_LODs/car_mercedessls_LOD_prefab"},
};

	/// <summary>
	/// Returns the full prefab path that CarLoader.Load passes straight to Resources.Load. The
	/// string must name an asset under a Resources folder, or the load returns null.
	/// </summary>
	public static string GetResourcePath(CarId carId)
	{
		return resourcePathDictionary[carId];
	}

	/// <summary>
	/// Returns only the folder part, so Skyline gives GTR/.
	/// </summary>
	public static string GetCommonResourcePath(CarId carId)
	{
		return resourceCommonPathDictionary[carId];
	}

	/// <summary>
	/// Returns the LOD prefab name; throws for LockedCar.
	/// </summary>
	public static string GetResourceLODPath(CarId carId)
	{
		return resourceLODPathDictionary[carId];
	}
#endregion

#region Disk
    /// <summary>
    /// Rim prefab paths for Disk1 through Disk10. Disk0 has an icon below but no entry here, so
    /// asking for its prefab path throws.
    /// </summary>
    private static readonly Dictionary<DisksId, string> disksPathDictionary = new Dictionary<DisksId, string>{
        {DisksId.Disk1, "Disks/Alternate/Rim1_prefab"},
        {DisksId.Disk2, "Disks/Alternate/Rim2_prefab"},
        {DisksId.Disk3, "Disks/Alternate/Rim3_prefab"},
        {DisksId.Disk4, "Disks/Alternate/Rim4_prefab"},
        {DisksId.Disk5, "Disks/Alternate/Rim5_prefab"},
        {DisksId.Disk6, "Disks/Alternate/Rim6_prefab"},
        {DisksId.Disk7, "Disks/Alternate/Rim7_prefab"},
        {DisksId.Disk8, "Disks/Alternate/Rim8_prefab"},
        {DisksId.Disk9, "Disks/Alternate/Rim9_prefab"},
        {DisksId.Disk10, "Disks/Alternate/Rim10_prefab"}    
    };

    /// <summary>
    /// Rim icon paths. Disk0 maps to rimIcon_default and is the only entry without a matching
    /// prefab.
    /// </summary>
    private static readonly Dictionary<DisksId, string> disksIconDictionary = new Dictionary<DisksId, string>{
        {DisksId.Disk1, "GUI/Textures/Wheels/rimIcon_1"},
        {DisksId.Disk2, "GUI/Textures/Wheels/rimIcon_2"},
        {DisksId.Disk3, "GUI/Textures/Wheels/rimIcon_3"},
        {DisksId.Disk4, "GUI/Textures/Wheels/rimIcon_4"},
        {DisksId.Disk5, "GUI/Textures/Wheels/rimIcon_5"},
        {DisksId.Disk6, "GUI/Textures/Wheels/rimIcon_6"},
        {DisksId.Disk7, "GUI/Textures/Wheels/rimIcon_7"},
        {DisksId.Disk8, "GUI/Textures/Wheels/rimIcon_8"},
        {DisksId.Disk9, "GUI/Textures/Wheels/rimIcon_9"},
        {DisksId.Disk10, "GUI/Textures/Wheels/rimIcon_10"},
        {DisksId.Disk0, "GUI/Textures/Wheels/rimIcon_default"}   
    };

	/// <summary>
	/// Throws KeyNotFoundException for Disk0 or any id outside Disk1 to Disk10.
	/// </summary>
	public static string GetDiskResourcePath(DisksId id){
		return disksPathDictionary[id];
	}
	/// <summary>
	/// Covers Disk0 through Disk10.
	/// </summary>
	public static string GetDiskIconResourcePath(DisksId id){
		return disksIconDictionary[id];
	}
#endregion

#region Vinyls
    /// <summary>
    /// Vinyl icon paths keyed by vinyl; Vinyl0 maps to the none texture.
    /// </summary>
    private static readonly Dictionary<VinylId, string> vinylIconDictionary = new Dictionary<VinylId, string>()
    {
        {VinylId.Anime, "GUI/Textures/Vinyls/anime"},
        {VinylId.Arrows, "GUI/Textures/Vinyls/arrows"},
        {VinylId.Eagle, "GUI/Textures/Vinyls/eagle"},
        {VinylId.Flag, "GUI/Textures/Vinyls/flag"},
        {VinylId.Flame, "GUI/Textures/Vinyls/flame"},
        {VinylId.Flash, "GUI/Textures/Vinyls/flash"},
        {VinylId.Panda, "GUI/Textures/Vinyls/panda"},
        {VinylId.Pirat, "GUI/Textures/Vinyls/pirat"},
        {VinylId.Pony, "GUI/Textures/Vinyls/pony"},
        {VinylId.Samurai, "GUI/Textures/Vinyls/samurai"},
        {VinylId.Skull, "GUI/Textures/Vinyls/skull"},
        {VinylId.Spider, "GUI/Textures/Vinyls/spider"},
        {VinylId.Tiger, "GUI/Textures/Vinyls/tiger"},
        {VinylId.Tribal, "GUI/Textures/Vinyls/tribal"},
        {VinylId.Vodoo, "GUI/Textures/Vinyls/vodoo"},   
        {VinylId.Vinyl0, "GUI/Textures/Vinyls/none"},  
    };

	/// <summary>
	/// Throws KeyNotFoundException for any VinylId not listed above.
	/// </summary>
	public static string GetVinylIconResourcePath(VinylId id)
	{
		return vinylIconDictionary[id];
	}

	/// <summary>
	/// Ignores id and returns the same folder, Vinyls/, for every vinyl, Vinyl0 included, so it
	/// never throws.
	/// </summary>
	public static string GetVinilResourcePath(VinylId id)
	{
        return "Vinyls/";
	}
#endregion
}
