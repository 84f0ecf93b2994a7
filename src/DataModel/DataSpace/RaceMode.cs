/*
 * Race mode passed to IRaceManager.StartRace; Standart is its only value.
 */
namespace DataModel.DataSpace
{
    public enum RaceMode : byte
    {
        Standart,
    }
}
