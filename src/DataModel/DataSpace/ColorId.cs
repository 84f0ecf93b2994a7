/*
 * Byte-backed color choices, numbered from zero in declaration order, so inserting or reordering
 * members changes every later stored value.
 */
namespace DataModel.DataSpace
{
    public enum ColorId : byte
    {
        Silver,
        Yellow,
        White,
        Red,
        Black,
        Orange,
        Pink,
        Aubergine,
        Blood_red,
        Cosmic_blue,
        Dark_cherry,
        Deep_blue,
        Electric_lime,
        Fire_orange,
        Light_gray,
        Light_khaki,
        Nitro_green,
        Sky_blue,
        Black_bat_mat,
        Chocolate_mat,
        Blue_mat,
        Absmet_chrome,
        Absmet_gold,

        /// <summary>
        /// Alias with Silver's value zero, the same as default(ColorId).
        /// </summary>
        Default = Silver,
    }
}
