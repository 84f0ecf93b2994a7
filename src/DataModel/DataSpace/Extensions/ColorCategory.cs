namespace DataModel.DataSpace.Extensions
{
    /// <summary>
    /// Price category of a colour: ColorPrice holds one entry per category.
    /// </summary>
    public enum ColorCategory : byte
    {
        Default,
    }
}
