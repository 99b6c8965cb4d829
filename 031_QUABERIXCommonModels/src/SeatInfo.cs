using System;
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 席位列表
    /// </summary>
    [Serializable]
    public class SeatInfo
    {
        /// <summary>
        /// The constructor leaves SeatList null and No at 0, and No is set apart from the list, so
        /// it need not equal SeatList.Count. Both classes are [Serializable], as binary
        /// serialization of the list needs.
        /// </summary>
        public SeatInfo()
        {
         
        }
        /// <summary>
        /// 总数量
        /// </summary>
        public int No { get; set; }
        /// <summary>
        /// 席位列表
        /// </summary>
        public List<SeatInfoItem> SeatList { get; set; }
    }

    /// <summary>
    /// 单个实体
    /// </summary>
    [Serializable]
    public class SeatInfoItem
    {
        /// <summary>
        /// 席位编码
        /// </summary>
        public string SeatNo { get; set; }
        /// <summary>
        /// 席位名称
        /// </summary>
        public string SeatName { get; set; }
    }//c.e
}
