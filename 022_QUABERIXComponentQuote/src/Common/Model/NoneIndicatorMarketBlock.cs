/*
 * Plain data classes that the .NET XML serializer maps to attributes and elements: a market block
 * holding a market code, two flags and a list of product codes, and a trade-status model holding a
 * list of string key/value entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote.Common.Model
{
    /// <summary>
    /// 比价类型を設定できない場合用mode
    /// </summary>
    [System.Serializable]
    public class NoneIndicatorMarketBlock
    {

        /// <summary>
        /// 市場コード
        /// </summary>
        [XmlAttribute("MarketCode")]
        public string MarketCode { get; set; }

        /// <summary>
        /// 銘柄MICフラグ
        /// </summary>
        [XmlAttribute("IsMic")]
        public bool IsMic { get; set; }

        /// <summary>
        /// 全銘柄フラグ
        /// </summary>
        [XmlAttribute("All")]
        public bool All { get; set; }

        /// <summary>
        /// 商品
        /// </summary>
        [XmlArrayItem("ProdCode")]
        public List<string> ProdCodes { get; set; }

        public NoneIndicatorMarketBlock()
        {
            // Starts empty so a freshly built instance can have codes added without a null check.
            ProdCodes = new List<string>();
        }
    }
    /// <summary>
    /// 取引状態
    /// </summary>
    public class TradeStatusModel
    {
        /// <summary>
        /// Not initialized here, so it stays null until assigned.
        /// </summary>
        public List<TradeStatusDic> CustomData { get; set; }

    }

    /// <summary>
    /// One entry of CustomData, pairing a string Key with its string Value.
    /// </summary>
    public class TradeStatusDic
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
