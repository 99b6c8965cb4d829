using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Prironor.Common.Config
{
    /// <summary>
    /// A settings section kept as the attributes of one element under root, one attribute per
    /// public property. An absent or unreadable attribute keeps the property's default.
    /// </summary>
    public abstract class XmlAttributeConfig
    {
        public void Load(string file, string element)
        {
            if (!File.Exists(file))
            {
                return;
            }
            var doc = new XmlDocument();
            doc.Load(file);
            var node = doc.SelectSingleNode("root/" + element) as XmlElement;
            if (node == null)
            {
                return;
            }
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                if (!p.CanWrite || !node.HasAttribute(p.Name))
                {
                    continue;
                }
                string text = node.GetAttribute(p.Name);
                try
                {
                    object v = p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, text) : Convert.ChangeType(text, p.PropertyType, CultureInfo.InvariantCulture);
                    p.SetValue(this, v, null);
                }
                catch (Exception)
                {
                    // A value that does not parse keeps the default.
                }
            }
        }

        /// <summary>
        /// Writes the element and keeps whatever else the file holds.
        /// </summary>
        public void Save(string file, string element)
        {
            var doc = new XmlDocument();
            if (File.Exists(file))
            {
                doc.Load(file);
            }
            XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                root = doc.CreateElement("root");
                doc.AppendChild(root);
            }
            var node = root.SelectSingleNode(element) as XmlElement;
            if (node == null)
            {
                node = doc.CreateElement(element);
                root.AppendChild(node);
            }
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                if (p.CanRead && p.CanWrite)
                {
                    node.SetAttribute(p.Name, Convert.ToString(p.GetValue(this, null), CultureInfo.InvariantCulture));
                }
            }
            doc.Save(file);
        }
    }
}
