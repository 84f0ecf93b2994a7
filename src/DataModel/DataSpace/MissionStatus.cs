/*
 * Byte-sized states a mission reports through IMission.Status and StatusChangedEvent.
 */
namespace DataModel.DataSpace
{
    public enum MissionStatus : byte
    {
        Active,
        Completed,
        Purchased,
    }
}
