namespace DataModel.DataSpace
{
    /// <summary>
    /// Wait is the same state as InProgress: a race that runs.
    /// </summary>
    public enum RaceStatus : byte
    {
        Started,
        InProgress,
        Wait = InProgress,
        Finished,
        Disposed,
    }
}
