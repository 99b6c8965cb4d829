using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Interface;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 算法参数配置: the [AlgoParam] properties of each loaded algorithm, kept in the AlgoConfig file
    /// under AppConfigs as &lt;Algo Name="..."&gt;&lt;Param Name="..." Value="..." /&gt;&lt;/Algo&gt;.
    /// </summary>
    public static partial class AlgoConfig
    {
        /// <summary>
        /// Sets the stored values on the algorithms of the same name; unknown algorithms, unknown
        /// parameters and values that do not parse are skipped.
        /// </summary>
        public static void Load(Dictionary<string, IAlgoOrder> algos)
        {
            string file = ConfigManager.GetInstance().GetAppConfigsFilePath("AlgoConfig");
            if (!File.Exists(file))
            {
                return;
            }
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement algoNode in doc.DocumentElement.SelectNodes("Algo"))
            {
                IAlgoOrder algo;
                if (!algos.TryGetValue(algoNode.GetAttribute("Name"), out algo) || algo == null)
                {
                    continue;
                }
                foreach (XmlElement paramNode in algoNode.SelectNodes("Param"))
                {
                    PropertyInfo p = algo.GetType().GetProperty(paramNode.GetAttribute("Name"));
                    if (p == null || !p.CanWrite || !p.IsDefined(typeof(AlgoParamAttribute), true))
                    {
                        continue;
                    }
                    try
                    {
                        string text = paramNode.GetAttribute("Value");
                        object v = p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, text) : Convert.ChangeType(text, p.PropertyType, CultureInfo.InvariantCulture);
                        p.SetValue(algo, v, null);
                    }
                    catch (Exception)
                    {
                        // The algorithm keeps its own value.
                    }
                }
            }
        }

        public static void Save(Dictionary<string, IAlgoOrder> algos)
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("Algos");
            doc.AppendChild(root);
            foreach (KeyValuePair<string, IAlgoOrder> kv in algos)
            {
                XmlElement algoNode = doc.CreateElement("Algo");
                algoNode.SetAttribute("Name", kv.Key);
                root.AppendChild(algoNode);
                foreach (PropertyInfo p in kv.Value.GetType().GetProperties())
                {
                    if (!p.CanRead || !p.IsDefined(typeof(AlgoParamAttribute), true))
                    {
                        continue;
                    }
                    XmlElement paramNode = doc.CreateElement("Param");
                    paramNode.SetAttribute("Name", p.Name);
                    paramNode.SetAttribute("Value", Convert.ToString(p.GetValue(kv.Value, null), CultureInfo.InvariantCulture));
                    algoNode.AppendChild(paramNode);
                }
            }
            doc.Save(ConfigManager.GetInstance().GetAppConfigsFilePath("AlgoConfig"));
        }
    }
}
