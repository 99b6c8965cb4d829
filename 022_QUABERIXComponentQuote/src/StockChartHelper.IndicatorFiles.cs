/*
 * Saves and restores chart indicator selections as XML files, and builds the format-choosing
 * delegate used for chart axis values. The setter methods fill static path fields that the save
 * and load methods later read, so the paths must be set before any save or load.
 * SetCommonIndicatorPath also overwrites the selected and default paths, so any individual path
 * setter meant to override them has to be called after it. Saving writes every public property as
 * an attribute, while loading reads back only the name, description and top-panel flag. Every file
 * operation swallows exceptions, so a failure shows up only as a missing file or a shorter list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.IO;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Tool.QFormulaTool;
using System.Windows.Controls;
using QUABERIX.Engine.QFormula;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Common.Config;
using HSUCF.Log;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 图表帮助类
    /// </summary>
    public static partial class StockChartHelper
    {
        #region 指标管理

        /// <summary>
        /// 存储图表选择的指标
        /// </summary>
        /// <param name="indicatorList"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static void SaveSelectedIndicatorFile(List<IndicatorModel> indicatorList)
        { 
            // The layout written here is Root > List > Item*, which is the shape GetIndicatorList
            // and GetSelectedIndicatorList read back. An empty input list still saves a Root
            // holding an empty List.
            XElement root = new XElement("Root");

            XElement listEl = new XElement("List");
            XElement item= null;

            try
            {
                // Property metadata is read once, from the runtime type of the first indicator,
                // and reused for every later item.
                PropertyInfo[] piArray = null;
                foreach (IndicatorModel indicator in indicatorList)
                {
                    item = new XElement("Item");

                    if (piArray == null)
                    {
                        piArray = indicator.GetType().GetProperties();
                    }

                    foreach (PropertyInfo pi in piArray)
                    {
                        object obj= pi.GetValue(indicator, null);

                        // A null property is written as an empty attribute instead of being left
                        // out, so each Item carries the same set of attribute names.
                        if(obj == null)
                        {
                            item.SetAttributeValue(pi.Name, string.Empty);
                        }
                        else
                        {
                            item.SetAttributeValue(pi.Name, obj);
                        }
                    }

                    listEl.Add(item);
                }
                

                root.Add(listEl);

                // Any failure, whether in reflection, XML building or writing the file, ends in
                // the empty catch below, so the caller gets no signal that the save did not
                // happen.
                root.Save(selectedIndicatorPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置通用股票指标存储路径
        /// </summary>
        /// <param name="filePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static void SetCommonIndicatorPath(string filePath)
        {
            // The other two paths are derived from the directory of this file. For example,
            // "cfg/Indicators.xml" gives "cfg/SelectedIndicator.xml" and
            // "cfg/DefaultSelectedIndicator.xml".
            commonIndicatorPath = filePath;

            selectedIndicatorPath = Path.Combine(Path.GetDirectoryName(filePath), "SelectedIndicator.xml");

            defaultSelectedIndicatorPath = Path.Combine(Path.GetDirectoryName(filePath), "DefaultSelectedIndicator.xml");
        }
        /// <summary>
        /// 设置用户自选股指标存储路径
        /// </summary>
        /// <param name="filePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static void SetSelectedIndicatorPath(string filePath)
        {
            // Replaces the path that SetCommonIndicatorPath derived, and is the file both
            // SaveSelectedIndicatorFile and GetSelectedIndicatorList use.
            selectedIndicatorPath = filePath;
        }
        /// <summary>
        /// 设置用户默认选中指标存储路径
        /// </summary>
        /// <param name="filePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static void SetDefaultSelectedIndicatorPath(string filePath)
        {
            defaultSelectedIndicatorPath = filePath;
        }
        /// <summary>
        /// 设置用户窗口数量存储路径
        /// </summary>
        /// <param name="filePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static void SetSelectedWindowNumPath(string filePath)
        {
            // This path is only stored here; no method in this file reads it.
            selectedWindowNumPath = filePath;
        }

        /// <summary>
        /// 获取指标列表
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static List<IndicatorModel> GetIndicatorList()
        {
            // Returns the full list of indicators the chart can choose from.
            List<IndicatorModel> indicatorList = new List<IndicatorModel>();

            //为了确保文件丢失情况下能出现界面
            if (!File.Exists(commonIndicatorPath))
            {
                //存储默认的指标名字
                ObservableCollection<string> defIndicatorList = new ObservableCollection<string>()
                { "MA","MACD","BIAS","BOLL","BRAR","CCI","CR","DMA","DMI","HSL","KDJ","MTM","VR","WR","PLACEHOLDER_INDICATOR"};

                // With no common file, a fallback list of fifteen names is built so the chart
                // still has indicators. Each model has only IndicatorName set, and every other
                // property keeps its default value.
                IndicatorModel indicatorModel = null;

                foreach (string name in defIndicatorList)
                {
                    indicatorModel = new IndicatorModel();
                    indicatorModel.IndicatorName = name;

                    indicatorList.Add(indicatorModel);
                }

                return indicatorList;
            }

            try
            {
                // If loading or parsing throws, the catch below returns whatever items were added
                // before the failure, so a file that is bad partway through gives a partial list.
                XElement rootXml = XElement.Load(commonIndicatorPath);

                IndicatorModel indicator = null;
                // A root with no List element gives an empty list instead of an error.
                if (rootXml.Element("List")!=null)
                {
                    foreach (XElement itemXml in rootXml.Element("List").Elements("Item"))
                    {
                        indicator = new IndicatorModel();
                        // IndicatorName and IsTopPanel are required. A missing attribute throws on
                        // .Value, and an IsTopPanel that is not "True" or "False" makes bool.Parse
                        // throw; either one ends the loop. Description is optional and stays null
                        // when it is absent.
                        indicator.IndicatorName = itemXml.Attribute("IndicatorName").Value;
                        indicator.Description = itemXml.Attribute("Description")?.Value;
                        indicator.IsTopPanel = bool.Parse(itemXml.Attribute("IsTopPanel").Value);

                        indicatorList.Add(indicator);
                    }
                }
            }
            catch (Exception)
            {
            }

            return indicatorList;
        }

        /// <summary>
        /// 获取选中股票指标
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static List<IndicatorModel> GetSelectedIndicatorList()
        {
            // The lookup order is the user's selection file, then the default selection file, and
            // then an empty list if neither exists. Unlike GetIndicatorList, there is no built-in
            // fallback list.
            List<IndicatorModel> indicatorList = new List<IndicatorModel>();

            //自选的指标数量保存文件路径，若不存在，使用用户默认的指标数量保存文件
            string indicatorFilePath = selectedIndicatorPath;
            if (!File.Exists(indicatorFilePath))
            {
                indicatorFilePath = defaultSelectedIndicatorPath;

                if(!File.Exists(indicatorFilePath))
                {
                    return indicatorList;
                }
            }

            try
            {
                // Parsing follows the same rules as GetIndicatorList: a bad item stops the read
                // and keeps only the items before it.
                XElement rootXml = XElement.Load(indicatorFilePath);

                IndicatorModel indicator = null;
                if (rootXml.Element("List")!=null)
                {
                    foreach (XElement itemXml in rootXml.Element("List").Elements("Item"))
                    {
                        indicator = new IndicatorModel();
                        indicator.IndicatorName = itemXml.Attribute("IndicatorName").Value;
                        indicator.Description = itemXml.Attribute("Description")?.Value;
                        indicator.IsTopPanel =bool.Parse(itemXml.Attribute("IsTopPanel").Value);

                        indicatorList.Add(indicator);
                    }
                }
            }
            catch (Exception)
            {
            }

            return indicatorList;
        }

        #endregion

        #region 股票图表

        #region 坐标值格式化

        /// <summary>
        /// 获取浮动精度转换委托
        /// </summary>
        /// <param name="stockCode"></param>
        /// <param name="digit"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        internal static Func<double, string> GetDigitFloatToString(string stockCode, int digit)
        {
            // Only the part before the first '.' is used for the market check; for example,
            // "600000.SH" gives "600000". A null or empty code is checked as an empty string.
            string stockCodePure = string.IsNullOrEmpty(stockCode) ? string.Empty : stockCode.Split('.')[0];
            // Codes that count as future-or-option data but not as option data get null instead of
            // a delegate, so callers must handle a null result.
            if (!MarketCodeConstant.IsOptionData(stockCodePure) && MarketCodeConstant.IsFutureOrOptionData(stockCodePure))
            {
                return null;
            }

            // The delegate returns a .NET numeric format string, not the formatted value. For
            // example, 12.5 gives "F4", while 250 and 5000 both give "F3". NaN fails every
            // comparison and so also gives "F3".
            return (val) =>
            {
                string format = "F3";
                if (val < 100)
                {
                    format = "F4";
                }
                else if (val >= 100 && val < 1000)
                {
                    format = "F3";
                }

                return format;
            };
        }
        #endregion

        #endregion
    }
}
