namespace DataModel.DataSpace
{
    public enum SkinId : byte
    {
        Default,
    }
}
