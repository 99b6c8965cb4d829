using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// The account a screen trades with: OperatorNo is its account id.
    /// </summary>
    public class TradeLoginOperator
    {
        public string OperatorNo { get; set; }
    }

    public static class CommonFields
    {
        private const string ConfigFile = "OptionsConfig.xml";

        private static TradeLoginOperator tradeLoginOperator;

        private static TradeLoginOperator secTradeLoginOperator;

        private static Dictionary<string, string> config;

        /// <summary>
        /// Delta hedge log lines per option account.
        /// </summary>
        public static Dictionary<string, List<LogModel>> deltaHedgeLogListDic = new Dictionary<string, List<LogModel>>();

        /// <summary>
        /// The option account logged in, or null while none is online.
        /// </summary>
        public static TradeLoginOperator currentTradeLoginOperator()
        {
            return Current(ref tradeLoginOperator, BusiType.BusiSopt);
        }

        /// <summary>
        /// The stock account logged in, or null while none is online. A screen picks one of
        /// several by setting its OperatorNo.
        /// </summary>
        public static TradeLoginOperator currentSecTradeLoginOperator()
        {
            return Current(ref secTradeLoginOperator, BusiType.BusiSecu);
        }

        internal static string OperatorNo(BusiType busiType)
        {
            TradeLoginOperator op = busiType == BusiType.BusiSecu ? secTradeLoginOperator : tradeLoginOperator;
            return op?.OperatorNo;
        }

        private static TradeLoginOperator Current(ref TradeLoginOperator op, BusiType busiType)
        {
            UserBase user = ResearchConvert.getCurrentOptionOrStockUserBase(busiType);
            if (user == null)
            {
                op = null;
            }
            else if (op == null || op.OperatorNo != user.AccountID)
            {
                op = new TradeLoginOperator { OperatorNo = user.AccountID };
            }
            return op;
        }

        public static Window currentMainWindow()
        {
            return Application.Current?.MainWindow;
        }

        /// <summary>
        /// The window the user is trading in: the active one, else the main window.
        /// </summary>
        public static Window currentTradeWindow()
        {
            Application app = Application.Current;
            if (app == null)
            {
                return null;
            }
            return app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? app.MainWindow;
        }

        /// <summary>
        /// A setting of config\OptionsConfig.xml; "" when the key is not there.
        /// </summary>
        public static string ReadConfig(string key)
        {
            if (config == null)
            {
                var values = new Dictionary<string, string>();
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", ConfigFile);
                if (File.Exists(path))
                {
                    foreach (XElement add in XDocument.Load(path).Root.Elements("add"))
                    {
                        values[(string)add.Attribute("key")] = (string)add.Attribute("value") ?? "";
                    }
                }
                config = values;
            }
            return config.TryGetValue(key, out string value) ? value : "";
        }
    }
}
