namespace DataModel.DataSpace
{
    /// <summary>
    /// Stored as one byte and sent to the server as an int. NoMap marks "no map".
    /// </summary>
    public enum MapId : byte
    {
        Tutorial,
        Map1,
        Map2,
        Map3,
        Map4,
        Map5,
        Map6,

        NoMap = 255,
    }
}
