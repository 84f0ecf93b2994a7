namespace DataModel
{
    /// <summary>
    /// Sent to the server as an int with each serialization task.
    /// </summary>
    public enum ValidationCategory
    {
        AdvertisingFuel,
    }
}
