/*
 * Builds an object of type T from an XML string with XmlSerializer, as an extension on string.
 */
using System.IO;
using System.Xml.Serialization;

namespace DataModel.Xml
{
    /// <summary>
    /// Reads the data templates (XmlSerializer layout).
    /// </summary>
    public static class XmlExtension
    {
        public static T DeserializeFromText<T>(this string xml)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xml))
            {
                // Deserialize throws when the text does not fit T's layout; the reader is disposed
                // either way.
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
