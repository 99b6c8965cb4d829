/*
 * Defines the XML shape of the watch-list menu data. An IndividualData root holds IndividualMenu
 * groups, each with a Name attribute and QuoteCode elements carrying ProdCode and MarketCode
 * attributes. Both constructors create empty lists, so a freshly built root or group serializes
 * with no child elements instead of leaving the collections null. When MarketCode is assigned,
 * including while the XML is read, it also fills the non-serialized Mic property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股菜单设置数据根节点
    /// </summary>
    [XmlRoot("IndividualData")]
    public class IndividualRoot
    {
        #region 字段

        #region Data - List

        /// <summary>
        /// IndividualItemGroup
        /// </summary>
        [XmlElement("IndividualMenu")]
        public List<IndividualItemGroup> Data { get; set; }

        #endregion

        #endregion

        public IndividualRoot()
        {
            this.Data = new List<IndividualItemGroup>();
        }
    }

    /// <summary>
    /// 自选股菜单组
    /// </summary>
    [XmlType("IndividualMenu")]
    public class IndividualItemGroup
    {
        #region 属性

        #region Name - String
        private string _name;

        /// <summary>
        /// 自选股组名称
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion

        #endregion

        /// <summary>
        /// 菜单项
        /// </summary>
        [XmlElement("QuoteCode")]
        public List<IndividualItem> IndividualItems;

        public IndividualItemGroup()
        {
            this.IndividualItems = new List<IndividualItem>();
        }
    }

    /// <summary>
    /// 自选品种列表对应的品种数据结构体
    /// </summary>
    public class IndividualItem
    {
        #region 属性

        #region ProdCode - String

        /// <summary>
        /// 品种代码
        /// </summary>
        [XmlAttribute("ProdCode")]
        public string ProdCode { get; set; }

        #endregion

        #region MarketCode - string

        private string _marketCode;

        /// <summary>
        /// 完整市场代码【SGX.001】
        /// </summary>
        [XmlAttribute("MarketCode")]
        public string MarketCode
        {
            get { return _marketCode; }
            set
            {
                _marketCode = value;
                // Mic is the text before the first dot. For example, "SGX.001" gives "SGX", and a
                // code with no dot gives the whole string. Null or empty gives an empty string.
                // The field is assigned first, so reading MarketCode here already returns the new
                // value.
                Mic = string.IsNullOrEmpty(value) ? string.Empty : MarketCode.Split('.')[0];
            }
        }

        #endregion

        #region MarketCodeMic - string

        /// <summary>
        /// Marked XmlIgnore, so Mic is never written out and is rebuilt from MarketCode when that
        /// attribute is read. A value assigned directly is replaced the next time MarketCode is
        /// set.
        /// </summary>
        private string _micMarketCode;
        /// <summary>
        /// 市场代码
        /// </summary>
        [XmlIgnore]
        public string Mic
        {
            get { return _micMarketCode; }
            set { _micMarketCode = value; }
        }

        #endregion

        #endregion
    }




}
