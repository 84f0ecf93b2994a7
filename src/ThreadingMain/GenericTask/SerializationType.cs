namespace ThreadingMain.GenericTask
{
    /// <summary>
    /// Kind of serialization a SerializeTask carries.
    /// </summary>
    public enum SerializationType
    {
    }
}
