namespace DataModel.DataSpace
{
    public enum NeonId : byte
    {
        Default,
    }
}
