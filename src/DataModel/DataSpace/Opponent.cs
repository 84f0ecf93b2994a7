/*
 * What a car hit, passed to IRace.RegisterAccident and RegisterAccidentFatal.
 */
namespace DataModel.DataSpace
{
    public enum Opponent : byte
    {
        Default,
        Police,
        Taxi,
        Truck,
        Friend,
    }
}
