/*
 * Adds bond fields to IQuoteExtendData; MaturityDay and both ratings are plain strings, so no date
 * or rating parsing happens here.
 */
namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 债券基础数据
    /// </summary>
    public interface IBankBondBasicData : IQuoteExtendData
    {            
        /// <summary>
        /// 当期利息
        /// </summary>
        decimal? IntersestThisCurrent { get; set; }

        /// <summary>
        /// 债券简称
        /// </summary>
        string AbbrChiName { get; set; }

        string MainRating { get; set; }

        string Rating { get; set; }

        string MaturityDay { get; set; }
    }
}
