namespace DataModel.DataSpace
{
    /// <summary>
    /// A race runs (InProgress, also named Wait) from StartRace until it stops: Finished when
    /// Stop took its result, Disposed when RaceManager.StopRace dropped it unfinished. No race is
    /// ever Started: StartRace hands out a race already running.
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
