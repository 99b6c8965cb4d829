/*
 * Reads per-menu settings from Config/Menus.xml under the application base directory. Both methods
 * reload the file on every call, take the first Menus/Group whose ID attribute equals menuId, and
 * evaluate key as an XPath relative to that group; one returns the match's inner XML, the other
 * the node itself.
 */
namespace QUABERIX.Core
{
    using System;
    using System.Xml;
    using System.IO;
    using System.Web;

    public class MenuContext
    {
        public static string GetMenuSetting(string menuId, string key)
        {
            XmlDocument xmldoc = new XmlDocument();
            // Clearing XmlResolver stops the parser from fetching external DTDs or entities named
            // in the file.
            xmldoc.XmlResolver = null;

            try
            {
                xmldoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Menus.xml"));

                XmlNodeList XmlNode_List = xmldoc.SelectNodes("Menus/Group");

                for (int nIndex = 0; nIndex < XmlNode_List.Count; nIndex++)
                {
                    XmlNode cXmlNode_Group = XmlNode_List.Item(nIndex);

                    // A group without an ID attribute gives null here, so it matches only a null
                    // menuId.
                    if (cXmlNode_Group.Attributes["ID"]?.Value != menuId)
                    {
                        continue;
                    }

                    // Null when the group exists but key selects nothing; an empty string means no
                    // matching group or a load or XPath error.
                    return cXmlNode_Group.SelectSingleNode(key)?.InnerXml;
                }

                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static XmlNode GetMenuSettingNode(string menuId, string key)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;

            try
            {
                xmldoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Menus.xml"));

                XmlNodeList XmlNode_List = xmldoc.SelectNodes("Menus/Group");

                for (int nIndex = 0; nIndex < XmlNode_List.Count; nIndex++)
                {
                    XmlNode cXmlNode_Group = XmlNode_List.Item(nIndex);

                    if (cXmlNode_Group.Attributes["ID"]?.Value != menuId)
                    {
                        continue;
                    }

                    return cXmlNode_Group.SelectSingleNode(key);
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
