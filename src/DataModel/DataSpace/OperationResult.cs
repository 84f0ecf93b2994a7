namespace DataModel.DataSpace
{
    /// <summary>
    /// Read from one byte of a server reply.
    /// </summary>
    public enum OperationResult : byte
    {
        Success,
        NotValid,
        Disconnected,
        UnknownError,
    }
}
