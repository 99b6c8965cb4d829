using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 预警提醒设置: one stock's reminder conditions, as saved in Config/WarnRemindConfig.xml
    /// </summary>
    public class WarnRemindConfigVM
    {
        [XmlAttribute]
        public string ProdCode { get; set; }

        [XmlAttribute]
        public string ProdName { get; set; }

        [XmlAttribute]
        public string MarketCode { get; set; }

        /// <summary>股价上涨到</summary>
        public decimal? PriceUp { get; set; }

        /// <summary>股价下跌到</summary>
        public decimal? PriceDown { get; set; }

        /// <summary>交易状态变化时提醒</summary>
        public bool TradeStatusChanged { get; set; }
    }

    /// <summary>
    /// 预警提醒: the saved reminder conditions, the monitoring signals they subscribe and the text
    /// of a signal that fired.
    /// </summary>
    public static class QuaberixWarnRemindHelper
    {
        /// <summary>价格字段</summary>
        public const int PriceField = 31;

        /// <summary>交易状态字段</summary>
        public const int TradeStatusField = 20038;

        /// <summary>
        /// Prices travel in the signals as whole numbers, multiplied by this.
        /// </summary>
        public const long PriceScale = 1000;

        /// <summary>
        /// 预警设置文件
        /// </summary>
        public static string ConfigPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "WarnRemindConfig.xml");

        /// <summary>
        /// 读取上次保存的预警设置; null when there is no file or it cannot be read
        /// </summary>
        public static List<WarnRemindConfigVM> LoadXmlWarnRemindConfig()
        {
            if (!File.Exists(ConfigPath))
            {
                return null;
            }
            try
            {
                using (var stream = File.OpenRead(ConfigPath))
                {
                    return (List<WarnRemindConfigVM>)new XmlSerializer(typeof(List<WarnRemindConfigVM>), new XmlRootAttribute("WarnRemindConfigs")).Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "LoadXmlWarnRemindConfig");
                return null;
            }
        }

        /// <summary>
        /// 预警设置对应的订阅信号: one signal per condition set
        /// </summary>
        public static List<MonitoringSignal> GetSubscribeList(WarnRemindConfigVM config)
        {
            var signals = new List<MonitoringSignal>();
            if (config == null || string.IsNullOrEmpty(config.ProdCode))
            {
                return signals;
            }
            if (config.PriceUp.HasValue)
            {
                signals.Add(NewSignal(config, PriceField, StareDirection.Rise, (long)Math.Round(config.PriceUp.Value * PriceScale)));
            }
            if (config.PriceDown.HasValue)
            {
                signals.Add(NewSignal(config, PriceField, StareDirection.Fall, (long)Math.Round(config.PriceDown.Value * PriceScale)));
            }
            if (config.TradeStatusChanged)
            {
                signals.Add(NewSignal(config, TradeStatusField, StareDirection.Rise, 0));
            }
            return signals;
        }

        /// <summary>
        /// 预警信号的提醒内容
        /// </summary>
        public static string GetMonitoringMessage(MonitoringSignal signal)
        {
            string stock = string.Format("{0}({1})", signal.ProdName, signal.ProdCode);
            if (signal.StareField == PriceField)
            {
                return string.Format("{0} 最新价{1}，{2}{3}", stock, signal.LastPrice,
                    signal.Direction == StareDirection.Rise ? "已上涨到" : "已下跌到", (decimal)signal.StareValue / PriceScale);
            }
            if (signal.StareField == TradeStatusField)
            {
                return string.Format("{0} 交易状态发生变化，最新价{1}，涨跌幅{2:0.00}%", stock, signal.LastPrice, signal.ChangePct);
            }
            return string.Format("{0} 最新价{1}，涨跌幅{2:0.00}%", stock, signal.LastPrice, signal.ChangePct);
        }

        private static MonitoringSignal NewSignal(WarnRemindConfigVM config, int field, StareDirection direction, long value)
        {
            return new MonitoringSignal
            {
                ProdCode = config.ProdCode,
                ProdName = config.ProdName,
                MarketCode = config.MarketCode,
                StareField = field,
                Direction = direction,
                StareValue = value,
            };
        }
    }
}
