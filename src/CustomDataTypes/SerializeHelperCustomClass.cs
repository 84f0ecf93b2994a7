namespace CustomDataTypes
{
    /// <summary>
    /// Переделал на идеологию c#3 взамен UnityScript сопсна int interface в явный вид int
    /// </summary>
    public interface SerializeHelperCustomClass
    {
        /// <summary>
        /// Implementers convert to JSON and back, including whole arrays.
        /// </summary>
        JSON ToJSON();

        SerializeHelperCustomClass JSONtoMyClass(JSON value);

        SerializeHelperCustomClass[] Array(JSON[] array);
    }
}
