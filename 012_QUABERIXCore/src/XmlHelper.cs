/*
 * Reads and replaces one element's text in an XML file, reloading it each call and swallowing
 * every exception.
 */
using System;
using System.Xml;

namespace QUABERIX.Core
{
    public static class XmlHelper
    {
        public static string GetNodeValue(string filePath, string nodeName)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;

            try
            {
                xmldoc.Load(filePath);
                // An XPath from the document node, so a bare name matches only the root element;
                // misses and errors return "".
                XmlNode node = xmldoc.SelectSingleNode(nodeName);
                if (node == null)
                    return ("");
                return (node.InnerText);
            }
            catch (Exception)
            {
                return ("");
            }
        }

        public static void SetNodeValue(string filePath, string nodeName, string value)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;

            try
            {
                xmldoc.Load(filePath);
                // The first element named nodeName at any depth is replaced by a new one holding
                // only the text, appended last under the same parent; if none exists the parent
                // lookup throws and nothing is saved.
                XmlNode node = xmldoc.SelectSingleNode("//" + nodeName);
                XmlNode Pnode = node.ParentNode;

                if (node != null && Pnode != null)
                {
                    Pnode.RemoveChild(node);
                }

                XmlElement newnode = xmldoc.CreateElement(nodeName);
                newnode.InnerText = value;
                Pnode.AppendChild(newnode);
                xmldoc.Save(filePath);

            }
            catch (Exception)
            {
            }
  
        }

    }
}
