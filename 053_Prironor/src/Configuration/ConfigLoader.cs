/*
 * Reads the BizConfig XML file whose path ConfigManager supplies and copies attributes of the
 * root/Flag element into static fields of Misc. If the file does not exist, it writes a new file
 * built from the current Misc values plus ConfigManager's IsAutoWithDraw, so the next run finds
 * something to read. Every step runs inside one try block, so a missing file path, bad XML or
 * failed save is logged and the constructor returns normally with Misc unchanged from the point of
 * failure.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Runtime.CompilerServices;
using Prironor.Business.Command;
using Prironor.Common.Config;

namespace Configuration
{
    class ConfigLoader
    {
        /// <summary>
        /// Business Xml
        /// </summary>
        private XmlDocument xDoc;
        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigLoader()
        {
            // Any exception is caught below and only logged, so callers can construct this object
            // without guarding against I/O or XML errors.
            try
            {
                //读取BizConfig配置文件
                string configFile = ConfigManager.GetInstance().GetAppConfigsFilePath("BizConfig");

                xDoc = new XmlDocument();
                XmlNode xe = null;
                if (File.Exists(configFile))
                {
                    xDoc.Load(configFile);
                    XmlNode root = xDoc.SelectSingleNode("root");
                    // A file without a root or Flag element is left alone: the constructor returns
                    // early and every Misc field keeps its compiled-in default, for example
                    // WithdrawInterval 3000.
                    if (root == null)
                    {
                        return;
                    }
                    XmlNode parentNode = root.SelectSingleNode("Flag");
                    if (parentNode == null)
                    {
                        return;
                    }
                    xe = parentNode.Attributes.GetNamedItem("WithdrawInterval");
                    if (xe != null)
                    {
                        // TryParse writes straight into Misc.WithdrawInterval and, by C# rules,
                        // sets it to 0 when parsing fails, so a value such as "abc" replaces the
                        // 3000 default with 0 rather than keeping it.
                        int.TryParse(xe.Value, out Misc.WithdrawInterval);
                    }

                    xe = parentNode.Attributes.GetNamedItem("IsCombin");
                    if (xe != null)
                    {
                        // Only the text "true", in any letter case, gives true; any other value,
                        // including "1", sets the flag to false.
                        Misc.isCombin = string.Equals(xe.Value, "true", StringComparison.OrdinalIgnoreCase);
                    }
                    xe = parentNode.Attributes.GetNamedItem("ARBFLAG");
                    if (xe != null)
                    {
                        // Only the first character of the attribute is kept, so "&x" becomes '&';
                        // an empty attribute yields the default char.
                        Misc.ARBFLAG = xe.Value.FirstOrDefault();
                    }
                }
                else
                {
                    // Builds a fresh file from the values currently in memory, which at startup
                    // are the defaults declared in Misc, with the same attribute names the load
                    // branch reads back.
                    xe = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                    xDoc.AppendChild(xe);
                    XmlNode root = xDoc.CreateElement("root");
                    xDoc.AppendChild(root);
                    XmlElement parentNode = xDoc.CreateElement("Flag");
                    root.AppendChild(parentNode);
                    parentNode.SetAttribute("IsAutoWithDraw", ConfigManager.GetInstance().BizConfig.IsAutoWithDraw.ToString());
                    parentNode.SetAttribute("WithdrawInterval", Misc.WithdrawInterval.ToString());
                    parentNode.SetAttribute("IsCombin", Misc.isCombin.ToString());
                    parentNode.SetAttribute("ARBFLAG", Misc.ARBFLAG.ToString());
                    // Saving to a path whose folder does not exist throws, and the catch below
                    // logs it; the in-memory document is then discarded with this object.
                    xDoc.Save(configFile);
                }
            }
            catch (Exception exc)
            {
                Prironor.Log.NLogger.LogSysError(exc, "读取配置文件失败!");
            }
        }

    }
}
