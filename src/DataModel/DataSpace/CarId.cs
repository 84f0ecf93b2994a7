namespace DataModel.DataSpace
{
    /// <summary>
    /// Stored as one byte. The short names come first, so ToString gives them; the long names are
    /// the same cars under their model names. None marks an unset car.
    /// </summary>
    public enum CarId : byte
    {
        Golf,
        Z350,
        Audi,
        Subaru,
        Jaguar,
        Pagani,
        Corvette1,
        Dolorean,
        Viper,
        Toyota,
        BMW,
        BMWz4,
        Camaro,
        Corvette,
        Challenger,
        Ferrari,
        Buffalo,
        Aventador,
        LancerX,
        Skyline,
        GTO,
        Koenigsegg,
        SLS_AMG,
        LockedCar,

        LockedCar_cloth = LockedCar,
        VW_Golf = Golf,
        Nissan_350Z = Z350,
        Subaru_STI = Subaru,
        Pagani_Huayra = Pagani,
        Corvette_C6 = Corvette1,
        Dodge_Viper_SRT = Viper,
        Toyota_Supra = Toyota,
        Bmw_6 = BMW,
        Bmw_Z4 = BMWz4,
        Dodge_Challenger = Challenger,
        Nissan_GTR = Skyline,
        Pontiac_Firebird = GTO,
        Kenigsegg = Koenigsegg,

        None = 255,
    }
}
