using System.Collections.Generic;
using QUABERIX.Common.Models;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// T型报价
    /// </summary>
    public class TTypeQuotation
    {
        /// <summary>
        /// 标的代码
        /// </summary>
        public string Underlying { get; set; }

        /// <summary>
        /// 标的hq code
        /// </summary>
        public string UnderlyingHqTypeCode { get; set; }

        /// <summary>
        /// T型报价
        /// </summary>
        public List<OptionGroup> OptionGroups { get; set; }
    }

    /// <summary>
    /// 根据[行权日期,行权价格类型]分组 每个分组里含多个对应行权价格的期权合约
    /// </summary>
    public class OptionGroup
    {
        /// <summary>
        /// 行权日期
        /// </summary>
        public int ExerciseDate { get; set; }

        /// <summary>
        /// 行权价格类别
        /// </summary>
        public int OptionIsExrights { get; set; }

        /// <summary>
        /// 期权
        /// </summary>
        public string OptionMic { get; set; }

        /// <summary>
        /// 认购、认沽
        /// </summary>
        public string CallPut { get; set; }

        /// <summary>
        /// 对应行权价格的期权合约分组
        /// </summary>
        public List<OptionDetail> OptionDetailGroup { get; set; }
    }

    /// <summary>
    /// 期权合约详情
    /// </summary>
    public class OptionDetail
    {
        /// <summary>
        /// 行权价格
        /// </summary>
        public decimal ExercisePrice { get; set; }

        /// <summary>
        /// 认购期权产品代码
        /// </summary>
        public string CallOptionProdCode { get; set; }

        /// <summary>
        /// 认沽期权产品代码
        /// </summary>
        public string PutOptionProdCode { get; set; }
    }
    
    /// <summary>
    /// 查询T型报价参数
    /// </summary>
    public class TTypeQuotationFilterParam
    {
        /// <summary>
        /// 输入一个标的证券的代码
        /// </summary>
        public string Underlying { get; set; }

        /// <summary>
        /// 标的证券在原来的市场系统里的证券类型
        /// </summary>
        public string UnderlyingHqTypeCode { get; set; }

        /// <summary>
        /// 可选行权日期分组
        /// </summary>
        public uint? ExerciseDate { get; set; }

        /// <summary>
        /// 可选行权价格类别(0：平值   -1：实值   1：虚值)
        /// </summary>
        public int? OptionIsExrights { get; set; }

        /// <summary>
        /// 可选认购/认沽
        /// </summary>
        public string CallPut { get; set; }

        /// <summary>
        /// 可选要输出的期权合约的证券类型
        /// </summary>
        public string OptionHqTypeCode { get; set; }
    }
}
