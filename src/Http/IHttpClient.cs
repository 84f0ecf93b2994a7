namespace Http
{
    /// <summary>
    /// The binary game-server client contract that HttpClient implements.
    /// </summary>
    public interface IHttpClient
    {
    }
}
