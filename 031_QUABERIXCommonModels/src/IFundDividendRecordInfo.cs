using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 分红信息
    /// </summary>
    public interface IFundDividendRecordInfo
    {
        //除权除息日
        DateTime EndDate { get; set; }

        //收到日
        DateTime ReDate { get; set; }

        //分红方式
        string Describe { get; set; }
    }

}
