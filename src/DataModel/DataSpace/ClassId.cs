namespace DataModel.DataSpace
{
    /// <summary>
    /// The UI shows the last character of the name, so the names stay Class1..Class9.
    /// </summary>
    public enum ClassId : byte
    {
        Class1,
        Class2,
        Class3,
        Class4,
        Class5,
        Class6,
        Class7,
        Class8,
        Class9,
    }
}
