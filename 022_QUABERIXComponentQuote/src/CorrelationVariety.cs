/*
 * Identifies one product on a correlation axis by its product and market codes, with a display
 * name. At runtime it also carries the product's loaded K-line data. XmlSerializer stores the
 * three strings as attributes and leaves the data list out of the XML.
 */
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    [Serializable]
    public class CorrelationVariety
    {
        /// <summary>
        /// 品种代码
        /// </summary>
        [XmlAttribute]
        public string ProdCode { get; set; }

        /// <summary>
        /// 市场代码
        /// </summary>
        [XmlAttribute]
        public string MarketCode { get; set; }

        /// <summary>
        /// 品种名称
        /// </summary>
        [XmlAttribute]
        public string ProdName { get; set; }

        /// <summary>
        /// 重写相等
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            CorrelationVariety model = (CorrelationVariety)obj;
            if (model == null) return false;
            // A match needs both codes to be equal; ProdName and Products are ignored, so an entry
            // with a different display name still matches.
            return this.ProdCode.Equals(model.ProdCode) && this.MarketCode.Equals(model.MarketCode);
        }

        /// <summary>
        /// 品种
        /// </summary>
        [XmlIgnore]
        public List<KLineInfo> Products { get; set; }
    }
}
