namespace DataModel.DataSpace
{
    /// <summary>
    /// Stored as one byte, so the values are fixed. Most cars have two names, the short one and the
    /// model name: the same value. .NET does not promise which of two such names ToString gives;
    /// the order within each pair is the one for which it gives the short name (the localisation
    /// and statistics keys). None marks an unset car.
    /// </summary>
    public enum CarId : byte
    {
        VW_Golf = Golf,
        Golf = 0,
        Z350 = 1,
        Nissan_350Z = Z350,
        Audi = 2,
        Subaru_STI = Subaru,
        Subaru = 3,
        Jaguar = 4,
        Pagani_Huayra = Pagani,
        Pagani = 5,
        Corvette_C6 = Corvette1,
        Corvette1 = 6,
        Dolorean = 7,
        Dodge_Viper_SRT = Viper,
        Viper = 8,
        Toyota_Supra = Toyota,
        Toyota = 9,
        BMW = 10,
        Bmw_6 = BMW,
        BMWz4 = 11,
        Bmw_Z4 = BMWz4,
        Camaro = 12,
        Corvette = 13,
        Dodge_Challenger = Challenger,
        Challenger = 14,
        Ferrari = 15,
        Buffalo = 16,
        Aventador = 17,
        LancerX = 18,
        Skyline = 19,
        Nissan_GTR = Skyline,
        GTO = 20,
        Pontiac_Firebird = GTO,
        Kenigsegg = Koenigsegg,
        Koenigsegg = 21,
        SLS_AMG = 22,
        LockedCar = 23,
        LockedCar_cloth = LockedCar,
        None = 255,
    }
}
