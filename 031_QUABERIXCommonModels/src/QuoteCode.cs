/*
 * Identifies a quoted product by product code and market code. Setting MarketCode also updates
 * Mic, and identity rests only on ProdCode and Mic. So equality and hashing ignore the asset-type
 * suffix, Name and IndividualMenuId.
 */
using System;

namespace QUABERIX.Common.Models
{
    [Serializable]
    public class QuoteCode
    {
        private string _IndividualMenuId;
        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdCode
        {
            get;
            set;
        }


        private string _MarketCode;
        /// <summary>
        /// 市场代码 
        /// 格式：XXX.YY
        /// XXX:交易所
        /// YY:期货 F 现货 S 期权 O
        /// 新的SDK这里根据SH.S和SH.O区分是否是期权
        /// </summary>
        public string MarketCode
        {
            get
            {
                return _MarketCode;
            }
            set
            {
                _MarketCode = value;
                // The backing field is assigned first because this line reads MarketCode back. For
                // example, "SH.O" gives Mic "SH", a value with no dot gives the whole string, and
                // null or empty gives an empty Mic.
                Mic = string.IsNullOrEmpty(value) ? string.Empty : MarketCode.Split('.')[0];
            }
        }

        /// <summary>
        /// 产品名称
        /// </summary>
        public virtual string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码 mic
        /// </summary>
        public string Mic { get; set; }

        public QuoteCode()
        {
            _IndividualMenuId = "<individual-menu-id>";
        }

        public QuoteCode(string prodCode, string marketCode)
        {
            _IndividualMenuId = "<individual-menu-id>";
            // Assigning through the MarketCode property rather than the field is what fills Mic.
            MarketCode = marketCode;
            ProdCode = prodCode;
        }

        public QuoteCode(string prodCode, string marketCode, string name)
        {
            _IndividualMenuId = "<individual-menu-id>";
            MarketCode = marketCode;
            ProdCode = prodCode;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is QuoteCode))
            {
                return false;
            }
            QuoteCode quoteCode = obj as QuoteCode;
            // Codes "SH.S" and "SH.O" with the same ProdCode are equal, since only the exchange
            // part is compared. Subclass instances pass the type check too.
            return quoteCode.ProdCode == ProdCode && quoteCode.Mic == Mic;
        }

        /// <summary>
        /// 个券菜单ID
        /// </summary>
        public string IndividualMenuId
        {
            get { return _IndividualMenuId; }
            set
            {
                _IndividualMenuId = value;
            }
        }

        public override int GetHashCode()
        {
            // XOR of the same two fields used by Equals, with null counted as 0, keeps equal
            // objects hashing alike. This only holds while Mic is not changed apart from
            // MarketCode.
            return (ProdCode?.GetHashCode() ?? 0) ^ (Mic?.GetHashCode() ?? 0);
        }
    }
}
