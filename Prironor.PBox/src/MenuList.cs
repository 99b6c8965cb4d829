using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Prironor.DataModel.Combine;

namespace Prironor.PBox
{
    /// <summary>
    /// 菜单列表: the MenuInfo entries shipped in Config\Menus.xml, read with their Children.
    /// </summary>
    public static class MenuList
    {
        public const string FileName = "Menus.xml";

        private static readonly XmlSerializer m_serializer = CreateSerializer();

        public static List<MenuInfo> Load(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                return (List<MenuInfo>)m_serializer.Deserialize(stream);
            }
        }

        private static XmlSerializer CreateSerializer()
        {
            // ItemCommand is set by the main window, not read from the file.
            var overrides = new XmlAttributeOverrides();
            overrides.Add(typeof(MenuInfo), nameof(MenuInfo.ItemCommand), new XmlAttributes { XmlIgnore = true });
            return new XmlSerializer(typeof(List<MenuInfo>), overrides, null, new XmlRootAttribute("Menus"), null);
        }
    }
}
