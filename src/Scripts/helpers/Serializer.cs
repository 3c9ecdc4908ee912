/*
 * Converts an object to XML text and back with XmlSerializer, through in-memory strings.
 */
using System;
using System.IO;
using System.Xml.Serialization;

public static class Serializer
{
    /// <summary>
    /// The runtime type from obj.GetType() picks the serializer, so a null obj throws
    /// NullReferenceException.
    /// </summary>
    public static string ObjectToXML(object obj) {
        using (StringWriter writer = new StringWriter()) {
            new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            return writer.ToString();
        }
    }

    public static object XMLToObject(string xml, Type type) {
        using (StringReader reader = new StringReader(xml)) {
            return new XmlSerializer(type).Deserialize(reader);
        }
    }
}
