/*
 * Byte-sized sub-class enum whose only value is Default.
 */
namespace DataModel.DataSpace
{
    public enum SubClassId : byte
    {
        Default,
    }
}
