using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Six EPS values each pair with a date: two past years, the reporting period, and forecasts
    /// one to three years ahead. Keep every value with its own date, because the periods are not
    /// evenly spaced, and a null date means that value is absent.
    /// </summary>
    public interface IFinanceEPS
    {
        /// <summary>
        /// 前两年每股收益日期:
        /// </summary>
        DateTime? EpsBeforeTwoYearDate { get; set; }

        /// <summary>
        /// 前两年每股收益:
        /// </summary>
        decimal? EpsBeforeTwoYear { get; set; }

        /// <summary>
        /// 上年每股收益日期:
        /// </summary>
        DateTime? EpsBeforeYearDate { get; set; }

        /// <summary>
        /// 上年每股收益:
        /// </summary>
        decimal? EpsBeforeYear { get; set; }

        /// <summary>
        /// 报告期每股收益日期:
        /// </summary>
        DateTime? EpsDate { get; set; }

        /// <summary>
        /// 报告期每股收益:
        /// </summary>
        decimal? Eps { get; set; }

        /// <summary>
        /// 预测一年每股收益日期:
        /// </summary>
        DateTime? ForecastEpsOneYearDate { get; set; }

        /// <summary>
        /// 预测一年每股收益:
        /// </summary>
        decimal? ForecastEpsOneYear { get; set; }

        /// <summary>
        /// 预测两年每股收益日期:
        /// </summary>
        DateTime? ForecastEpsTwoYearDate { get; set; }

        /// <summary>
        /// 预测两年每股收益:
        /// </summary>
        decimal? ForecastEpsTwoYear { get; set; }

        /// <summary>
        /// 预测三年每股收益日期:
        /// </summary>
        DateTime? ForecastEpsThreeYearDate { get; set; }

        /// <summary>
        /// 预测三年每股收益:
        /// </summary>
        decimal? ForecastEpsThreeYear { get; set; }
    }
}
