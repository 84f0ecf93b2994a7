namespace Http
{
    /// <summary>
    /// Connection state of HttpClient.
    /// </summary>
    public enum ClientStatus
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }
}
