using System;

namespace DataModel.Xml
{
    /// <summary>
    /// Reads the data templates (XmlSerializer layout).
    /// </summary>
    public static class XmlExtension
    {
        public static T DeserializeFromText<T>(this string xml)
        {
            throw new NotImplementedException();
        }
    }
}
