using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 用户行情菜单（品种选择窗口左侧的市场树）；菜单文件 Config\UserMarketMenu.xml 在程序目录下
    /// </summary>
    public static class UserMarketMenuOper
    {
        public static UserMarketMenu UserMarketMenu { get; } = new UserMarketMenu(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "UserMarketMenu.xml"));
    }

    /// <summary>
    /// One menu file: root element with "Menus" children (attribute ID), each holding
    /// "MarketMenuItem" elements (Name, ParentName, InitSubItemsBySdk, optional MarketCode), the
    /// layout QuaberixQuoteTree.InitMarketTree reads.
    /// </summary>
    public class UserMarketMenu
    {
        public UserMarketMenu(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        /// <summary>
        /// The menus of the file, in file order; none when the file is missing.
        /// </summary>
        public List<MarketMenusList> LoadData()
        {
            if (!File.Exists(FilePath))
            {
                return new List<MarketMenusList>();
            }
            return XElement.Load(FilePath).Elements("Menus").Select(menus => new MarketMenusList
            {
                ID = (string)menus.Attribute("ID"),
                MenuList = menus.Elements("MarketMenuItem").Select(item => new MarketMenuItem
                {
                    MarketCode = (string)item.Attribute("MarketCode"),
                    Name = (string)item.Attribute("Name"),
                    ParentName = (string)item.Attribute("ParentName"),
                    InitSubItemsBySdk = (bool?)item.Attribute("InitSubItemsBySdk") ?? false
                }).ToList()
            }).ToList();
        }
    }
}
