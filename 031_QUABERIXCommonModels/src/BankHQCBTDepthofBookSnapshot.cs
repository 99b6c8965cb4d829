using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    ///  银行间质押式回购交易(匹配成功 - 行情深度披露)
    /// </summary>
    [Serializable]
    public class BankHQCBTDepthofBookSnapshot : QuoteCode
    {
        /// <summary>
        /// 交易时间
        /// </summary>
        public string TransTime { get; set; }

        /// <summary>
        /// 投标总金额
        /// </summary>
        public double TotalAmt { get; set; }

        /// <summary>
        /// 清算速度
        /// </summary>
        public string SettlTp { get; set; }

        /// <summary>
        /// 标位1开标价
        /// </summary>
        public double OpenPrice { get; set; }

        /// <summary>
        /// 标位1开标收益率
        /// </summary>
        public double OpenYield2 { get; set; }

        /// <summary>
        /// 标位1中标详情_清算速度
        /// </summary>
        public string B1SettlTp { get; set; }

        /// <summary>
        /// 标位1应标详情_清算速度
        /// </summary>
        public string S1SettlTp { get; set; }

        /// <summary>
        /// 标位1中标详情_成交价
        /// </summary>
        public double B1Price { get; set; }

        /// <summary>
        /// 标位1应标详情_成交价
        /// </summary>
        public double S1Price { get; set; }

        /// <summary>
        /// 标位1中标详情_执行收益率
        /// </summary>
        public double B1Yield2 { get; set; }

        /// <summary>
        /// 标位1应标详情_执行收益率
        /// </summary>
        public double S1Yield2 { get; set; }

        /// <summary>
        /// 标位1中标详情_数量
        /// </summary>
        public double B1Amount { get; set; }

        /// <summary>
        /// 标位1应标详情_数量
        /// </summary>
        public double S1Amount { get; set; }

        /// <summary>
        /// 标位1中标详情_未成交数量
        /// </summary>
        public double B1LeftAmt { get; set; }

        /// <summary>
        /// 标位1应标详情_未成交数量
        /// </summary>
        public double S1LeftAmt { get; set; }

        /// <summary>
        /// 标位2中标详情_清算速度
        /// </summary>
        public string B2SettlTp { get; set; }

        /// <summary>
        /// 标位2应标详情_清算速度
        /// </summary>
        public string S2SettlTp { get; set; }

        /// <summary>
        /// 标位2中标详情_成交价
        /// </summary>
        public double B2Price { get; set; }

        /// <summary>
        /// 标位2应标详情_成交价
        /// </summary>
        public double S2Price { get; set; }

        /// <summary>
        /// 标位2中标详情_执行收益率
        /// </summary>
        public double B2Yield2 { get; set; }

        /// <summary>
        /// 标位2应标详情_执行收益率
        /// </summary>
        public double S2Yield2 { get; set; }

        /// <summary>
        /// 标位2中标详情_数量
        /// </summary>
        public double B2Amount { get; set; }

        /// <summary>
        /// 标位2应标详情_数量
        /// </summary>
        public double S2Amount { get; set; }

        /// <summary>
        /// 标位2中标详情_未成交数量
        /// </summary>
        public double B2LeftAmt { get; set; }

        /// <summary>
        /// 标位2应标详情_未成交数量
        /// </summary>
        public double S2LeftAmt { get; set; }

        /// <summary>
        /// 标位3中标详情_清算速度
        /// </summary>
        public string B3SettlTp { get; set; }

        /// <summary>
        /// 标位3应标详情_清算速度
        /// </summary>
        public string S3SettlTp { get; set; }

        /// <summary>
        /// 标位3中标详情_成交价
        /// </summary>
        public double B3Price { get; set; }

        /// <summary>
        /// 标位3应标详情_成交价
        /// </summary>
        public double S3Price { get; set; }

        /// <summary>
        /// 标位3中标详情_执行收益率
        /// </summary>
        public double B3Yield2 { get; set; }

        /// <summary>
        /// 标位3应标详情_执行收益率
        /// </summary>
        public double S3Yield2 { get; set; }

        /// <summary>
        /// 标位3中标详情_数量
        /// </summary>
        public double B3Amount { get; set; }

        /// <summary>
        /// 标位3应标详情_数量
        /// </summary>
        public double S3Amount { get; set; }

        /// <summary>
        /// 标位3中标详情_未成交数量
        /// </summary>
        public double B3LeftAmt { get; set; }

        /// <summary>
        /// 标位3应标详情_未成交数量
        /// </summary>
        public double S3LeftAmt { get; set; }

        /// <summary>
        /// 标位4中标详情_清算速度
        /// </summary>
        public string B4SettlTp { get; set; }

        /// <summary>
        /// 标位4应标详情_清算速度
        /// </summary>
        public string S4SettlTp { get; set; }

        /// <summary>
        /// 标位4中标详情_成交价
        /// </summary>
        public double B4Price { get; set; }

        /// <summary>
        /// 标位4应标详情_成交价
        /// </summary>
        public double S4Price { get; set; }

        /// <summary>
        /// 标位4中标详情_执行收益率
        /// </summary>
        public double B4Yield2 { get; set; }

        /// <summary>
        /// 标位4应标详情_执行收益率
        /// </summary>
        public double S4Yield2 { get; set; }

        /// <summary>
        /// 标位4中标详情_数量
        /// </summary>
        public double B4Amount { get; set; }

        /// <summary>
        /// 标位4应标详情_数量
        /// </summary>
        public double S4Amount { get; set; }

        /// <summary>
        /// 标位4中标详情_未成交数量
        /// </summary>
        public double B4LeftAmt { get; set; }

        /// <summary>
        /// 标位4应标详情_未成交数量
        /// </summary>
        public double S4LeftAmt { get; set; }

        /// <summary>
        /// 标位5中标详情_清算速度
        /// </summary>
        public string B5SettlTp { get; set; }

        /// <summary>
        /// 标位5应标详情_清算速度
        /// </summary>
        public string S5SettlTp { get; set; }

        /// <summary>
        /// 标位5中标详情_成交价
        /// </summary>
        public double B5Price { get; set; }

        /// <summary>
        /// 标位5应标详情_成交价
        /// </summary>
        public double S5Price { get; set; }

        /// <summary>
        /// 标位5中标详情_执行收益率
        /// </summary>
        public double B5Yield2 { get; set; }

        /// <summary>
        /// 标位5应标详情_执行收益率
        /// </summary>
        public double S5Yield2 { get; set; }

        /// <summary>
        /// 标位5中标详情_数量
        /// </summary>
        public double B5Amount { get; set; }

        /// <summary>
        /// 标位5应标详情_数量
        /// </summary>
        public double S5Amount { get; set; }

        /// <summary>
        /// 标位5中标详情_未成交数量
        /// </summary>
        public double B5LeftAmt { get; set; }

        /// <summary>
        /// 标位5应标详情_未成交数量
        /// </summary>
        public double S5LeftAmt { get; set; }
    }
}
