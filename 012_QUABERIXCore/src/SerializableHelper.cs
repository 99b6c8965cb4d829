/*
 * Saves objects to XML files and loads them back with XmlSerializer, keeping one serializer per
 * type in a lazily created dictionary guarded by a lock. Both methods pass any failure to
 * UcfContext.LogException and HsMessageBox.ShowException and return false. Otherwise they return
 * true, including when there is nothing to do.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUABERIX.Core
{
    public class SerializableHelper
    {
        private static Dictionary<string, XmlSerializer> m_DicXml = null;
        private static object m_sync_XmlInit = new object();
        private static XmlSerializer GetXmlSerializer<T>(T o)
        {
            lock (m_sync_XmlInit)
            {
                if (m_DicXml == null)
                {
                    m_DicXml = new Dictionary<string, XmlSerializer>();
                }

                // The key is the static type T, not the runtime type of o, which serves only for
                // type inference.
                Type type = typeof(T);
                string typeFullName = type.FullName;
                if (m_DicXml.ContainsKey(typeFullName))
                {
                    return m_DicXml[typeFullName];
                }
                // Creating an XmlSerializer is costly, so it is built once per type and reused.
                XmlSerializer result = new XmlSerializer(type);
                m_DicXml.Add(typeFullName, result);
                return result;
            }
        }

        /// <summary>
        /// 文本序列化，序列化到指定路径
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="o"></param>
        /// <param name="xmlPath"></param>
        /// <returns></returns>
        public static bool Serialize<T>(T o, string xmlPath)
        {
            // A null object writes nothing and leaves any existing file as it is.
            if (o == null)
            {
                return true;
            }
            try
            {
                // FileMode.Create replaces any existing file at xmlPath.
                using (FileStream fileStream = new FileStream(xmlPath, FileMode.Create))
                {
                    SerializableHelper.GetXmlSerializer<T>(o).Serialize(fileStream, o);
                }
                return true;
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, null);
                HsMessageBox.ShowException(QuaberixContext.MainWidow, ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 从文本转换为对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="o"></param>
        /// <param name="xmlPath"></param>
        public static bool Deserialize<T>(ref T o, string xmlPath)
        {
            // A missing file counts as success and leaves o untouched, so callers keep their
            // defaults.
            if (!File.Exists(xmlPath)) { return true; }
            try
            {
                XmlSerializer xmlSerializer = SerializableHelper.GetXmlSerializer<T>(o);
                using (Stream stream = new FileStream(xmlPath, FileMode.Open))
                {
                    using (XmlReader xmlReader = XmlReader.Create(stream))
                    {
                        object obj = xmlSerializer.Deserialize(xmlReader);
                        // o is assigned only after deserialization succeeds, so on failure it
                        // keeps its previous value.
                        o = (T)((object)obj);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, null);
                HsMessageBox.ShowException(QuaberixContext.MainWidow, ex.Message, ex.StackTrace);
                return false;
            }
        }
    }
}
