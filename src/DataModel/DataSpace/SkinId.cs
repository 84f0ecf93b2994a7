/*
 * Byte-sized garage skin ids, chosen through ISkin.Current and bought with PurchaseSkin.
 */
namespace DataModel.DataSpace
{
    public enum SkinId : byte
    {
        Default,
        Skin1,
        Skin2,
        Skin3,
    }
}
