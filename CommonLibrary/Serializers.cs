using System.IO;
using System.Xml.Serialization;

namespace CommonLibrary
{
    /// <summary>
    /// XML serialization to and from strings, used for saved files and for the messages sent to
    /// and from the unit.
    /// </summary>
    public static class Serializers
    {
        public static string Serializer<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
