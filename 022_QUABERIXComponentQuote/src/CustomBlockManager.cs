/*
 * Reads a global index XML file into a list of GlobalIndexModel entries, each holding its block's
 * code, name and list of CommonIndex items. The path defaults to
 * Configuration\CustomBlock\globalIndex.xml under the application base directory.
 * SetGlobalIndexPath replaces that path for later reads only. Each call to GetGlobalIndexData
 * loads and parses the file again, since nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Common.Config;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自定义板块管理
    /// </summary>
    public class CustomBlockManager
    {
        private const string GlobalIndexFileName = "globalIndex.xml";

        private string customBlockPath;

        private ConfigurationManager configMgr;
     
        public CustomBlockManager()
        {
            customBlockPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Configuration\CustomBlock\" + GlobalIndexFileName);

        }
        /// <summary>
        /// 设置特定文件指引文件路径
        /// </summary>
        /// <param name="filePath"></param>
        public void SetGlobalIndexPath(string filePath)
        {
            // No existence check is made here; a missing file is only reported when
            // GetGlobalIndexData runs.
            customBlockPath = filePath;
        }

        /// <summary>
        /// 取得特定文件指引数据
        /// </summary>
        /// <returns></returns>
        public List<GlobalIndexModel> GetGlobalIndexData()
        {
            List<GlobalIndexModel> rltList = new List<GlobalIndexModel>();
            // A missing file is logged and yields null rather than an empty list, so callers must
            // handle both results.
            if (!File.Exists(customBlockPath))
            {
                QuoteLogger.Logger.LogError("指引文件加载", "文件不存在!");
                return null;
            }

            try
            {
                XElement xmlDoc = XElement.Load(customBlockPath);

                // If the root element is not market, no block is parsed and the empty list is
                // returned.
                if (xmlDoc.Name == "market")
                {
                    GlobalIndexModel glModel = null;
                    foreach (var mkt in xmlDoc.Elements("block"))
                    {
                        glModel = new GlobalIndexModel();
                        // Reading Value of an absent code, name or symbol attribute throws, which
                        // aborts the whole load and reaches the caller through the catch below.
                        glModel.MarketCode = mkt.Attribute("code").Value;
                        glModel.MarketName = mkt.Attribute("name").Value;
                        CommonIndex comIndex = null;
                        glModel.CommonIndexs = new List<CommonIndex>();
                        foreach (var prodInfo in mkt.Elements("comindex"))
                        {
                            comIndex = new CommonIndex();
                            comIndex.MarketCode = prodInfo.Attribute("code").Value;
                            comIndex.MarketName = prodInfo.Attribute("name").Value;
                            // The comindex symbol attribute becomes ProdCode, while its code and
                            // name fill MarketCode and MarketName.
                            comIndex.ProdCode = prodInfo.Attribute("symbol").Value;
                            glModel.CommonIndexs.Add(comIndex);
                        }
                        rltList.Add(glModel);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return rltList;
        }
    }
}
