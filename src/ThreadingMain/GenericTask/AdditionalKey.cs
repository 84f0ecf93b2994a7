namespace ThreadingMain.GenericTask
{
    /// <summary>
    /// Sent with each serialized object as its int "idObj".
    /// </summary>
    public enum AdditionalKey
    {
        Default
    }
}
