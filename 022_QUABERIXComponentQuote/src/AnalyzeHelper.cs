/*
 * Shared constants for correlation templates (name length and count limits with their messages),
 * the per-request K-line cap used when paging, and the analysis refresh interval.
 */
using QUABERIX.Common.Config;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class AnalyzeHelper
    {
        public const string EmptyNameMsg = "请输入";
        public const string SameNameMsg = "该名称已存在，请输入其他名称";
        public const string OverTemplateCountMsg = "数量已达上限";
        public const string OverTemplateNameLengthMsg = "最多允许输入20个字符";
        public const int MaxTemplateNameLength = 20;
        public const int MaxTemplateCount = 20;
        /// <summary>
        /// 单次请求可获取 K 线的最大数量
        /// </summary>
        public const int MaxKlineCountFromSDK = 2001;
        /// <summary>
        /// 分析区刷新间隔，取自系统配置
        /// </summary>
        public static double RefreshInterval
        {
            get
            {
                // Read from configuration on every access, so no value is cached here.
                return ComponentFieldsConfigOper.Instance.AnalyzeSystemConfig.AnalyzeRefreshTick;
            }
        }
    }
    
    
}
