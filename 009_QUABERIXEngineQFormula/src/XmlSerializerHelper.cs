/*
 * Converts objects of any reference type to and from XML text with XmlSerializer, returning null
 * or an empty string when anything fails instead of throwing.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUABERIX.Engine.QFormula
{
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// 反序列为对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string xml) where T : class
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            T result;
            try
            {
                using (StringReader sr = new StringReader(xml))
                using (XmlReader reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    result = serializer.Deserialize(reader) as T;
                }
            }
            catch
            {
                // Any parse or type error gives null, because T is constrained to a class; a
                // document of the wrong type also gives null through the cast.
                result = default(T);
            }
            return result;
        }

        /// <summary>
        ///  序列化成XML对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string Serialize<T>(T xml) where T : class
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (MemoryStream ms = new MemoryStream())
                {
                    serializer.Serialize(ms, xml);
                    // The stream is rewound so the reader starts at the beginning of the written
                    // XML; StreamReader picks the encoding from any byte order mark.
                    ms.Position = 0;
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch
            { return string.Empty; }
        }
    }
}
