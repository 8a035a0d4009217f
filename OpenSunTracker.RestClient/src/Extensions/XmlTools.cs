/*
 * Converts between objects and XML text with XmlSerializer: one object to a string, and a string
 * back to a single object or a list.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

namespace OpenSunTracker.RestClient.Extensions
{
    public static class XmlTools
    {
        public static string ToXmlString<T>(this T obj)
        {
            TextWriter tw = new StringWriter();

            // The runtime type is used, so a derived instance serializes with its own members; a
            // null obj throws here.
            var s = new XmlSerializer(obj.GetType());
            s.Serialize(tw, obj);

            return tw.ToString();
        }

        public static IEnumerable<T> ToTypesFromXmlString<T>(this string xmlString)
        {
            var sr = new StringReader(xmlString);
            // The text must have the root XmlSerializer uses for List<T>, such as ArrayOfLogEntry
            // when T is LogEntry.
            var x = new XmlSerializer(typeof(List<T>));
            return x.Deserialize(sr) as IList<T>;
        }


        public static T ToTypeFromXmlString<T>(this string xmlString) where T : class
        {
            var s = new XmlSerializer(typeof(T));
            var sr = new StringReader(xmlString);
            return s.Deserialize(sr) as T;
        }

    }
}
