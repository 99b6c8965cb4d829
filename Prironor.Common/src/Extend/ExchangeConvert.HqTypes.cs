using System.Collections.Generic;
using Prironor.DataModel.Combine;

namespace Prironor.Common.Extend
{
    public static partial class ExchangeConvert
    {
        /// <summary>
        /// 行情分类: one quote class of an exchange; without a class code the exchange itself is the
        /// class.
        /// </summary>
        public static HqTypeInfo GetHqTypesInfo(this string exchangeType, string hqTypeCode)
        {
            return new HqTypeInfo
            {
                HqType = string.IsNullOrEmpty(hqTypeCode) ? exchangeType : hqTypeCode,
                NameZhCn = exchangeType.GetHqTypeName(hqTypeCode),
                NameEng = exchangeType.GetExchangeEngAbbrName()
            };
        }

        /// <summary>
        /// The quote classes of an exchange whose codes are not known: the exchange as its one class.
        /// </summary>
        public static List<HqTypeInfo> GetHqTypes(this string exchangeType)
        {
            return new List<HqTypeInfo> { exchangeType.GetHqTypesInfo(string.Empty) };
        }
    }
}
